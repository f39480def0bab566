/*
 * Trial-mode upsell screen. update returns to the main menu once the game is no longer in trial
 * mode; otherwise B goes to the main menu, X exits the game and Y opens the marketplace. draw lays
 * out the usual banner and player column, the Exit and Main Menu prompts, and a panel of
 * promotional text with a framed screenshot below it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace FindTeddy
{
    class ScreenExitTrial : ScreenBaseClass
    {
        private static FindTeddyGame game;

        private Texture2D t2dScreenshot;

        public ScreenExitTrial(FindTeddyGame ftg)
            : base()
        {
            game = ftg;
        }

        public void loadContent(ContentManager Content)
        {
            t2dScreenshot = Content.Load<Texture2D>("orts\\yourteddyscreenshot");
        }

        public override void update(GameTime gameTime, InputStates iss)
        {
            // Checked on every update, so the player leaves this screen without pressing anything
            // once trial mode ends.
            if (!Guide.IsTrialMode)
            {
                game.moveToScreen("MainMenu");
            }

            if (iss.wasB())
            {
                game.moveToScreen("MainMenu");
                return;
            }

            if (iss.wasX())
            {
                game.Exit();
                return;
            }

            if (iss.wasY())
            {
                game.showMarketPlace();
                return;
            }
        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, int offset)
        {
            game.drawBanner(gameTime, offset);
            game.drawPlayer(offset);
            game.drawPlayersTeddy(offset);

            int buttonX = game.DataColLeftX + offset;
            int buttonY = game.SafeY + 140;

            buttonY += 50;

            DrawHelper.drawButtonString(spriteBatch, game.Font, game.T2DButtonX, "Exit", buttonX, buttonY, Color.White);

            buttonY += 50;

            DrawHelper.drawButtonString(spriteBatch, game.Font, game.T2DButtonB, "Main Menu", buttonX, buttonY, Color.White);

            int x = game.SafeX + offset;
            int y = game.SafeY;
            DrawHelper.drawBorderedArea(spriteBatch, x, y, 564, 575, new Color(Color.Black, 0.5f));

            x += 12;
            y += 14;
            spriteBatch.DrawString(game.Font, "Unlock the Full Game for 1000s of", new Vector2(x, y), Color.White);
            // Each line advances 34 pixels plus a 10-pixel gap, 44 in all.
            y += 34 + 10;
            spriteBatch.DrawString(game.Font, "Puzzles! Each player can also make", new Vector2(x, y), Color.White);
            y += 34 + 10;
            spriteBatch.DrawString(game.Font, "their own teddy. A new item is", new Vector2(x, y), Color.White);
            y += 34 + 10;
            spriteBatch.DrawString(game.Font, "unlocked when a puzzle is guessed", new Vector2(x, y), Color.White);
            y += 34 + 10;
            spriteBatch.DrawString(game.Font, "correctly the first time.", new Vector2(x, y), Color.White);
            
            y += 34 + 10;

            // Moves x back to the panel's left edge for the screenshot frame.
            x -= 12;

            // SafeY + 575 - 336 = SafeY + 239 places the 336-high frame flush with the bottom of
            // the 575-high panel.
            y = game.SafeY + 575 - 336;
            // An 8-pixel inset on each side gives 564 - 16 = 548 by 336 - 16 = 320 for the image
            // inside the frame.
            spriteBatch.Draw(t2dScreenshot, new Rectangle(x + 8, y + 8, 548, 320), Color.White);
            DrawHelper.drawBorderedArea(spriteBatch, x, y, 564, 336, Color.White, Color.White, false); 
        }
    }
}
