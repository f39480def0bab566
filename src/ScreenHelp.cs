/*
 * Three-page help screen. update moves currentPage forward with A and back with X, stopping at the
 * first and last page; B returns to the main menu and Y opens the marketplace. draw renders the
 * common banner and player column and shows the A and X prompts only where paging is possible. It
 * then fills a bordered panel with the current page's text. A caller can choose the page to open
 * through CurrentPage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace FindTeddy
{
    class ScreenHelp : ScreenBaseClass
    {
        private static FindTeddyGame game;

        /// <summary>
        /// Pages are numbered from 1, running from 1 to NUMBER_PAGES.
        /// </summary>
        private int currentPage = 1;
        private int NUMBER_PAGES = 3;

        private Texture2D t2dYourTeddy;

        public ScreenHelp(FindTeddyGame ftg)
            : base()
        {
            game = ftg;
        }

        public void loadContent(ContentManager Content)
        {
            t2dYourTeddy = Content.Load<Texture2D>("menu\\yourteddy");
        }

        public int CurrentPage
        {
            // Stores the value as given; draw renders text only for pages 1, 2 and 3, and the
            // paging limits in update compare against 1 and NUMBER_PAGES.
            set { currentPage = value; }
        }

        public override void update(GameTime gameTime, InputStates iss)
        {
            // A and B share one else-if chain and X and Y another, so one button from each pair
            // can act in the same update.
            if (iss.wasA())
            {
                // On the last page A does nothing and plays no sound; X behaves the same way on
                // page 1.
                if (currentPage != NUMBER_PAGES)
                {
                    currentPage++;
                    SoundManager.playCue(Sound.ChangeOption);
                }
            }
            else if (iss.wasB())
            {
                game.moveToScreen("MainMenu");
            }

            if (iss.wasX())
            {
                if (currentPage != 1)
                {
                    currentPage--;
                    SoundManager.playCue(Sound.ChangeOption);
                }
            }
            else if (iss.wasY())
            {
                game.showMarketPlace();
            }
        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, int offset)
        {
            game.drawBanner(gameTime, offset);
            game.drawPlayer(offset);
            game.drawPlayersTeddy(offset);

            int buttonX = game.DataColLeftX + offset;
            int buttonY = game.SafeY + 140;

            // Prompts are drawn under the same conditions update checks, so no prompt appears for
            // a button that would do nothing.
            if (currentPage != NUMBER_PAGES)
            {
                DrawHelper.drawButtonString(spriteBatch, game.Font, game.T2DButtonA, "Next Page", buttonX, buttonY, Color.White);
            }

            buttonY += 50;

            if (currentPage != 1)
            {
                DrawHelper.drawButtonString(spriteBatch, game.Font, game.T2DButtonX, "Previous Page", buttonX, buttonY, Color.White);
            }

            // Rows step 50 pixels from SafeY + 140, so Main Menu stays at SafeY + 240 whether or
            // not the prompts above it are drawn.
            buttonY += 50;

            DrawHelper.drawButtonString(spriteBatch, game.Font, game.T2DButtonB, "Main Menu", buttonX, buttonY, Color.White);

            int x = game.SafeX + offset;
            int y = game.SafeY;
            // Same 564 by 575 half-transparent panel as the trial screen, with the text starting
            // 12 pixels right of and 14 pixels below its corner.
            DrawHelper.drawBorderedArea(spriteBatch, x, y, 564, 575, new Color(Color.Black, 0.5f));

            x += 12;
            y += 14;

            if (currentPage == 1)
            {
                // x is the panel's left edge + 12, so x + 270 is 282 pixels in, the middle of the
                // 564-wide panel.
                DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "How To Play", x + 270, y + 22, Color.Gold);

                // Lines within a paragraph step 44 pixels and paragraphs step 66, adding half a
                // line of space between paragraphs.
                y += 44;
                spriteBatch.DrawString(game.Font, "Find the one teddy that matches all", new Vector2(x, y), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "the given clues.", new Vector2(x, y), Color.White);

                y += 66;
                spriteBatch.DrawString(game.Font, "The teddy in the golden box is the", new Vector2(x, y), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "teddy you are thinking about.", new Vector2(x, y), Color.White);

                y += 66;
                spriteBatch.DrawString(game.Font, "Press   if you have worked out", new Vector2(x, y), Color.White);
                // The button icon is drawn 84 pixels in, over the gap left by the spaces in the
                // string above.
                spriteBatch.Draw(game.T2DButtonA, new Rectangle(x + 84, y, 40, 40), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "that this is the right teddy.", new Vector2(x, y), Color.White);
                
                y += 66;
                spriteBatch.DrawString(game.Font, "Press   to hide this teddy if you", new Vector2(x, y), Color.White);
                spriteBatch.Draw(game.T2DButtonX, new Rectangle(x + 84, y, 40, 40), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "have worked out that it cannot be", new Vector2(x, y), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "be the right teddy. This makes it", new Vector2(x, y), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "easier to spot the right teddy.", new Vector2(x, y), Color.White);
                y += 44;
            }
            // Each page has its own if; only one matches, since currentPage holds a single value.
            if (currentPage == 2)
            {
                DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "Make Your Own Teddy", x + 270, y + 22, Color.Gold);

                y += 66;
                
                spriteBatch.DrawString(game.Font, "If you guess the teddy correctly at", new Vector2(x, y), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "the first go then another teddy", new Vector2(x, y), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "item is unlocked.", new Vector2(x, y), Color.White);

                y += 66;
                
                spriteBatch.DrawString(game.Font, "Use these items on the", new Vector2(x, y), Color.White);
                // 8 * 44 + 12 = 364 pixels in, placing the 176 by 40 image after the words on this
                // line.
                spriteBatch.Draw(t2dYourTeddy, new Rectangle(x + (8 * 44) + 12, y, 176, 40), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "screen to make your own teddy.", new Vector2(x, y), Color.White);

                y += 66;
                spriteBatch.DrawString(game.Font, "Which is your favourite teddy?", new Vector2(x, y), Color.White);
                y += 44;
            }
            if (currentPage == 3)
            {
                DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "Levels", x + 270, y + 22, Color.Gold);

                y += 44;

                spriteBatch.DrawString(game.Font, "Level 1 is the easiest level and", new Vector2(x, y), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "level 4 the hardest.", new Vector2(x, y), Color.White);

                y += 66;
                
                // Each level is described in its own paragraph, hence the 66-pixel steps between
                // these lines.
                spriteBatch.DrawString(game.Font, "Level 1 has 2 clues and 4 teddies.", new Vector2(x, y), Color.White);

                y += 66;
                spriteBatch.DrawString(game.Font, "Level 2 has 3 clues and 9 teddies.", new Vector2(x, y), Color.White);
                
                y += 66;
                spriteBatch.DrawString(game.Font, "Levels 3 and 4 have 4 clues and", new Vector2(x, y), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "16 teddies. Level 4 is harder as", new Vector2(x, y), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "most of its teddies have three out", new Vector2(x, y), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "of the four clue attributes, making", new Vector2(x, y), Color.White);
                y += 44;
                spriteBatch.DrawString(game.Font, "the right teddy harder to spot.", new Vector2(x, y), Color.White);
                y += 44;
            }
        }
    }
}
