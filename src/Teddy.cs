/*
 * Holds one teddy's five attribute choices and draws them as layered sprites inside a bordered
 * box, optionally labelled with a letter and animated with a smile or frown. Each attribute slot
 * stores an index into a shared five-by-five texture table, or NOT_USED to leave that layer out; a
 * new teddy starts with colour 0 and nothing else. The textures are static and filled by
 * loadContent, so it must run before any draw or drawTeddyItem call. update advances the
 * expression animation one step per call, and draw reads that step to decide whether and where the
 * expression appears. drawTeddyItem draws a single attribute on its own as a selectable tile.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace FindTeddy
{
    public class Teddy
    {
        // Constants
        public static int NOT_USED = -1;
        public static int NUM_ATTRS = 5;
            
        // Images
        private static Texture2D           t2dWhite;
        
        /// <summary>
        /// Indexed first by attribute slot (0 colour, 1 hat, 2 body, 3 face, 4 hand, in the order
        /// loadContent fills it) and then by variant 0 to 4.
        /// </summary>
        private static Texture2D[][]       t2dAttributes;

        /// <summary>
        /// Drawn under non-colour items in drawTeddyItem; colour items use t2dTeddyColours instead.
        /// </summary>
        private static Texture2D           t2dTeddyOutline;
        private static Texture2D[]         t2dTeddyColours;

        private static Texture2D           t2dBackground;
        private static Texture2D           t2dBackgroundSelected;

        private static Texture2D           t2dSmile;
        private static Texture2D           t2dSmileEyebrows;
        private static Texture2D           t2dFrown;
        private static Texture2D           t2dFrownEyebrows;

        /// <summary>
        /// Animation phases counted in update calls: the expression slides into place until step
        /// 15, holds until step 80, is hidden until step 160, and then the cycle restarts.
        /// </summary>
        private static int SMILE_END_STEP_1 = 15;
        private static int SMILE_END_STEP_2 = 80;
        private static int SMILE_END_STEP_3 = 160;
        /// <summary>
        /// Pixel distance the expression rises while it slides in.
        /// </summary>
        private static int SMILE_MOVEMENT = 15;

        // Class variables;
        private int[] myAttributes = new int[NUM_ATTRS];
        /// <summary>
        /// -1 means no letter label; 1 and up map to letters starting at 'a'.
        /// </summary>
        private int myNumber = -1;

        private bool isHidden;

        private TeddyAnimation animation;
        /// <summary>
        /// Not reset when Animation is assigned, so a newly set animation continues from the
        /// current step.
        /// </summary>
        private int animationStep;
        private float animationY;

        // Properties
        public bool IsHidden
        {
            get { return isHidden; }
            set { isHidden = value; }
        }

        public int MyNumber
        {
          get { return myNumber; }
          set { myNumber = value; }
        }

        public TeddyAnimation Animation
        {
            get { return animation; }
            set { animation = value; }
        }

        public Teddy()
        {
            for (int i = 0; i < myAttributes.Length; i++)
            {
                myAttributes[i] = NOT_USED;
            }

            // Colour defaults to the first variant so a new teddy still draws a body; all other
            // slots stay empty.
            myAttributes[0] = 0;

            isHidden = false;
            myNumber = -1;
        } // Teddy()
        
        public static void loadContent(ContentManager Content, Texture2D w)
        {
            t2dWhite = w;

            // Each slot gets five variants, matching the 25 loads below.
            t2dAttributes = new Texture2D[NUM_ATTRS][];
            
            for (int i = 0; i < t2dAttributes.Length; i++)
            {
                t2dAttributes[i] = new Texture2D[5];
            }
            
            t2dAttributes[0][0] = Content.Load<Texture2D>("teddy\\colours\\teddy-colour1");
            t2dAttributes[0][1] = Content.Load<Texture2D>("teddy\\colours\\teddy-colour2");
            t2dAttributes[0][2] = Content.Load<Texture2D>("teddy\\colours\\teddy-colour3");
            t2dAttributes[0][3] = Content.Load<Texture2D>("teddy\\colours\\teddy-colour4");
            t2dAttributes[0][4] = Content.Load<Texture2D>("teddy\\colours\\teddy-colour5");
            
            t2dAttributes[1][0] = Content.Load<Texture2D>("teddy\\hats\\beanie");
            t2dAttributes[1][1] = Content.Load<Texture2D>("teddy\\hats\\cap");
            t2dAttributes[1][2] = Content.Load<Texture2D>("teddy\\hats\\beret");
            t2dAttributes[1][3] = Content.Load<Texture2D>("teddy\\hats\\fez");
            t2dAttributes[1][4] = Content.Load<Texture2D>("teddy\\hats\\tophat");
            
            t2dAttributes[2][0] = Content.Load<Texture2D>("teddy\\body\\bowtie");
            t2dAttributes[2][1] = Content.Load<Texture2D>("teddy\\body\\medal");
            t2dAttributes[2][2] = Content.Load<Texture2D>("teddy\\body\\scarf");
            t2dAttributes[2][3] = Content.Load<Texture2D>("teddy\\body\\tie1");
            t2dAttributes[2][4] = Content.Load<Texture2D>("teddy\\body\\tie2");
            
            t2dAttributes[3][0] = Content.Load<Texture2D>("teddy\\face\\zorro");
            t2dAttributes[3][1] = Content.Load<Texture2D>("teddy\\face\\eyepatch");
            t2dAttributes[3][2] = Content.Load<Texture2D>("teddy\\face\\glasses1");
            t2dAttributes[3][3] = Content.Load<Texture2D>("teddy\\face\\monocle");
            t2dAttributes[3][4] = Content.Load<Texture2D>("teddy\\face\\shades");
            
            t2dAttributes[4][0] = Content.Load<Texture2D>("teddy\\hand\\balloon");
            t2dAttributes[4][1] = Content.Load<Texture2D>("teddy\\hand\\daisy");
            t2dAttributes[4][2] = Content.Load<Texture2D>("teddy\\hand\\flag");
            t2dAttributes[4][3] = Content.Load<Texture2D>("teddy\\hand\\icecream");
            t2dAttributes[4][4] = Content.Load<Texture2D>("teddy\\hand\\rattle");

            t2dTeddyOutline = Content.Load<Texture2D>("teddy\\cluecommon");

            // Used only for colour tiles in drawTeddyItem.
            t2dTeddyColours = new Texture2D[5];
            t2dTeddyColours[0] = Content.Load<Texture2D>("teddy\\outlines\\outline1");
            t2dTeddyColours[1] = Content.Load<Texture2D>("teddy\\outlines\\outline2");
            t2dTeddyColours[2] = Content.Load<Texture2D>("teddy\\outlines\\outline3");
            t2dTeddyColours[3] = Content.Load<Texture2D>("teddy\\outlines\\outline4");
            t2dTeddyColours[4] = Content.Load<Texture2D>("teddy\\outlines\\outline5");

            t2dBackground = Content.Load<Texture2D>("teddy\\box");
            t2dBackgroundSelected = Content.Load<Texture2D>("teddy\\boxselected");

            t2dSmile = Content.Load<Texture2D>("emotions\\smile1");
            t2dSmileEyebrows = Content.Load<Texture2D>("emotions\\eyebrowssmile");
            t2dFrown = Content.Load<Texture2D>("emotions\\frown1");
            t2dFrownEyebrows = Content.Load<Texture2D>("emotions\\sadeyebrows");
        } // loadContent()
        
        public int getAttribute(TeddyAttribute attr)
        {
            // The cast TeddyAttribute value is used directly as the slot index.
            return myAttributes[(int)attr];
        } // getAttribute()

        public void setAttribute(TeddyAttribute attr, int v)
        {
            // There is no range check: v must be 0 to 4 or NOT_USED, because draw uses it as an
            // index into the variant arrays.
            myAttributes[(int)attr] = v;
        } // setAttribute()

        public void update(GameTime gameTime)
        {
            // None returns without touching the step, so animationStep keeps its value.
            if (animation == TeddyAnimation.None)
            {
                return;
            }

            if (animation == TeddyAnimation.Smile || animation == TeddyAnimation.Frown)
            {
                animationStep++;

                if (animationStep <= SMILE_END_STEP_1)
                {
                    // A linear ramp: step 6 gives 6/15 = 0.4 and animationY 6, so the expression
                    // draws 9 pixels below its resting place; at step 15 animationY reaches 15 and
                    // the expression sits at y.
                    float percent = (float)animationStep / SMILE_END_STEP_1;
                    animationY = SMILE_MOVEMENT * percent;
                    return;
                }

                // These two checks only hold the step; the difference between the phases comes
                // from draw, which hides the expression once the step reaches SMILE_END_STEP_2.
                if (animationStep <= SMILE_END_STEP_2)
                {
                    return;
                }

                if (animationStep <= SMILE_END_STEP_3)
                {
                    return;
                }

                // Reached on step 161; this restarts the loop, so Smile and Frown repeat until
                // Animation is set to None.
                animationStep = 0;
            }
        } // update()

        public void draw(SpriteBatch spriteBatch, SpriteFont font, int x, int y, int boxSize, bool selected)
        {
            // Draws fully opaque.
            draw(spriteBatch, font, x, y, boxSize, selected, 1.0f);
        } // draw()

        public void draw(SpriteBatch spriteBatch, SpriteFont font, int x, int y, int boxSize, bool selected, float alpha)
        {
            Color uiColour = new Color(Color.White, alpha);
            // The border extends 8 pixels beyond the box on every side.
            DrawHelper.drawBorderedArea(spriteBatch, x - 8, y - 8, boxSize + 16, boxSize + 16, uiColour);

            Texture2D backgroundImage = t2dBackground;

            if (selected)
            {
                backgroundImage = t2dBackgroundSelected;
            }

            spriteBatch.Draw(backgroundImage, new Rectangle(x, y, boxSize, boxSize), uiColour); 

            // Draw selected number
            if (myNumber != -1)
            {
                // The label box is 24% of the teddy box, with integer division; boxSize 100 gives
                // 24 and a half size of 12.
                int numberBoxSize = (boxSize * 24) / 100;
                int halfNumberBoxSize = numberBoxSize / 2;

                // myNumber 1 gives 'a', 2 gives 'b', and so on.
                string numberString = ((char)('a' + (myNumber-1))).ToString();
                Color numberColour = new Color(Color.Gold, alpha);
                Color numberOutlineColour = new Color(Color.WhiteSmoke, alpha);

                // The label backing is at most 60% opaque and never more opaque than the teddy as
                // a whole, so it fades together with the teddy.
                float maxBackgroundAlpha = 0.6f;
                if (maxBackgroundAlpha > alpha)
                {
                    maxBackgroundAlpha = alpha;
                }
                Color numberBackgroundColour = new Color(Color.Black, maxBackgroundAlpha);

                // A 2-pixel outline inset 2 pixels from the corner; the dark fill starts 2 pixels
                // further in, and the letter is fitted into that inner square, centred on the
                // label.
                DrawHelper.drawRectangleOutline(spriteBatch, x+2, y+2, numberBoxSize, numberBoxSize, 2, numberOutlineColour);

                spriteBatch.Draw(t2dWhite, 
                                 new Rectangle(x + 4, y + 4, numberBoxSize - 4, numberBoxSize - 4), 
                                 numberBackgroundColour);
                
                DrawHelper.drawStringCentreXYFit(spriteBatch, 
                                                 font, 
                                                 numberString, 
                                                 x + 2 + halfNumberBoxSize, 
                                                 y + 2 + halfNumberBoxSize, 
                                                 numberBoxSize - 4, 
                                                 numberBoxSize - 4,
                                                 numberColour);
            } // if (myNumber != -1)

            // Draw attributes - in order of place on body
            int colour = myAttributes[0];
            int hat = myAttributes[1];
            int body = myAttributes[2];
            int face = myAttributes[3];
            int hand = myAttributes[4];

            // Layers are drawn back to front: colour body, expression, face, hat, body item, then
            // hand item. Each layer except the expression is stretched to fill the box.
            if (colour != NOT_USED)
            {
                spriteBatch.Draw(t2dAttributes[0][colour], 
                                 new Rectangle(x, y, boxSize, boxSize),
                                 uiColour);
            } // if (colour != NOT_USED)

            // The expression shows only during the first 80 steps. It is offset down by
            // SMILE_MOVEMENT minus animationY, so it rises into place, and it is drawn before the
            // face item so that accessories cover it.
            if (animationStep < SMILE_END_STEP_2)
            {
                if (animation == TeddyAnimation.Smile)
                {
                    spriteBatch.Draw(t2dSmileEyebrows, new Vector2(x, y + SMILE_MOVEMENT - animationY), uiColour);
                    spriteBatch.Draw(t2dSmile, new Vector2(x, y + SMILE_MOVEMENT - animationY), uiColour);
                }
                else if (animation == TeddyAnimation.Frown)
                {
                    spriteBatch.Draw(t2dFrownEyebrows, new Vector2(x, y + SMILE_MOVEMENT - animationY), uiColour);
                    spriteBatch.Draw(t2dFrown, new Vector2(x, y + SMILE_MOVEMENT - animationY), uiColour);
                }
            }

            if (face != NOT_USED)
            {
                spriteBatch.Draw(t2dAttributes[3][face], 
                                 new Rectangle(x, y, boxSize, boxSize),
                                 uiColour);
            } // if (face != NOT_USED)

            if (hat != NOT_USED)
            {
                spriteBatch.Draw(t2dAttributes[1][hat], 
                                 new Rectangle(x, y, boxSize, boxSize),
                                 uiColour);
            } // if (hat != NOT_USED)

            if (body != NOT_USED)
            {
                spriteBatch.Draw(t2dAttributes[2][body], 
                                 new Rectangle(x, y, boxSize, boxSize),
                                 uiColour);
            } // if (body != NOT_USED)

            if (hand != NOT_USED)
            {
                spriteBatch.Draw(t2dAttributes[4][hand], 
                                 new Rectangle(x, y, boxSize, boxSize),
                                 uiColour);
            } // if (hand != NOT_USED)
            
        } // draw()

        public static void drawTeddyItem(SpriteBatch spriteBatch, TeddyItem teddyItem, int x, int y, int size)
        {
            drawTeddyItem(spriteBatch, teddyItem, x, y, size, false);
        } // drawTeddyItem()

        public static void drawTeddyItem(SpriteBatch spriteBatch, TeddyItem teddyItem, int x, int y, int size, bool selected)
        {
            Color selectionColour = new Color(215, 242, 255);

            // A selected tile gets a different border colour; the tile content is unchanged.
            if (selected)
            {
                selectionColour = new Color(231, 206, 107);
            }

            DrawHelper.drawBorderedArea(spriteBatch, x - 8, y - 8, size + 16, size + 16, selectionColour);

            // Colour items draw their own tile alone. Other items draw over the common outline, so
            // they appear on a teddy shape. teddyItem.Value must be 0 to 4.
            if (teddyItem.Attr == TeddyAttribute.Colour)
            {
                spriteBatch.Draw(t2dTeddyColours[teddyItem.Value], 
                                 new Rectangle(x, y, size, size), 
                                 Color.White);
            }
            else
            {
                spriteBatch.Draw(t2dTeddyOutline,
                                 new Rectangle(x, y, size, size), 
                                 Color.White);

                // Casting Attr to int picks the texture row, so TeddyAttribute values must follow
                // the row order set in loadContent.
                spriteBatch.Draw(t2dAttributes[(int)teddyItem.Attr][teddyItem.Value],
                                 new Rectangle(x, y, size, size),
                                 Color.White);
            }


        } // drawTeddyItem()


    } // class Teddy
} // namespace FindTeddy
