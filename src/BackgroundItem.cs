/*
 * Drifting, fading sprite for a decorative background. The constructor stores the image, bounds
 * and tint, and randomize picks a spawn point on the bottom edge, a drift and a size. Each update
 * moves the item and ramps its opacity up to 1 and back down. Once the item has left the area,
 * update respawns it, and draw uses the opacity as the tint's alpha.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace FindTeddy
{
    class BackgroundItem
    {
        /// <summary>
        /// One generator shared by every instance; separate time-seeded Random objects created in
        /// the same instant would produce the same values.
        /// </summary>
        static Random random = new Random();

        Texture2D t2dImage;
        Vector2 position;
        Vector2 positionDelta;
        float scale;
        float scaleDelta;
        int maxposX;
        int maxposY;

        float rotation;
        float rotationDelta;

        float visible;
        float visibleDelta;

        Color colour;

        public BackgroundItem(Texture2D img, int maxX, int maxY, Color c)
        {
            t2dImage = img;
            maxposX = maxX;
            maxposY = maxY;
            colour = c;
            // Must come before the opacity line below, because randomize sets visible to 0 and
            // would overwrite the random start value.
            randomize();

            //start off randomly visible
            visible = (float)random.NextDouble();
        }

        private void randomize()
        {
            position = new Vector2(random.Next(-200, maxposX), maxposY);
            // X drift is 0 to 0.999 and Y drift is -1 to -0.001 per update, so items creep right
            // and upward from the bottom edge.
            positionDelta = new Vector2((random.Next(0, 1000) / 1000f), (random.Next(-1000, 0) / 1000f));
            // Scale is 1 to 3, and draw divides it by 3, so the image appears at one third to full
            // size.
            scale = 1.0f + (((float)(random.NextDouble() * 2.0)));
            scaleDelta = 0.0f;

            visible = 0f;
            // At 0.002 per update it takes 500 updates to fade from invisible to fully visible,
            // then 500 more to fade out.
            visibleDelta = 0.002f;
        }

        public void update()
        {
            position.X += positionDelta.X;
            position.Y += positionDelta.Y;

            rotation += rotationDelta;

            scale += scaleDelta;
            if (scale > 3 || scale < 1)
            {
                scaleDelta *= -1.0f;
            }

            visible += visibleDelta;
            if (visible > 1)
            {
                visible = 1;
                visibleDelta *= -1.0f;
            }
            if (visible < 0)
            {
                visible = 0;
                visibleDelta *= -1.0f;
            }

            // Respawns the item once it is past the right or bottom bound, or once the scaled
            // image lies wholly left of or above zero.
            if (
                position.X > maxposX
                || position.X + t2dImage.Width * scale < 0
                || position.Y > maxposY
                || position.Y + t2dImage.Height * scale < 0
            )
            {
                randomize();
            }
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(t2dImage, position, null, new Color(colour, visible), rotation, new Vector2(0, 0), scale / 3, SpriteEffects.None, 0.0f);
        }
    }
}
