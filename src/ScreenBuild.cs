/*
 * Teddy customisation screen showing a 5 by 5 grid, where each row is a teddy attribute and each
 * column one of its options. The controller moves a cursor over the grid. A selects or unselects
 * the cursored option on the player's teddy, provided that option is unlocked. B returns to the
 * main menu, saving first only if something changed. draw shows the teddy, an A prompt that fits
 * the cursored cell, the B prompt, and the grid with locked cells darkened. loadContent must run
 * before draw, because it builds the shared item grid.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace FindTeddy
{
    class ScreenBuild : ScreenBaseClass
    {
        /// <summary>
        /// Static, so every instance uses the game passed to whichever screen was constructed last.
        /// </summary>
        private static FindTeddyGame game;

        private static int CELL_GAP = 10;
        private static int ITEM_SIZE = 103;
        /// <summary>
        /// Built by loadContent as [attribute row][option column], the same layout as Player's
        /// unlock table.
        /// </summary>
        private static TeddyItem[][] items;

        private int cursorI;
        private int cursorJ;
        /// <summary>
        /// Set by any select or unselect; it decides whether B saves and whether the B prompt reads
        /// Save and Main Menu.
        /// </summary>
        private bool changeMade;

        private Texture2D t2dYourTeddyLogo;

        private float HIDDEN_ITEM_ALPHA = 0.33f;

        public ScreenBuild(FindTeddyGame ftg)
            : base()
        {
            game = ftg;
        }

        public void loadContent(ContentManager Content)
        {
            items = new TeddyItem[Teddy.NUM_ATTRS][];
            for (int j = 0; j < items.Length; j++)
            {
                items[j] = new TeddyItem[5];
                for (int i = 0; i < items[j].Length; i++)
                {
                    items[j][i] = new TeddyItem((TeddyAttribute)j, i);
                }
            }

            t2dYourTeddyLogo = Content.Load<Texture2D>("orts\\yourteddylogo");
        }

        public override void update(GameTime gameTime, InputStates iss)
        {
            if (iss.wasA())
            {
                // A locked option cannot be changed, so A only plays the refusal sound.
                if (!game.Player.isItemUnlocked((TeddyAttribute)cursorJ, cursorI))
                {
                    SoundManager.playCue(Sound.NotAllowed);
                    return;
                }

                /* can either unselect or select a teddy item */
                if (game.Player.MyTeddy.getAttribute((TeddyAttribute)cursorJ) == cursorI)
                {
                    // Pressing A on the option already worn normally unselects it, but in the
                    // Colour row the press is refused, so the teddy always keeps a fur.
                    if (cursorJ == (int)TeddyAttribute.Colour)
                    {
                        SoundManager.playCue(Sound.NotAllowed);
                        return;
                    }

                    // Unselecting stores Teddy.NOT_USED instead of a column index.
                    game.Player.MyTeddy.setAttribute((TeddyAttribute)cursorJ, Teddy.NOT_USED);
                    changeMade = true;
                    SoundManager.playCue(Sound.SelectA);
                }
                else
                {
                    game.Player.MyTeddy.setAttribute((TeddyAttribute)cursorJ, cursorI);
                    changeMade = true;
                    SoundManager.playCue(Sound.Chime);
                }
                return;
            }
            
            if (iss.wasB())
            {
                if (changeMade)
                {
                    // Saves once on leaving rather than after each change, and clears the flag so
                    // the next visit starts unchanged.
                    game.saveSavedData();
                    changeMade = false;
                }
                game.moveToScreen("MainMenu");
                return;
            }

            // X is consumed without effect; returning here also skips cursor movement for this
            // update.
            if
            (
                iss.wasX() /* Unassigned */
            )
            {
                return;
            }
            
            // Only one direction acts per update because of the else-if chain. Rows are bounded by
            // the Colour and Paw enum values and columns by 0 and 4, so a move at an edge is a
            // silent no-op.
            if (iss.wasUp(gameTime))
            {
                if (cursorJ != (int)TeddyAttribute.Colour)
                {
                    SoundManager.playCue(Sound.CursorMove);
                    cursorJ--;
                }
            }
            else if (iss.wasDown(gameTime))
            {
                if (cursorJ != (int)TeddyAttribute.Paw)
                {
                    SoundManager.playCue(Sound.CursorMove);
                    cursorJ++;
                }
            }
            else if (iss.wasLeft(gameTime))
            {
                if (cursorI != 0)
                {
                    SoundManager.playCue(Sound.CursorMove);
                    cursorI--;
                }
            }
            else if (iss.wasRight(gameTime))
            {
                if (cursorI != 4)
                {
                    SoundManager.playCue(Sound.CursorMove);
                    cursorI++;
                }
            }
        }

        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, int offset)
        {
            game.drawBanner(gameTime, offset, t2dYourTeddyLogo);
            game.drawPlayer(offset);
            game.drawPlayersTeddy(offset);

            int buttonX = game.DataColLeftX + offset;
            int buttonY = game.SafeY + 140;

            int centreX = game.DataColCentreX + offset;
            string text;
            // The A prompt mirrors update: Select for another option and Unselect for the current
            // one. For the current fur it shows a message instead of a button, since A is refused
            // there.
            if (game.Player.isItemUnlocked((TeddyAttribute)cursorJ, cursorI))
            {
                text = null;
                if (game.Player.MyTeddy.getAttribute((TeddyAttribute)cursorJ) == cursorI)
                {
                    if (cursorJ != (int)TeddyAttribute.Colour)
                    {
                        text = "Unselect";
                    }
                    else
                    {
                        DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "Your teddy has this fur", centreX, buttonY + 50, Color.White);
                    }
                }
                else
                {
                    text = "Select";
                }

                if (text != null)
                {
                    DrawHelper.drawButtonString(spriteBatch, game.Font, game.T2DButtonA, text, buttonX, buttonY, Color.White);
                }
            }
            else
            {
                DrawHelper.drawStringCentreXY(spriteBatch, game.Font, "Play more to unlock this item", centreX, buttonY + 50, Color.White);
            }

            // Two 50-pixel steps leave one row empty, putting the B prompt at SafeY + 240, the
            // same row the other screens use for it.
            buttonY += 50;

            buttonY += 50;

            text = "Main Menu";
            if (changeMade)
            {
                text = "Save and Main Menu";
            }
            DrawHelper.drawButtonString(spriteBatch, game.Font, game.T2DButtonB, text, buttonX, buttonY, Color.White);

            for (int i = 0; i < 5; i++)
            {
                int cellX = getItemCentreX(i) - ITEM_SIZE / 2 + offset;
                
                for (int j = 0; j < 5; j++)
                {
                    // offset is added to X only, so the grid slides horizontally with the rest of
                    // the screen.
                    int cellY = getItemCentreY(j) - ITEM_SIZE / 2;

                    bool cursored = i == cursorI && j == cursorJ;

                    // items is indexed [row j][column i], so j sets the vertical position and i
                    // the horizontal one.
                    Teddy.drawTeddyItem(spriteBatch, items[j][i], cellX, cellY, ITEM_SIZE, cursored);

                    if (!game.Player.isItemUnlocked((TeddyAttribute)j, i))
                    {
                        // A half-transparent black square over each locked cell darkens it while
                        // the item stays visible.
                        spriteBatch.Draw(game.T2DWhite, new Rectangle(cellX, cellY, ITEM_SIZE, ITEM_SIZE), new Color(Color.Black, 0.5f));
                    }
                }
            }
        }

        private int getItemCentreX(int i)
        {
            // The cell pitch is ITEM_SIZE + CELL_GAP = 113, and ITEM_SIZE / 2 is 51 in integer
            // division. Column 0 is therefore centred at SafeX + 62 with its left edge at SafeX +
            // 11, and column 4 is centred at SafeX + 514.
            return game.SafeX + ((CELL_GAP + ITEM_SIZE) * (i + 1)) - ITEM_SIZE / 2;
        }

        public int getItemCentreY(int j)
        {
            // Same spacing vertically: row 0 is centred at SafeY + 62 and row 4 at SafeY + 514.
            return game.SafeY + ((CELL_GAP + ITEM_SIZE) * (j + 1)) - ITEM_SIZE / 2;
        }
    }
}
