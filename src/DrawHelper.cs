using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace FindTeddy
{
    /// <summary>
    /// Drawing shared by every screen; each call draws with the SpriteBatch it is given, between
    /// the game's own Begin and End.
    /// </summary>
    static class DrawHelper
    {
        /// <summary>
        /// Button pictures are drawn 40 pixels square, with the text 10 pixels to their right.
        /// </summary>
        private static int BUTTON_SIZE = 40;
        private static int BUTTON_TEXT_GAP = 10;
        private static int BORDER_THICKNESS = 2;

        /// <summary>
        /// The 1x1 white texture, stretched for every fill and line.
        /// </summary>
        private static Texture2D t2dWhite;

        public static void loadContent(ContentManager Content, Texture2D white)
        {
            t2dWhite = white;
        } // loadContent()

        /// <summary>
        /// The four sides, thickness pixels wide, inside the rectangle.
        /// </summary>
        public static void drawRectangleOutline(SpriteBatch spriteBatch, int x, int y, int w, int h, int thickness, Color colour)
        {
            spriteBatch.Draw(t2dWhite, new Rectangle(x, y, w, thickness), colour);
            spriteBatch.Draw(t2dWhite, new Rectangle(x, y + h - thickness, w, thickness), colour);
            spriteBatch.Draw(t2dWhite, new Rectangle(x, y + thickness, thickness, h - 2 * thickness), colour);
            spriteBatch.Draw(t2dWhite, new Rectangle(x + w - thickness, y + thickness, thickness, h - 2 * thickness), colour);
        } // drawRectangleOutline()

        /// <summary>
        /// Filled with colour, with a white border whose alpha follows colour's.
        /// </summary>
        public static void drawBorderedArea(SpriteBatch spriteBatch, int x, int y, int w, int h, Color colour)
        {
            drawBorderedArea(spriteBatch, x, y, w, h, colour, new Color(Color.White, colour.A), true);
        } // drawBorderedArea()

        public static void drawBorderedArea(SpriteBatch spriteBatch, int x, int y, int w, int h, Color fillColour, Color borderColour, bool fill)
        {
            if (fill)
            {
                spriteBatch.Draw(t2dWhite, new Rectangle(x, y, w, h), fillColour);
            }
            drawRectangleOutline(spriteBatch, x, y, w, h, BORDER_THICKNESS, borderColour);
        } // drawBorderedArea()

        public static void drawStringCentreXY(SpriteBatch spriteBatch, SpriteFont font, string text, int x, int y, Color colour)
        {
            Vector2 dims = font.MeasureString(text);
            spriteBatch.DrawString(font, text, new Vector2(x - (int)dims.X / 2, y - (int)dims.Y / 2), colour);
        } // drawStringCentreXY()

        /// <summary>
        /// Centred on (x, y) and scaled down, never up, to fit w by h.
        /// </summary>
        public static void drawStringCentreXYFit(SpriteBatch spriteBatch, SpriteFont font, string text, int x, int y, int w, int h, Color colour)
        {
            Vector2 dims = font.MeasureString(text);
            float scale = MathHelper.Min(1.0f, MathHelper.Min(w / dims.X, h / dims.Y));
            spriteBatch.DrawString(font, text, new Vector2(x, y), colour, 0.0f, dims / 2, scale, SpriteEffects.None, 0.0f);
        } // drawStringCentreXYFit()

        /// <summary>
        /// Centred text with a 2-pixel outline in borderColour.
        /// </summary>
        public static void drawBorderedStringCentreXY(SpriteBatch spriteBatch, SpriteFont font, string text, int x, int y, Color borderColour, Color textColour)
        {
            for (int dx = -BORDER_THICKNESS; dx <= BORDER_THICKNESS; dx += BORDER_THICKNESS)
            {
                for (int dy = -BORDER_THICKNESS; dy <= BORDER_THICKNESS; dy += BORDER_THICKNESS)
                {
                    drawStringCentreXY(spriteBatch, font, text, x + dx, y + dy, borderColour);
                }
            }
            drawStringCentreXY(spriteBatch, font, text, x, y, textColour);
        } // drawBorderedStringCentreXY()

        /// <summary>
        /// The button picture with its top-left at (x, y), then the text to its right, vertically
        /// centred on the picture.
        /// </summary>
        public static void drawButtonString(SpriteBatch spriteBatch, SpriteFont font, Texture2D buttonTexture, string text, int x, int y, Color colour)
        {
            spriteBatch.Draw(buttonTexture, new Rectangle(x, y, BUTTON_SIZE, BUTTON_SIZE), Color.White);
            Vector2 dims = font.MeasureString(text);
            spriteBatch.DrawString(font, text, new Vector2(x + BUTTON_SIZE + BUTTON_TEXT_GAP, y + BUTTON_SIZE / 2 - (int)dims.Y / 2), colour);
        } // drawButtonString()

        /// <summary>
        /// The button picture and its text, the pair centred on (x, y).
        /// </summary>
        public static void drawButtonStringCentreXY(SpriteBatch spriteBatch, SpriteFont font, Texture2D buttonTexture, string text, int x, int y, Color colour)
        {
            int w = BUTTON_SIZE + BUTTON_TEXT_GAP + (int)font.MeasureString(text).X;
            drawButtonString(spriteBatch, font, buttonTexture, text, x - w / 2, y - BUTTON_SIZE / 2, colour);
        } // drawButtonStringCentreXY()
    } // class DrawHelper
} // namespace FindTeddy
