/*
 * A debug screen: B returns to the main menu, and left and right step through music tracks 1 to 7
 * by name suffix. Each step starts the new track, and the screen shows the current track name
 * centred.
 */
using FindTeddy;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace FindTeddy
{
    class ScreenDebug : ScreenBaseClass
    {
        private static FindTeddyGame game;

        /// <summary>
        /// Nothing is played on entry; playMusic first runs on the first left or right step.
        /// </summary>
        private int currentMusic = 1;

        public ScreenDebug(FindTeddyGame ftg)
        {
            game = ftg;
        }

        public void loadContent(ContentManager Content)
        {
        }

        public override void update(GameTime gameTime, InputStates iss)
        {
            if (iss.wasB())
            {
                game.moveToScreen("MainMenu");
            }
            if (iss.wasLeft(gameTime))
            {
                // No wraparound: left at track 1 and right at track 7 do nothing.
                if (currentMusic != 1)
                {
                    currentMusic--;
                    SoundManager.playMusic("TeddyBearsPicnic" + currentMusic);
                }
            }
            if (iss.wasRight(gameTime))
            {
                if (currentMusic != 7)
                {
                    currentMusic++;
                    SoundManager.playMusic("TeddyBearsPicnic" + currentMusic);
                }
            }
        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, int offset)
        {
            DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "DEBUG SCREEN", game.CentreX + offset, game.CentreY, Color.White);
            // Only x takes the offset, so a slide moves the text sideways; 60 pixels below the
            // heading.
            DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "Music playing: TeddyBearsPicnic" + currentMusic, game.CentreX + offset, game.CentreY + 60, Color.White);

        }
    }
}
