/*
 * Main menu. Saved data is loaded once, as soon as the game is not in trial mode and the Guide is
 * hidden. While an exit confirmation is open, the menu ignores input until it is answered. A acts
 * on the highlighted option, up and down cycle with wraparound, and Y opens the marketplace. draw
 * stacks the option images with cursors either side of the highlighted one, and adds a caption
 * naming its action.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace FindTeddy
{
    class ScreenMainMenu : ScreenBaseClass
    {
        private static FindTeddyGame game;

        /// <summary>
        /// Navigation steps with ++ and --, bounded by PlayLevel1 and Exit, so it relies on the
        /// MainMenuOption values between those two being consecutive.
        /// </summary>
        private MainMenuOption mainMenuOption;
        private DialogMessage exitDialog;
        /// <summary>
        /// Keeps loadSavedData to a single call per menu instance; until the conditions hold, the
        /// check repeats every update.
        /// </summary>
        private bool initialLoadAttempted;

        private Texture2D t2dLevel1;
        private Texture2D t2dLevel2;
        private Texture2D t2dLevel3;
        private Texture2D t2dLevel4;
        private Texture2D t2dYourTeddy;
        private Texture2D t2dOptions;
        private Texture2D t2dHelp;
        private Texture2D t2dCredits;
        private Texture2D t2dExit;
        private Texture2D t2dCursor;


        public ScreenMainMenu(FindTeddyGame ftg)
        {
            game = ftg;
        }
        public void loadContent(ContentManager Content)
        {
            t2dLevel1 = Content.Load<Texture2D>(@"menu\level1");
            t2dLevel2 = Content.Load<Texture2D>(@"menu\level2");
            t2dLevel3 = Content.Load<Texture2D>(@"menu\level3");
            t2dLevel4 = Content.Load<Texture2D>(@"menu\level4");
            t2dYourTeddy = Content.Load<Texture2D>(@"menu\yourteddy");
            t2dOptions = Content.Load<Texture2D>(@"menu\options");
            t2dHelp = Content.Load<Texture2D>(@"menu\help");
            t2dCredits = Content.Load<Texture2D>(@"menu\credits");
            t2dExit = Content.Load<Texture2D>(@"menu\exit");
            t2dCursor = Content.Load<Texture2D>(@"menu\cursor");
        }

        public override void update(GameTime gameTime, InputStates iss)
        {
            // Loading waits while in trial mode or while the Guide is showing.
            if (!initialLoadAttempted
                && !Guide.IsTrialMode
                && !Guide.IsVisible)
            {
                initialLoadAttempted = true;
                game.loadSavedData();
            }
            // An open dialog swallows every update; once its result is no longer AwaitingInput it
            // is dropped, and only Yes exits the game.
            if (exitDialog != null)
            {
                if (exitDialog.DialogResult != DialogResult.AwaitingInput)
                {
                    if (exitDialog.DialogResult == DialogResult.Yes)
                    {
                        game.Exit();
                    }
                    exitDialog = null;
                }
                return;
            }

            // Each option matches at most one branch, and the return stops navigation keys from
            // acting in the same update.
            if (iss.wasA()) {
                if (mainMenuOption == MainMenuOption.PlayLevel1)
                {
                    game.setPlayLevel(PlayLevel.Level1);
                    game.moveToScreen("Play");
                }
                if (mainMenuOption == MainMenuOption.PlayLevel2)
                {
                    game.setPlayLevel(PlayLevel.Level2);
                    game.moveToScreen("Play");
                }
                if (mainMenuOption == MainMenuOption.PlayLevel3)
                {
                    game.setPlayLevel(PlayLevel.Level3);
                    game.moveToScreen("Play");
                }
                if (mainMenuOption == MainMenuOption.PlayLevel4)
                {
                    game.setPlayLevel(PlayLevel.Level4);
                    game.moveToScreen("Play");
                }
                if (mainMenuOption == MainMenuOption.Build)
                {
                    // In trial mode, Build shows a refusal message and stays on the menu.
                    if (Guide.IsTrialMode)
                    {
                        game.DialogMessages.addMessageAtStart("Not available in Trial Game!", "To Make Your Teddy Please Unlock the Full Game ", DialogType.Continue, Sound.NotAllowed);
                    }
                    else {
                        game.moveToScreen("Build");
                    }
                }
                if (mainMenuOption == MainMenuOption.Credits) game.moveToScreen("Credits");
                if (mainMenuOption == MainMenuOption.Options) game.moveToScreen("Options");
                if (mainMenuOption == MainMenuOption.Help) game.moveToScreen("Help");
                if (mainMenuOption == MainMenuOption.Exit)
                {
                    // Trial exits go to the ExitTrial screen instead of asking for confirmation.
                    if (Guide.IsTrialMode)
                    {
                        game.moveToScreen("ExitTrial");
                    } else {
                        // The dialog is kept so later updates can poll its result.
                        exitDialog = game.DialogMessages.addMessageAtStart("Do you want to exit?", null, DialogType.YesNo, Sound.Chime);
                    }
                }
                return;
            }

            // Wraps: up from PlayLevel1 goes to Exit, and down from Exit goes to PlayLevel1.
            if (iss.wasUp(gameTime)) {
                if (mainMenuOption != MainMenuOption.PlayLevel1) mainMenuOption--;
                else mainMenuOption = MainMenuOption.Exit;
                SoundManager.playCue(Sound.ChangeOption);
                return;
            }
            if (iss.wasDown(gameTime)) {
                if (mainMenuOption != MainMenuOption.Exit) mainMenuOption++;
                else mainMenuOption = MainMenuOption.PlayLevel1;
                SoundManager.playCue(Sound.ChangeOption);
                return;
            }
            // X is consumed with no action, so when X and Y are both pressed the marketplace does
            // not open.
            if (iss.wasX())
            {
                return;
            }
            if (iss.wasY()) {
                game.showMarketPlace();
            }
        }
        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, int offset)
        {
            game.drawBanner(gameTime, offset);
            game.drawPlayer(offset);
            game.drawPlayersTeddy(offset);

            // Rows are 50 pixels apart, with an 80-pixel gap separating the level rows from the
            // rest; the Exit row ends at SafeY + 490 (60 + 3×50 + 80 + 4×50).
            int x = game.SafeX+178 + offset;
            int y = game.SafeY+60;

            drawOption(spriteBatch, t2dLevel1, x, y, mainMenuOption==MainMenuOption.PlayLevel1);
            y += 50;
            drawOption(spriteBatch, t2dLevel2, x, y, mainMenuOption==MainMenuOption.PlayLevel2);
            y += 50;
            drawOption(spriteBatch, t2dLevel3, x, y, mainMenuOption==MainMenuOption.PlayLevel3);
            y += 50;
            drawOption(spriteBatch, t2dLevel4, x, y, mainMenuOption==MainMenuOption.PlayLevel4);
            y += 80;
            drawOption(spriteBatch, t2dYourTeddy, x, y, mainMenuOption==MainMenuOption.Build);
            y += 50;
            drawOption(spriteBatch, t2dOptions, x, y, mainMenuOption == MainMenuOption.Options);
            y += 50;
            drawOption(spriteBatch, t2dHelp, x, y, mainMenuOption == MainMenuOption.Help);
            y += 50;
            drawOption(spriteBatch, t2dCredits, x, y, mainMenuOption == MainMenuOption.Credits);
            y += 50;
            drawOption(spriteBatch, t2dExit, x, y, mainMenuOption == MainMenuOption.Exit);
            x = game.DataColLeftX + offset;
            y = game.SafeY + 140;
            // Stays empty if the option matches none of the captions.
            string s="";
            if (mainMenuOption == MainMenuOption.PlayLevel1) s = "Play Level 1";
            if (mainMenuOption == MainMenuOption.PlayLevel2) s = "Play Level 2";
            if (mainMenuOption == MainMenuOption.PlayLevel3) s = "Play Level 3";
            if (mainMenuOption == MainMenuOption.PlayLevel4) s = "Play Level 4";
            if (mainMenuOption == MainMenuOption.Build) s = "Make Your Teddy";
            if (mainMenuOption == MainMenuOption.Options) s = "Change Options";
            if (mainMenuOption == MainMenuOption.Help) s = "See the Help";
            if (mainMenuOption == MainMenuOption.Credits) s = "See Game Info";
            if (mainMenuOption == MainMenuOption.Exit) s = "Exit the Game";
            DrawHelper.drawButtonString(spriteBatch, game.Font, game.T2DButtonA, s, x, y, Color.White);
        }
        private void drawOption(SpriteBatch spriteBatch, Texture2D image, int x, int y, bool selected)
        {
            spriteBatch.Draw(image, new Vector2(x, y), Color.White);
            if (selected)
            {
                // The 70×70 cursors sit one pixel left of the image and 220 pixels right of its
                // left edge, both raised 8 pixels.
                spriteBatch.Draw(t2dCursor, new Rectangle(x - 71, y - 8, 70, 70), Color.White);
                spriteBatch.Draw(t2dCursor, new Rectangle(x + 161+59, y - 8, 70, 70), Color.White);
            }
        }
    }
}
