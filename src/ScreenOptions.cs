/*
 * Runs the audio options screen: a four-entry menu that raises or lowers the music and
 * sound-effect levels held in the game's saved data, plus a column of button hints. update acts on
 * one button per frame in the priority order A, B, X, Y, up, down. A changes the highlighted level
 * when the saved data allows it, X writes the saved data, B returns to the main menu, and up and
 * down move the highlight with wrap-around. draw renders the entries, a level bar after each pair,
 * and hints whose visibility follows the same checks update uses. loadContent must run before
 * draw, since the option and cursor textures are loaded only there.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace FindTeddy
{
    class ScreenOptions : ScreenBaseClass
    {
        private static FindTeddyGame game;

        /// <summary>
        /// The highlighted menu entry; it starts on the first entry when the screen object is
        /// created.
        /// </summary>
        private OptionMenuOption optionMenuOption = OptionMenuOption.MusicLouder;
        /// <summary>
        /// Set by any successful level change and cleared only by a save; it gates both the X
        /// action and the Save hint.
        /// </summary>
        private bool optionChanged = false;

        private Texture2D t2dMusicLouder;
        private Texture2D t2dMusicSofter;
        private Texture2D t2dSoundEffectsLouder;
        private Texture2D t2dSoundEffectsSofter;
        private Texture2D t2dCursor;

        /// <summary>
        /// Fill colour for the two level bars.
        /// </summary>
        private Color barColour = new Color(251, 239, 45);

        public ScreenOptions(FindTeddyGame ftg)
        {
            game = ftg;
        } // ScreenOptions()

        public void loadContent(ContentManager Content)
        {
            t2dMusicLouder = Content.Load<Texture2D>("menu\\loudermusic");
            t2dMusicSofter = Content.Load<Texture2D>("menu\\softermusic");
            t2dSoundEffectsLouder = Content.Load<Texture2D>("menu\\loudersoundfx");
            t2dSoundEffectsSofter = Content.Load<Texture2D>("menu\\softersoundfx");
            t2dCursor = Content.Load<Texture2D>("menu\\cursor");
        } // loadContent()

        public override void update(GameTime gameTime, InputStates iss)
        {
            // Because of the else-if chain, only the first matching button counts in a frame, so A
            // pressed together with a direction moves nothing.
            if (iss.wasA())
            {
                
                // Each branch checks the limit first; at the limit the level stays put and a
                // NotAllowed cue plays instead of ChangeOption.
                if (optionMenuOption == OptionMenuOption.MusicLouder)
                {
                    if (game.SavedData.canIncrementMusicLevel())
                    {
                        game.SavedData.incrementMusicLevel();
                        optionChanged = true;
                        SoundManager.playCue(Sound.ChangeOption);
                    }
                    else
                    {
                        SoundManager.playCue(Sound.NotAllowed);
                    }
                }

                if (optionMenuOption == OptionMenuOption.MusicSofter)
                {
                    if (game.SavedData.canDecrementMusicLevel())
                    {
                        game.SavedData.decrementMusicLevel();
                        optionChanged = true;
                        SoundManager.playCue(Sound.ChangeOption);
                    }
                    else
                    {
                        SoundManager.playCue(Sound.NotAllowed);
                    }
                }

                if (optionMenuOption == OptionMenuOption.SoundEffectsLouder)
                {
                    if (game.SavedData.canIncrementSoundEffectsLevel())
                    {
                        game.SavedData.incrementSoundEffectsLevel();
                        optionChanged = true;
                        SoundManager.playCue(Sound.ChangeOption);
                    }
                    else
                    {
                        SoundManager.playCue(Sound.NotAllowed);
                    }
                }

                if (optionMenuOption == OptionMenuOption.SoundEffectsSofter)
                {
                    if (game.SavedData.canDecrementSoundEffectsLevel())
                    {
                        game.SavedData.decrementSoundEffectsLevel();
                        optionChanged = true;
                        SoundManager.playCue(Sound.ChangeOption);
                    }
                    else
                    {
                        SoundManager.playCue(Sound.NotAllowed);
                    }
                }
            }
            else if (iss.wasB())
            {
                // Leaves without saving; optionChanged keeps its value.
                game.moveToScreen("MainMenu");
            }
            else if (iss.wasX())
            {
                // Pressing X with nothing changed, or when the data can't be saved, does nothing
                // and plays no cue.
                if (game.isDataSaveable() && optionChanged)
                {
                    SoundManager.playCue(Sound.Chime);
                    game.saveSavedData();
                    optionChanged = false;
                }
            }
            else if (iss.wasY())
            {
                game.showMarketPlace();
            }
            else if (iss.wasUp(gameTime))
            {
                // Up from the first entry wraps to the last.
                if (optionMenuOption == OptionMenuOption.MusicLouder)
                {
                    optionMenuOption = OptionMenuOption.SoundEffectsSofter;
                }
                else
                {
                    // Stepping by one relies on the four entries being consecutive enum values
                    // running from MusicLouder to SoundEffectsSofter.
                    optionMenuOption = optionMenuOption - 1;
                }
                SoundManager.playCue(Sound.ChangeOption);
            }
            else if (iss.wasDown(gameTime))
            {
                // Down from the last entry wraps to the first, mirroring the up case.
                if (optionMenuOption == OptionMenuOption.SoundEffectsSofter)
                {
                    optionMenuOption = OptionMenuOption.MusicLouder;
                }
                else
                {
                    optionMenuOption = optionMenuOption + 1;
                }
                SoundManager.playCue(Sound.ChangeOption);
            }
        } // update()

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, int offset)
        {
            game.drawBanner(gameTime, offset);
            game.drawPlayer(offset);
            game.drawPlayersTeddy(offset);

            // offset shifts only x, moving the whole screen sideways together with the banner and
            // player drawn above.
            int x = game.SafeX + 178 + offset;
            int y = game.SafeY + 85;

            drawOption(spriteBatch, t2dMusicLouder, x, y, (optionMenuOption == OptionMenuOption.MusicLouder));
            // Rows are 50 pixels apart, with a 100-pixel gap before the sound-effects group.
            // Relative to SafeY, the music rows fall at 85, 135 and 185, and the sound-effect rows
            // at 285, 335 and 385.
            y = y + 50;
            drawOption(spriteBatch, t2dMusicSofter, x, y, (optionMenuOption == OptionMenuOption.MusicSofter));
            y = y + 50;
            // The level times 10 is passed as a percentage, so level 7 gives 70 and a bar filled
            // 154 of its 220 pixels; a level of 10 fills the bar.
            drawBar(spriteBatch, x, y, game.SavedData.musicLevel * 10);

            y = y + 100;
            drawOption(spriteBatch, t2dSoundEffectsLouder, x, y, (optionMenuOption == OptionMenuOption.SoundEffectsLouder));
            y = y + 50;
            drawOption(spriteBatch, t2dSoundEffectsSofter, x, y, (optionMenuOption == OptionMenuOption.SoundEffectsSofter));
            y = y + 50;
            drawBar(spriteBatch, x, y, game.SavedData.soundEffectsLevel * 10);

            x = game.DataColLeftX + offset;
            y = game.SafeY + 140;

            // Stays null when the highlighted level is at its limit, so the A hint disappears
            // exactly when update would play NotAllowed.
            string buttonFunction = null;
            if (optionMenuOption == OptionMenuOption.MusicLouder)
            {
                if (game.SavedData.canIncrementMusicLevel())
                {
                    buttonFunction = "Louder Music";
                }
            }
            else if (optionMenuOption == OptionMenuOption.MusicSofter)
            {
                if (game.SavedData.canDecrementMusicLevel())
                {
                    buttonFunction = "Softer Music";
                }
            }
            else if (optionMenuOption == OptionMenuOption.SoundEffectsLouder)
            {
                if (game.SavedData.canIncrementSoundEffectsLevel())
                {
                    buttonFunction = "Louder Sound Effects";
                }
            }
            else if (optionMenuOption == OptionMenuOption.SoundEffectsSofter)
            {
                if (game.SavedData.canDecrementSoundEffectsLevel())
                {
                    buttonFunction = "Softer Sound Effects";
                }
            }

            if (buttonFunction != null)
            {
                DrawHelper.drawButtonString(spriteBatch,
                                            game.Font,
                                            game.T2DButtonA,
                                            buttonFunction,
                                            x, y,
                                            Color.White);
            }
            // The row advances even when the hint is hidden, which keeps Save and Main Menu at
            // fixed positions.
            y = y + 50;

            // Uses the same condition as the X handler in update, so the Save hint appears only
            // when pressing X would save.
            if (game.isDataSaveable() && optionChanged)
            {
                DrawHelper.drawButtonString(spriteBatch,
                                game.Font,
                                game.T2DButtonX,
                                "Save",
                                x, y,
                                Color.White);
            }
            y = y + 50;

            DrawHelper.drawButtonString(spriteBatch,
                                game.Font,
                                game.T2DButtonB,
                                "Main Menu",
                                x, y,
                                Color.White);


        } // draw()

        private void drawOption(SpriteBatch spriteBatch, Texture2D image, int x, int y, bool selected)
        {
            spriteBatch.Draw(image, new Vector2(x, y), Color.White);
            if (selected)
            {
                // Two 70-pixel cursors bracket the selected image, one ending a pixel left of x
                // and one starting 220 pixels right of it, both raised 8 pixels.
                spriteBatch.Draw(t2dCursor, new Rectangle(x-71, y-8, 70, 70), Color.White);
                spriteBatch.Draw(t2dCursor, new Rectangle(x+220, y-8, 70, 70), Color.White);
            }
        } // drawOption()

        private void drawBar(SpriteBatch spriteBatch, int x, int y, float percent)
        {
            // A zero level skips the fill, leaving only the empty border.
            if (percent != 0.0f)
            {
                // The width scales linearly over 220 pixels and the int cast truncates it; for
                // example, 33 percent gives 72.6, drawn as 72.
                spriteBatch.Draw(game.T2DWhite, new Rectangle(x, y, (int)(220*percent/100), 50), barColour);
            }
            // The border is drawn after the fill, so it outlines the fill at the full 220 by 50
            // size.
            DrawHelper.drawBorderedArea(spriteBatch, x, y, 220, 50, Color.White, Color.White, false);
        } // drawBar()
    } // class ScreenOptions
} // namespace FindTeddy
