/*
 * Draws a full-screen backdrop texture and thirty-two coloured drifting items over it. loadContent
 * must run before update or draw, because it is the only place the item array is filled; until
 * then every slot is null. All fields are static, so every Background instance shares one set of
 * textures and items, and constructing another Background replaces the shared array. update and
 * draw simply forward to each item in array order.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace FindTeddy
{
    class Background
    {
        private static FindTeddyGame game;
        private static Texture2D t2dbackground, t2dballoon,t2dballoondriftright,t2dwhite;
        private static BackgroundItem[] backgroundItems;

        static Vector2 v2position = new Vector2(0, 0);

        public Background(FindTeddyGame ftg)
        {
            game = ftg;
            // Thirty-two slots hold eight colours with four items each; loadContent puts colour k
            // at index i + 4k, so the third green item (i=2, k=2) lands at 10.
            backgroundItems=new BackgroundItem[8 * 4];
        }

        public void loadContent(ContentManager Content, int maxX, int maxY,Texture2D t2dw)
        {
            t2dwhite=t2dw;
            t2dbackground = Content.Load<Texture2D>(@"background\background");
            t2dballoon = Content.Load<Texture2D>(@"background\balloon");
            t2dballoondriftright = Content.Load<Texture2D>(@"background\balloondriftright");
            for (int i = 0; i < 4; i++)
            {
                backgroundItems[i] = new BackgroundItem(t2dballoondriftright, maxX, maxY, Color.Red);

                backgroundItems[i + 4] = new BackgroundItem(t2dballoondriftright, maxX, maxY, Color.Yellow);

                backgroundItems[i + 8] = new BackgroundItem(t2dballoondriftright, maxX, maxY, Color.Green);

                backgroundItems[i + 12] = new BackgroundItem(t2dballoondriftright, maxX, maxY, Color.HotPink);

                backgroundItems[i + 16] = new BackgroundItem(t2dballoondriftright, maxX, maxY, Color.Blue);

                backgroundItems[i + 20] = new BackgroundItem(t2dballoondriftright, maxX, maxY, Color.Lavender);

                backgroundItems[i + 24] = new BackgroundItem(t2dballoondriftright, maxX, maxY, Color.Purple);

                backgroundItems[i + 28] = new BackgroundItem(t2dballoondriftright, maxX, maxY, Color.White);

            }

        }
        public void update()
        {
            for (int i = 0; i < backgroundItems.Length; i++)
            {
                backgroundItems[i].update();
            }
        }
        public void draw(SpriteBatch spriteBatch)
        {
            // The backdrop is submitted before the items, so the items are drawn over it.
            spriteBatch.Draw(t2dbackground, v2position, Color.White);
            for (int i = 0; i < backgroundItems.Length; i++)
            {
                backgroundItems[i].draw(spriteBatch);
            }
        }
    }
}
