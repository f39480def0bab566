/*
 * Shows the credits screen, drawing shared banner, player and teddy elements through the game
 * object and then a panel of centred credit lines. The update method only reads input: B switches
 * to the main menu and Y opens the marketplace.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace FindTeddy
{
    class ScreenCredits : ScreenBaseClass
    {
        /// <summary>
        /// Static, so every construction overwrites it and all instances draw through the most
        /// recently passed game.
        /// </summary>
        private static FindTeddyGame game;

        public ScreenCredits(FindTeddyGame ftg)
        { game = ftg; }

        public void loadContent(ContentManager Content)
        {}

        public override void update(GameTime gameTime, InputStates iss)
        {
            // Returning here means a frame with both B and Y pressed leaves the screen without
            // also opening the marketplace.
            if (iss.wasB()) { game.moveToScreen("MainMenu"); return; }
            if (iss.wasY()) { game.showMarketPlace(); }
        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, int offset)
        {
            game.drawBanner(gameTime,offset);
            game.drawPlayer(offset);
            game.drawPlayersTeddy(offset);

            // Only X takes the offset, so the screen shifts horizontally while Y stays fixed from
            // SafeY.
            int textX = game.DataColLeftX + offset;
            int textY = game.SafeY + 140;

            // Two 50-pixel steps place the button hint at SafeY + 240.
            textY += 50; textY += 50;
            DrawHelper.drawButtonString(spriteBatch, game.Font, game.T2DButtonB, "Main Menu", textX, textY, Color.White);

            textX = game.SafeX+278 + offset;
            textY = game.SafeY+120;
            // The panel runs 155 pixels either side of textX and from 40 pixels above the first
            // line: lines sit at 120, 170, 220, then 300, 350, 400, then 480, all inside its 80 to
            // 510 span.
            DrawHelper.drawBorderedArea(spriteBatch, textX - 155, textY - 40, 310, 430, new Color(Color.Black, 0.5f));
            DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "Programming", textX, textY, Color.Gold); textY += 50;
            DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "Alex Carter", textX, textY, Color.White); textY += 50;
            DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "alex.carter@mail.example", textX, textY, Color.Gold); textY += 50;

            textY += 30;

            DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "Graphics", textX, textY, Color.Gold); textY += 50;
            DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "Sam Carter", textX, textY, Color.White); textY += 50;
            DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "http://artwork.example", textX, textY, Color.Gold); textY += 50;
   
            textY += 30;

            DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "Version " + game.VERSION_STRING, textX, textY, Color.White);
            textY += 50;
        }
    }
}
