using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System;
using Microsoft.Xna.Framework.GamerServices;


////////////////////////////////////////////////////////////
// This is the PLAY screen.
//
// The game logic is mostly in here.
////////////////////////////////////////////////////////////

namespace FindTeddy
{
    ////////////////////////////////////////////////////////////
    // This is the PLAY screen.
    ///////////////////////////////////////////////////////////
    class ScreenPlay : ScreenBaseClass
    {
        //////////////////////////
        //the random number generator
        private static Random random = new Random();
        //         
        //////////////////////////
        //the FindTeddyGame
        private static FindTeddyGame game;

        //////////////////////////
        //the playing level, always set with initPlay()
        private PlayLevel playLevel;
        //         
        //////////////////////////
        //the playing state
        private PlayState playState;
        //         
        //////////////////////////
        //The size (in pixels) of the puzzle's area on screen.
        //The puzzle area will always be centred.
        private int PLAY_AREA_SIZE = 576;
        //         
        //////////////////////////
        //The size of the puzzle, could be 2, 3 or 4.
        //  2 == 2red X 2orange grid
        //  3 == 3red X 3orange grid
        //  4 == 4red X 4orange grid
        private int PUZZLE_SIZE = 4;
        //         
        //////////////////////////
        //the size of a puzzle's red/orange cell
        private int CELL_SIZE;
        //         
        //////////////////////////
        ///the gap between each cell in the play area
        private int CELL_GAP = 10;
        //         
        //////////////////////////
        //One of the Teddys (the CELL_SIZE)
        private int TEDDY_BOX_SIZE;
        //         
        //////////////////////////
        //The teddies in the puzzle. They should be in drawing order, that is,
        //teddies[0] is drawn first, then teddies[1], then teddies[2] ...
        private Teddy[] teddies;
        //         
        //////////////////////////
        //The Teddy to be found
        private Teddy answerTeddy;
        //     
        //////////////////////////
        //The clue teddy items
        private TeddyItem[] clues;
        //         
        //////////////////////////
        //the cursor ikn the game area, in the puzzle's grid
        private int cursorI;
        private int cursorJ;
        //         
        //////////////////////////
        //has the user made a wrong guess, it means they won't
        //be awarded a fully unlocked item.
        private bool madeWrongGuess;
        //
        //////////////////////////
        //the alpha of a hidden teddy
        private float HIDDEN_TEDDY_ALPHA = 0.45f;
        //  
        //////////////////////////
        //did they give up (true) or win (false) 
        //after they make their way to the centre        
        private bool gaveUp;
        //         
        //////////////////////////
        //the item unlocked if the user is winning
        //  or null if not
        private TeddyItem unlockedItem;


        //////////////////////////
        //the moving x and y
        //for the 4 unlocked items
        private float ui1X;
        private float ui2Y;
        private float ui3X;
        private float ui4Y;
        //         
        //////////////////////////
        //the delta movement of the 4 unlocked items
        private float uiDelta;      
        //
        //////////////////////////
        //the do you want to give up message
        private DialogMessage giveUpDialog;
        //         
        //////////////////////////
        //growing from the puzzle to the Build screen
        //x, y and size
        private float growCurrentX;
        private float growDestX;
        private float growDeltaX;
        private float growCurrentY;
        private float growDestY;
        private float growDeltaY;
        private float growCurrentSize;
        private float growDestSize;
        private float growDeltaSize;
        //         
        //////////////////////////
        //fading all the teddies away, except the answer teddy
        private float fadeCurrentAlpha;
        private float fadeDeltaAlpha;

        
        //////////////////////////
        // Trial Game presets
        //You are unable to choose a new game or change the
        //puzzle size. Level 1 will always be a 2 X 2 puzzle,
        //Level 2 will always be 3 X 3, Level 3 and Level 4 will always be 4X4.
        private bool trialLevel1Done = false;
        private bool trialLevel2Done = false;
        private bool trialLevel3Done = false;
        private bool trialLevel4Done = false;        




        //////////////////////////
        //the constructor - save it and init stuff
        public ScreenPlay(FindTeddyGame ftg)
        {
            // The game is kept in a static field, so every ScreenPlay shares the last one passed
            // in.
            game = ftg;
            initUnlockItemsXYs();
        }



        //////////////////////////
        private void initUnlockItemsXYs()
        {
            // The corner items are 131 pixels square and 65 is half of that (131 / 2 in integer
            // maths), so each start is one corner cell pulled 10 pixels further out. Item 1 starts
            // left of column 0 and slides right, item 2 starts above row 0 and slides down, item 3
            // starts right of column 3 and slides left, item 4 starts below row 3 and slides up.
            // Example: with size 131, column 0's centre is SafeX + 141 - 65 = SafeX + 76, so ui1X
            // starts at SafeX + 1.
            ui1X = getTeddyCentreXSize(0, 131) - 65 - 10;
            ui2Y = getTeddyCentreYSize(0, 131) - 65 - 10;
            ui3X = getTeddyCentreXSize(3, 131) - 65 + 10;
            ui4Y = getTeddyCentreYSize(3, 131) - 65 + 10;

            // The items cover 413 pixels in 80 updates.
            int slideLoops = 80;
            int slidePixels = 413;
            // The cast keeps the fraction: 413 / 80 is 5.1625 per update, where integer division
            // would give 5.
            uiDelta = slidePixels / (float)slideLoops;
        }



        //////////////////////////
        // Called once, when the game is created
        public void loadContent(ContentManager Content)
        {
            
            //nothing to do at the moment
        }



        //////////////////////////
        // Called each update period
        // iss - the input states
        public override void update(GameTime gameTime, InputStates iss)
        {
            ////////
            //playing
            if (playState == PlayState.Playing)
            {
                //is there a dialog message?
                if (giveUpDialog != null)
                {
                    //if it gets a result, remove it
                    if (giveUpDialog.DialogResult != DialogResult.AwaitingInput)
                    {
                        // Answering No just closes the dialog and play goes on.
                        if (giveUpDialog.DialogResult == DialogResult.Yes)
                        {
                            //if yes, start fading
                            fadeOthers(true);
                        }

                        giveUpDialog = null;
                    }
                }

                //handle keys
                else //giveUpDialog == null
                {                    
                    // The cursor always stays inside the grid, so this lookup always finds a
                    // teddy.
                    Teddy teddy_under_cursor = getTeddyIJ(cursorI, cursorJ);

                    /////////////////
                    //button A - Guess This Teddy
                    if (iss.wasA() == true)
                    {
                        //decide if the user got the answer right
                        //if so, add the unlocked item
                        //if not, add the wrong guess message
                        //then make all others fade away
                        if (teddy_under_cursor == answerTeddy)
                        {
                            //First time guessing correct, decide which
                            //is the added item, it can be different
                            //if the user faded a teddy (before this)
                            //and made an incorrect guess
                            //But, don't do this if:
                            //  1.) the user has previously made a wrong guess
                            //  2.) they have everything unlocked
                            //  3.) they are playing a trial game
                            if ((madeWrongGuess == false)
                                && (game.Player.isFullyUnlocked() == false)
                                && (Guide.IsTrialMode == false))
                            {
                                //pick a random attr (0-4) and value (0-4)
                                int ru_attr = random.Next(0, 5);
                                int ru_value = random.Next(0, 5);

                                //make sure they don't already have this one
                                while (game.Player.isItemUnlocked((TeddyAttribute)ru_attr, ru_value) == true)
                                {
                                    ru_value++;
                                    if (ru_value == 5)
                                    {
                                        ru_value = 0;
                                        ru_attr++;

                                        if (ru_attr == 5)
                                        {
                                            ru_attr = 0;
                                        }
                                    }
                                }

                                //get the item with this attr and value
                                unlockedItem = new TeddyItem((TeddyAttribute)ru_attr, ru_value);
                            }

                            //add this item or use the chime
                            if (unlockedItem != null)
                            {
                                //add it
                                SoundManager.playCue(Sound.ItemUnlocked);
                                game.Player.unlockItem(unlockedItem.Attr, unlockedItem.Value);
                                game.saveSavedData();
                            }
                            else
                            {
                                SoundManager.playCue(Sound.CorrectGuess);
                            }

                            //make all else fade away, except the answer teddy
                            fadeOthers(false);
                        }
                        else
                        {
                            //don't change madeWrongGuess to false
                            //from now on, it's true because they have made a wrong guess
                            madeWrongGuess = true;

                            //get a clue that doesn't match the teddy under the cursor
                            TeddyItem mismatchClue = null;
                            // Any teddy other than the answer lacks at least one clue value, so
                            // the search should find a clue. Null clue slots (unused at lower
                            // levels) are skipped.
                            for (int cIndex = 0; cIndex < clues.Length; cIndex++)
                            {
                                TeddyItem ci = clues[cIndex];

                                //if the clue is not null, and the teddy under the
                                //cursor with that attribute doesn't have that attribute
                                //value, use it
                                if ((ci != null)
                                    && (ci.Value != teddy_under_cursor.getAttribute(ci.Attr)))
                                {
                                    mismatchClue = ci;
                                    break;
                                }
                            }

                            //should never happen
                            if (mismatchClue == null)
                            {
                                game.DialogMessages.addMessageAtStart("BAD GAME LOGIC",
                                    "Could not find mismatchClue", DialogType.Continue);
                            }
                            else
                            {
                                //use this mismatchClue
                                game.DialogMessages.addWrongGuessMessage(teddy_under_cursor, mismatchClue); 
                            }

                            //quickly hide the wrong guess
                            teddy_under_cursor.IsHidden = true;
                        }
                    }

                    /////////////////
                    //button B - Give Up
                    else if (iss.wasB() == true)
                    {
                        //ask the user if that is what they want!
                        giveUpDialog = game.DialogMessages.addMessageAtStart("Do you want to give up?",
                            null, DialogType.YesNo, Sound.Chime);
                    }

                    /////////////////
                    //button X - hide/unhide the teddy under the cursor
                    else if (iss.wasX() == true)
                    {
                        SoundManager.playCue(Sound.HideShow);
                        teddy_under_cursor.IsHidden = !teddy_under_cursor.IsHidden;
                    }

                    /////////////////
                    //button Y - markerpalce
                    else if (iss.wasY() == true)
                    {
                        game.showMarketPlace();
                    }

                    
                    /////////////////
                    //directional pad - move cursor
                    else if (iss.wasUp(gameTime) == true)
                    {
                        // Each move stays within 0 to PUZZLE_SIZE - 1. A press at the edge does
                        // nothing and plays no sound.
                        if (cursorJ != 0)
                        {
                            SoundManager.playCue(Sound.CursorMove);
                            cursorJ--;
                        }
                    }

                    else if (iss.wasDown(gameTime) == true)
                    {
                        if (cursorJ != PUZZLE_SIZE - 1)
                        {
                            SoundManager.playCue(Sound.CursorMove);
                            cursorJ++;
                        }
                    }

                    else if (iss.wasLeft(gameTime) == true)
                    {
                        if (cursorI != 0)
                        {
                            SoundManager.playCue(Sound.CursorMove);
                            cursorI--;
                        }
                    }

                    else if (iss.wasRight(gameTime) == true)
                    {
                        if (cursorI != PUZZLE_SIZE - 1)
                        {
                            SoundManager.playCue(Sound.CursorMove);
                            cursorI++;
                        }
                    }
                }
            }

            /////////
            //fading all else away
            else if (playState == PlayState.FadingOthers)
            {
                // The alpha goes from 1 down to 0 by 1/80 each update, so the fade takes about 80
                // updates.
                fadeCurrentAlpha -= fadeDeltaAlpha;

                //once faded, transition to the centre
                if (fadeCurrentAlpha < 0)
                {
                    // Floating-point steps may not land exactly on 0, so the value is clamped.
                    // Without the clamp the == 0 test below might never match.
                    fadeCurrentAlpha = 0;
                }

                if (fadeCurrentAlpha == 0)
                {
                    playState = PlayState.GrowingToCentre;
                }
            }

            /////////
            //going to the middle
            else if (playState == PlayState.GrowingToCentre)
            {
                // All three values move by a fixed step for 40 updates. They are clamped at their
                // targets, so the exact equality test below is reached even with float rounding.
                growCurrentX += growDeltaX;
                growCurrentY += growDeltaY;
                growCurrentSize += growDeltaSize;

                // The direction of the step decides which side counts as overshoot. An axis with a
                // zero delta already equals its target.
                if ((growDeltaX > 0) && (growCurrentX > growDestX))
                {
                    growCurrentX = growDestX;
                }
                if ((growDeltaX < 0) && (growCurrentX < growDestX))
                {
                    growCurrentX = growDestX;
                }

                if ((growDeltaY > 0) && (growCurrentY > growDestY))
                {
                    growCurrentY = growDestY;
                }
                if ((growDeltaY < 0) && (growCurrentY < growDestY))
                {
                    growCurrentY = growDestY;
                }

                if ((growDeltaSize > 0) && (growCurrentSize > growDestSize))
                {
                    growCurrentSize = growDestSize;
                }
                if ((growDeltaSize < 0) && (growCurrentSize < growDestSize))
                {
                    growCurrentSize = growDestSize;
                }

                if ((growCurrentX == growDestX)
                    && (growCurrentY == growDestY)
                    && (growCurrentSize == growDestSize))
                {
                    // The answer teddy's expression is set once, on entering WhatNext, so it
                    // frowns after a give-up and smiles after a correct guess.
                    playState = PlayState.WhatNext;

                    if (gaveUp == true)
                    {
                        answerTeddy.Animation = TeddyAnimation.Frown;
                    }
                    else
                    {
                        answerTeddy.Animation = TeddyAnimation.Smile;
                    }
                }
            }

            //////////
            //What next
            else
            {
                // Only the answer teddy is animated, and only in WhatNext.
                answerTeddy.update(gameTime);

                if (unlockedItem != null)
                {
                    ui1X += uiDelta;
                    ui2Y += uiDelta;
                    ui3X -= uiDelta;
                    ui4Y -= uiDelta;

                    // When item 1 passes its far edge, all four items jump back to their starts,
                    // so the slide repeats for as long as the screen is shown. The four move
                    // together, so checking one is enough.
                    if (ui1X > getTeddyCentreXSize(3, 131) - 65 + 10)
                    {
                        initUnlockItemsXYs();
                    }
                }

                /////////////////
                //button A - Play Again
                if (iss.wasA() == true)
                {
                    SoundManager.playCue(Sound.Chime);
                    // Play Again keeps the same level. In a trial game this plays the same fixed
                    // puzzle again and shows the note.
                    initPlay(this.playLevel);
                }

                /////////////////
                //button B - Main Menu
                else if (iss.wasB() == true)
                {
                    game.moveToScreen("MainMenu");
                }

                /////////////////
                //button X - Your Teddy (aka the build screen)
                else if (iss.wasX() == true)
                {
                    // The Build screen is blocked in trial mode, so a trial player sees a message
                    // and stays on this screen.
                    if (Guide.IsTrialMode == true)
                    {
                        game.DialogMessages.addMessageAtStart(
                       "Not available in Trial Game!", "To Make Your Teddy "
                       + "Please Unlock the Full Game ",
                       DialogType.Continue, Sound.NotAllowed);
                    }
                    else
                    {
                        game.moveToScreen("Build");
                    }
                }

                /////////////////
                //button Y - marketplace
                else if (iss.wasY() == true)
                {
                    game.showMarketPlace();
                }
            }
        }



        //////////////////////////
        // Called every time the screen is drawn
        // spriteBatch - used to draw
        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, int offset)
        {
            //////// 
            //banner at the top (banner and time/score)
            game.drawBanner(gameTime, offset);
            game.drawPlayer(offset);


            //////////
            //playing and fading shows the teddies in the puzzle
            if ((playState == PlayState.Playing)
                || (playState == PlayState.FadingOthers))
            {
                drawTeddies(spriteBatch, offset);
            }

            //////////
            //all other states show a growing/fading/winning teddy
            else
            {
                // In GrowingToCentre and WhatNext only the answer teddy is drawn, at the moving
                // position and size. Offset is added only to X.
                answerTeddy.draw(spriteBatch, game.Font,
                    (int)growCurrentX + offset, (int)growCurrentY,
                    (int)growCurrentSize, true);
            }


            /////////
            //the user controls on the left
            //which are dependent on the play state
            //build the strings for each control
            String s1 = null;
            String s2 = null;
            String s3 = null;
            Teddy tuc = null;
            // The button labels are filled only while Playing or WhatNext. While fading or growing
            // all three stay null, so no button text is drawn.
            if (playState == PlayState.Playing)
            {
                s1 = "Guess This Teddy";

                // The X label follows the hidden state of the teddy under the cursor, so it reads
                // Unhide for a hidden teddy.
                tuc = getTeddyIJ(cursorI, cursorJ);
                if (tuc.IsHidden == true)
                    s2 = "Unhide This Teddy";
                else
                    s2 = "Hide This Teddy";

                s3 = "Give Up";
            }
            else if (playState == PlayState.WhatNext)
            {
                s1 = "Play Again";

                s2 = "Your Teddy";
                
                s3 = "Main Menu";
            }

            int drawX = game.DataColLeftX + offset;
            int drawY = game.SafeY + 140;

            //draw them
            if (s1 != null)
            {
                DrawHelper.drawButtonString(spriteBatch, game.Font, game.T2DButtonA,
                    s1, drawX, drawY, Color.White);
            }
            // The rows step down by 50 whether or not a label was drawn, so each button keeps its
            // row.
            drawY += 50;

            if (s2 != null)
            {
                DrawHelper.drawButtonString(spriteBatch, game.Font, game.T2DButtonX,
                    s2, drawX, drawY, Color.White);
            }
            drawY += 50;

            if (s3 != null)
            {
                DrawHelper.drawButtonString(spriteBatch, game.Font, game.T2DButtonB,
                    s3, drawX, drawY, Color.White);
            }

            /////////
            //draw the clues below the user contols
            int itemSize = 131;

            // Every level has clues 0 and 1. Level 2 puts a third clue beside them in one row.
            // Levels 3 and 4 use a 2 x 2 block of clues.
            drawY = game.SafeY + 280 + 14;
            Teddy.drawTeddyItem(spriteBatch, clues[0], drawX, drawY, itemSize); 
            Teddy.drawTeddyItem(spriteBatch, clues[1], drawX + itemSize + CELL_GAP, drawY, itemSize);

            if (playLevel == PlayLevel.Level2)
            {
                Teddy.drawTeddyItem(spriteBatch, clues[2], drawX + 2 * itemSize + 2 * CELL_GAP, drawY, itemSize);
            }
            else if ((playLevel == PlayLevel.Level3) || (playLevel == PlayLevel.Level4))
            {
                drawY += itemSize +  CELL_GAP;
                Teddy.drawTeddyItem(spriteBatch, clues[2], drawX, drawY, itemSize);
                Teddy.drawTeddyItem(spriteBatch, clues[3], drawX + itemSize + CELL_GAP, drawY, itemSize);
            }

            /////////
            //the unlocked item display in the four corners of the screen around
            //the winning teddy
            if ((playState == PlayState.WhatNext) && (unlockedItem != null))
            {
                drawUnlockedItem(gameTime, spriteBatch, (int)ui1X,
                   getTeddyCentreYSize(0, 131) - 65 - 10, offset);

                drawUnlockedItem(gameTime, spriteBatch, getTeddyCentreXSize(3, 131) - 65 + 10,
                    (int)ui2Y, offset);

                drawUnlockedItem(gameTime, spriteBatch, (int)ui3X,
                    getTeddyCentreYSize(3, 131) - 65 + 10, offset);

                drawUnlockedItem(gameTime, spriteBatch, getTeddyCentreXSize(0, 131) - 65 - 10,
                    (int)ui4Y, offset);
            }
        }



        //////////////////////////
        //draws the unlocked item, on in four quadrants. 
        private void drawUnlockedItem(GameTime gameTime, SpriteBatch spriteBatch, int x, int y, int offset)
        {
            Teddy.drawTeddyItem(spriteBatch, unlockedItem, x + offset, y, 131);

            //flash the words Unlocked
            if ((int)(gameTime.TotalGameTime.TotalMilliseconds / 600) % 3 != 0)
            {
                DrawHelper.drawBorderedStringCentreXY(spriteBatch, game.Font, "unlocked",
                    x + (131/2) + offset, y + (131 / 2), Color.Black, Color.Gold);
            }
        }



        //////////////////////////
        //Called by draw() above, this method draws the red/orange
        //grid with all the Teddys in it
        private void drawTeddies(SpriteBatch spriteBatch, int offset)
        {
            //this is not a rectangle as we need the index
            //so, do it 2 for loops
            for (int i = 0; i < PUZZLE_SIZE; i++)
            {
                // Only X gets the offset, so the screen slides sideways. drawY never uses it.
                int drawX = getTeddyCentreX(i) - TEDDY_BOX_SIZE / 2 + offset;

                for (int j = 0; j < PUZZLE_SIZE; j++)
                {
                    int drawY = getTeddyCentreY(j) - TEDDY_BOX_SIZE / 2;

                    //find this teddy by index in the array
                    Teddy teddy = getTeddyIJ(i, j);

                    //is the teddy under the cursor
                    bool isHighlight = ((i == cursorI) && (j == cursorJ));

                    //or is their eyrd teddy found
                    if (playState == PlayState.FadingOthers)
                    {
                        isHighlight = (teddy == answerTeddy);
                    }

                    //draw
                    //The following if statements control the state of play.
                    ///
                    //NOTE - a final alpha value of 1 does not shot the teddy
                    //as hidden (which it would be if you try to draw it in that
                    //state)
                    ///
                    //In the built version, hiding is no more than alpha's setless
                    //than 1. But is some version of this game it might be different
                    //so this game deliberately always shows a hidden teddy as
                    //partially transparent
                    float finalAlpha = 1;

                    if (playState == PlayState.Playing)
                    {
                        //in playing, hide the teddies that need hiding
                        if (teddy.IsHidden == true)
                        {
                            finalAlpha = HIDDEN_TEDDY_ALPHA;
                        }
                    }
                    else if (teddy != answerTeddy)
                    {
                        //now fading all but the answer
                        finalAlpha = fadeCurrentAlpha;

                        if (teddy.IsHidden == true)
                        {
                            //fade them to the hidden limit, not 0
                            if (finalAlpha > HIDDEN_TEDDY_ALPHA)
                            {
                                finalAlpha = HIDDEN_TEDDY_ALPHA;
                            }
                        }
                    }

                    //draw with all the right args
                    teddy.draw(spriteBatch, game.Font, drawX, drawY,
                        TEDDY_BOX_SIZE, isHighlight, finalAlpha);
                }
            }
        }



        //////////////////////////
        //called by the the FindTeddyGame when the user changes
        //or picks new levels
        public void initPlay(PlayLevel pl)
        {
            //set the play level, start with playing and reset stuff
            playLevel = pl;
            playState = PlayState.Playing;

            // Every new puzzle starts with the cursor on the top-left cell and with no wrong guess
            // or unlock.
            cursorI = 0;
            cursorJ = 0;

            madeWrongGuess = false;
            unlockedItem = null;


            //Decide the puzzle SIZE
            PUZZLE_SIZE = 2;
            // Level 1 is 2 x 2, Level 2 is 3 x 3, and Levels 3 and 4 are both 4 x 4. These sizes
            // must be set before setUpPuzzle(), which sizes the teddies array from PUZZLE_SIZE.
            if (pl == PlayLevel.Level2)
            {
                PUZZLE_SIZE = 3;
            }
            if ((pl == PlayLevel.Level3) || (pl == PlayLevel.Level4))
            {
                PUZZLE_SIZE = 4;
            }


            //calculate the cell sised
            CELL_SIZE = PLAY_AREA_SIZE / PUZZLE_SIZE;
            // The box is the play area less one gap more than the cells, split evenly. For 4 x 4:
            // (576 - 5 * 10) / 4 = 131. For 3 x 3: 536 / 3 = 178. For 2 x 2: 546 / 2 = 273. The
            // 131 and 273 used for the unlocked items and the grown teddy match the 4 x 4 and 2 x
            // 2 boxes.
            TEDDY_BOX_SIZE = ((PLAY_AREA_SIZE - ((PUZZLE_SIZE + 1) * CELL_GAP)) / PUZZLE_SIZE);

            //and do the puzzle stuff for the level
            setUpPuzzle();
        }



        //////////////////////////
        //Decides which puzzle to set up
        //does for non-random puzzles in the trial game
        //so that they always have the same puzzle
        //Otherwise it is random
        //This method only called by initPlay(PlayLevel pl) above
        private void setUpPuzzle()
        {
            // Trial mode always builds the same hand-made puzzle for each level. The note appears
            // from the second time a level is played. The flags are never reset on this screen, so
            // the note shows on every replay after the first.
            if (Guide.IsTrialMode == true)
            {
                //level 1, 2 by 2
                if (playLevel == PlayLevel.Level1)
                {
                    if (trialLevel1Done == true)
                    {
                        game.DialogMessages.addMessageAtStart(
                            "Note! Trial Game Always Plays the SAME Puzzle!",
                            "Please Unlock the Full Game for 1000s of Puzzles",
                            DialogType.Continue, Sound.NotAllowed);
                    }
                    setUpTrialLevel1();
                    trialLevel1Done = true;
                }

                //level 2, 3 by 3
                else if (playLevel == PlayLevel.Level2)
                {
                    if (trialLevel2Done == true)
                    {
                        game.DialogMessages.addMessageAtStart(
                            "Note! Trial Game Always Plays the SAME Puzzle!",
                            "Please Unlock the Full Game for 1000s of Puzzles",
                            DialogType.Continue, Sound.NotAllowed);
                    }
                    setUpTrialLevel2();
                    trialLevel2Done = true;
                }

                //level3, 4 by 4
                else if (playLevel == PlayLevel.Level3)
                {
                    if (trialLevel3Done == true)
                    {
                        game.DialogMessages.addMessageAtStart(
                            "Note! Trial Game Always Plays the SAME Puzzle!",
                            "Please Unlock the Full Game for 1000s of Puzzles",
                            DialogType.Continue, Sound.NotAllowed);
                    }
                    setUpTrialLevel3();
                    trialLevel3Done = true;
                }

                //level4, 4 by 4
                else
                {
                    if (trialLevel4Done == true)
                    {
                        game.DialogMessages.addMessageAtStart(
                            "Note! Trial Game Always Plays the SAME Puzzle!",
                            "Please Unlock the Full Game for 1000s of Puzzles",
                            DialogType.Continue, Sound.NotAllowed);
                    }
                    setUpTrialLevel4();
                    trialLevel4Done = true;
                }
            }

            //Full game version
            else
            {
                //random
                setUpRandom();
            }
        }




        //////////////////////////
        // 2 by 2 and 2 clues
        private void setUpTrialLevel1()
        {
            /////////
            //pick the answer and clues
            //a fixed order of the attrs
            TeddyAttribute[] attrs = new TeddyAttribute[Teddy.NUM_ATTRS];
            attrs[0] = TeddyAttribute.Hat;
            attrs[1] = TeddyAttribute.Paw;
            attrs[2] = TeddyAttribute.Colour;
            attrs[3] = TeddyAttribute.EyeCover;
            attrs[4] = TeddyAttribute.Wearing;

            //a fixed set of attrib values
            int[] values = new int[Teddy.NUM_ATTRS];
            values[0] = 3; //Purple Hat
            values[1] = 2; //two arms
            values[2] = Teddy.NOT_USED;
            values[3] = Teddy.NOT_USED;
            values[4] = Teddy.NOT_USED;

            //the clues are based on these attrs and values
            //they do not include attrib Colour (and it's value)
            clues = new TeddyItem[4];
            clues[0] = new TeddyItem(attrs[0], values[0]);
            clues[1] = new TeddyItem(attrs[1], values[1]);
            clues[2] = null; //not used
            clues[3] = null; //not used


            /////////
            //set up the grid in puzzle order
            //Following is order number 1 to 4
            //1   //2
            //3   //4
            teddies = new Teddy[PUZZLE_SIZE * PUZZLE_SIZE];
            // MyNumber is 1-based and follows the array order, which is also the grid order read
            // row by row.
            for (int ti = 0; ti < teddies.Length; ti++)
            {
                teddies[ti] = new Teddy();
                teddies[ti].MyNumber = ti + 1; // easy to identify
            }


            /////////
            //The teddies
            answerTeddy = teddies[1];
            teddies[1].setAttribute(attrs[0], values[0]);
            teddies[1].setAttribute(attrs[1], values[1]);
            teddies[1].setAttribute(attrs[2], 0); //Green
            teddies[1].setAttribute(attrs[3], 1); //Single Patch
            teddies[1].setAttribute(attrs[4], 4); //Tutu

            teddies[0].setAttribute(attrs[0], 2); //Car Hat
            teddies[0].setAttribute(attrs[1], values[1]);
            teddies[0].setAttribute(attrs[2], 1); //Brown
            teddies[0].setAttribute(attrs[3], 2); //Double Patch
            teddies[0].setAttribute(attrs[4], 0); //Jumper

            teddies[2].setAttribute(attrs[0], values[0]);
            teddies[2].setAttribute(attrs[1], 3); //four arms
            teddies[2].setAttribute(attrs[2], 2); //Blue
            teddies[2].setAttribute(attrs[3], 3);  //Glasses
            teddies[2].setAttribute(attrs[4], 1); //Trousers

            teddies[3].setAttribute(attrs[0], 4); //Bow Hat
            teddies[3].setAttribute(attrs[1], 4); //five Arms
            teddies[3].setAttribute(attrs[2], 3); //White
            teddies[3].setAttribute(attrs[3], 4); //Star Patch
            teddies[3].setAttribute(attrs[4], 2); //Pyjamas
        }



        //////////////////////////
        //3 X 3 grid, and 3 clues
        private void setUpTrialLevel2()
        {
            /////////
            //pick the answer and clues
            //a fixed order of the attrs
            TeddyAttribute[] attrs = new TeddyAttribute[Teddy.NUM_ATTRS];
            attrs[0] = TeddyAttribute.EyeCover;
            attrs[1] = TeddyAttribute.Wearing;
            attrs[2] = TeddyAttribute.Hat;
            attrs[3] = TeddyAttribute.Colour;
            attrs[4] = TeddyAttribute.Paw;

            //a fixed set of attrib values
            int[] values = new int[Teddy.NUM_ATTRS];
            values[0] = 0; //no patch
            values[1] = 0; //jumper
            values[2] = 0; // no hat
            values[3] = Teddy.NOT_USED;
            values[4] = Teddy.NOT_USED;

            //the clues are based on these attrs and values
            //they do not include attrib Colour (and it's value)
            clues = new TeddyItem[4];
            clues[0] = new TeddyItem(attrs[0], values[0]);
            clues[1] = new TeddyItem(attrs[1], values[1]);
            clues[2] = new TeddyItem(attrs[2], values[2]);
            clues[3] = null; //not used
            

            /////////
            //set up the grid in puzzle order
            //Following is order number 1 to 9
            //1  2  3
            //4  5  6
            //7  8  9
            teddies = new Teddy[PUZZLE_SIZE * PUZZLE_SIZE];
            for (int ti = 0; ti < teddies.Length; ti++)
            {
                teddies[ti] = new Teddy();
                teddies[ti].MyNumber = ti + 1; // easy to identify
            }


            /////////
            //The teddies
            answerTeddy = teddies[7];
            teddies[7].setAttribute(attrs[0], values[0]);
            teddies[7].setAttribute(attrs[1], values[1]);
            teddies[7].setAttribute(attrs[2], values[2]);
            teddies[7].setAttribute(attrs[3], 1); //Brown
            teddies[7].setAttribute(attrs[4], 4); //Six arns

            teddies[0].setAttribute(attrs[0], 1); //Single Patch
            teddies[0].setAttribute(attrs[1], values[1]);
            teddies[0].setAttribute(attrs[2], 1); //Car
            teddies[0].setAttribute(attrs[3], 0); //Green
            teddies[0].setAttribute(attrs[4], 0); //Two arms

            teddies[1].setAttribute(attrs[0], values[0]);
            teddies[1].setAttribute(attrs[1], values[1]);
            teddies[1].setAttribute(attrs[2], 2); //Bow
            teddies[1].setAttribute(attrs[3], 2); //Blue
            teddies[1].setAttribute(attrs[4], 0); //Two arms

            teddies[2].setAttribute(attrs[0], values[0]);
            teddies[2].setAttribute(attrs[1], values[1]);
            teddies[2].setAttribute(attrs[2], Teddy.NOT_USED);
            teddies[2].setAttribute(attrs[3], 1); //Brown
            teddies[2].setAttribute(attrs[4], 1); //Three arms

            teddies[3].setAttribute(attrs[0], 2); //Double Patch
            teddies[3].setAttribute(attrs[1], values[1]);
            teddies[3].setAttribute(attrs[2], values[2]);
            teddies[3].setAttribute(attrs[3], 2); //Blue
            teddies[3].setAttribute(attrs[4], Teddy.NOT_USED); //All

            teddies[4].setAttribute(attrs[0], values[0]);
            teddies[4].setAttribute(attrs[1], 1); //Trousers
            teddies[4].setAttribute(attrs[2], 3);  //Pirate
            teddies[4].setAttribute(attrs[3], 4); //White
            teddies[4].setAttribute(attrs[4], 2); //Four arms

            teddies[5].setAttribute(attrs[0], Teddy.NOT_USED); //All
            teddies[5].setAttribute(attrs[1], values[1]);
            teddies[5].setAttribute(attrs[2], values[2]);
            teddies[5].setAttribute(attrs[3], 3); //Red
            teddies[5].setAttribute(attrs[4], 2); //Four arms

            teddies[6].setAttribute(attrs[0], values[0]);
            teddies[6].setAttribute(attrs[1], 2); //Pyjamas
            teddies[6].setAttribute(attrs[2], values[2]);
            teddies[6].setAttribute(attrs[3], 4); //White
            teddies[6].setAttribute(attrs[4], 3); //Five Arms

            teddies[8].setAttribute(attrs[0], values[0]);
            teddies[8].setAttribute(attrs[1], 3); //Bikini
            teddies[8].setAttribute(attrs[2], values[2]);
            teddies[8].setAttribute(attrs[3], 2); //Blue
            teddies[8].setAttribute(attrs[4], 4); //Six arns
        }

        
        
        //////////////////////////
        //4 X 4 grid and 4 clues
        private void setUpTrialLevel3()
        {
            /////////
            //pick the answer and clues
            //a fixed order of the attrs
            TeddyAttribute[] attrs = new TeddyAttribute[Teddy.NUM_ATTRS];
            attrs[0] = TeddyAttribute.EyeCover;
            attrs[1] = TeddyAttribute.Wearing;
            attrs[2] = TeddyAttribute.Hat;
            attrs[3] = TeddyAttribute.Paw;
            attrs[4] = TeddyAttribute.Colour;

            //a fixed set of attrib values
            int[] values = new int[Teddy.NUM_ATTRS];
            values[0] = 1; //single patch
            values[1] = 1; //trousers
            values[2] = 1; // car hat
            values[3] = 1; // three paws
            values[4] = Teddy.NOT_USED;

            //the clues are based on these attrs and values
            //they do not include attrib Colour (and it's value)
            clues = new TeddyItem[4];
            clues[0] = new TeddyItem(attrs[0], values[0]);
            clues[1] = new TeddyItem(attrs[1], values[1]);
            clues[2] = new TeddyItem(attrs[2], values[2]);
            clues[3] = new TeddyItem(attrs[3], values[3]);
            

            /////////
            //set up the grid in puzzle order
            //Following is order number 1 to 16
            //1  2  3  4
            //5  6  7  8
            //9  10 11 12
            //13 14 15 16
            teddies = new Teddy[PUZZLE_SIZE * PUZZLE_SIZE];
            for (int ti = 0; ti < teddies.Length; ti++)
            {
                teddies[ti] = new Teddy();
                teddies[ti].MyNumber = ti + 1; // easy to identify
            }


            /////////
            //The teddies
            answerTeddy = teddies[7];
            teddies[7].setAttribute(attrs[0], values[0]);
            teddies[7].setAttribute(attrs[1], values[1]);
            teddies[7].setAttribute(attrs[2], values[2]);
            teddies[7].setAttribute(attrs[3], values[3]);
            teddies[7].setAttribute(attrs[4], 4); //blue

            teddies[0].setAttribute(attrs[0], 0); //No Patche
            teddies[0].setAttribute(attrs[1], values[1]);
            teddies[0].setAttribute(attrs[2], values[2]);
            teddies[0].setAttribute(attrs[3], 0); //Two Paws
            teddies[0].setAttribute(attrs[4], 0); //Green

            teddies[1].setAttribute(attrs[0], values[0]);
            teddies[1].setAttribute(attrs[1], 2); //Pyjamas
            teddies[1].setAttribute(attrs[2], values[2]);
            teddies[1].setAttribute(attrs[3], 3);  //Five paws
            teddies[1].setAttribute(attrs[4], 4); //Blue

            teddies[2].setAttribute(attrs[0], 0); //No Patch
            teddies[2].setAttribute(attrs[1], values[1]);
            teddies[2].setAttribute(attrs[2], Teddy.NOT_USED);
            teddies[2].setAttribute(attrs[3], values[3]);
            teddies[2].setAttribute(attrs[4], 0); //Green

            teddies[3].setAttribute(attrs[0], values[0]);
            teddies[3].setAttribute(attrs[1], values[1]);
            teddies[3].setAttribute(attrs[2], 0); //No hat
            teddies[3].setAttribute(attrs[3], 3); //Five paws
            teddies[3].setAttribute(attrs[4], 2); //Brown

            teddies[4].setAttribute(attrs[0], 2); //Double Patch
            teddies[4].setAttribute(attrs[1], 2); //Pyjamas
            teddies[4].setAttribute(attrs[2], values[2]);
            teddies[4].setAttribute(attrs[3], values[3]);
            teddies[4].setAttribute(attrs[4], 2); //Brown

            teddies[5].setAttribute(attrs[0], values[0]);
            teddies[5].setAttribute(attrs[1], values[1]);
            teddies[5].setAttribute(attrs[2], 0); //No Hat
            teddies[5].setAttribute(attrs[3], Teddy.NOT_USED);  //All values
            teddies[5].setAttribute(attrs[4], 4); //Blue

            teddies[6].setAttribute(attrs[0], 0); //No Patch
            teddies[6].setAttribute(attrs[1], 4); //Bikini
            teddies[6].setAttribute(attrs[2], values[2]);
            teddies[6].setAttribute(attrs[3], values[3]);
            teddies[6].setAttribute(attrs[4], 4); //Blue

            teddies[8].setAttribute(attrs[0], 0); //No Patch
            teddies[8].setAttribute(attrs[1], values[1]);
            teddies[8].setAttribute(attrs[2], values[2]);
            teddies[8].setAttribute(attrs[3], 3); //Five paws
            teddies[8].setAttribute(attrs[4], 4); //Blue

            teddies[9].setAttribute(attrs[0], values[0]);
            teddies[9].setAttribute(attrs[1], 0); //Jumper
            teddies[9].setAttribute(attrs[2], 2); //Hard Hat
            teddies[9].setAttribute(attrs[3], 4); //Six paws
            teddies[9].setAttribute(attrs[4], 3); //Red

            teddies[10].setAttribute(attrs[0], Teddy.NOT_USED); //All Values
            teddies[10].setAttribute(attrs[1], values[1]);
            teddies[10].setAttribute(attrs[2], 2); // Hard Hat
            teddies[10].setAttribute(attrs[3], values[3]);
            teddies[10].setAttribute(attrs[4], 2); //Brown

            teddies[11].setAttribute(attrs[0], values[0]);
            teddies[11].setAttribute(attrs[1], 0); //Jumper
            teddies[11].setAttribute(attrs[2], values[2]);
            teddies[11].setAttribute(attrs[3], 3); //Five
            teddies[11].setAttribute(attrs[4], 4); //Blue

            teddies[12].setAttribute(attrs[0], 0); //No Patch
            teddies[12].setAttribute(attrs[1], values[1]);
            teddies[12].setAttribute(attrs[2], 0); //No Hat
            teddies[12].setAttribute(attrs[3], 0); //Two paws
            teddies[12].setAttribute(attrs[4], 0); //Green

            teddies[13].setAttribute(attrs[0], 4); //Star Patch
            teddies[13].setAttribute(attrs[1], 4); //Bikini
            teddies[13].setAttribute(attrs[2], values[2]);
            teddies[13].setAttribute(attrs[3], 4); //Six paws
            teddies[13].setAttribute(attrs[4], 4); //Blue

            teddies[14].setAttribute(attrs[0], values[0]);
            teddies[14].setAttribute(attrs[1], 3); //Eye patch
            teddies[14].setAttribute(attrs[2], 3); //Pirate Hat
            teddies[14].setAttribute(attrs[3], values[3]);
            teddies[14].setAttribute(attrs[4], 3); //Red

            teddies[15].setAttribute(attrs[0], values[0]);
            teddies[15].setAttribute(attrs[1], 2); //Pyjamas
            teddies[15].setAttribute(attrs[2], 3); //Pirate Hat
            teddies[15].setAttribute(attrs[3], values[3]);
            teddies[15].setAttribute(attrs[4], 4); //Blue
        }


        //////////////////////////
        // 4 X 4 and 4 Clues
        private void setUpTrialLevel4()
        {
             /////////
            //pick the answer and clues
            //a fixed order of the attrs
            TeddyAttribute[] attrs = new TeddyAttribute[Teddy.NUM_ATTRS];
            attrs[0] = TeddyAttribute.Wearing;
            attrs[1] = TeddyAttribute.Paw;
            attrs[2] = TeddyAttribute.EyeCover;
            attrs[3] = TeddyAttribute.Hat;
            attrs[4] = TeddyAttribute.Colour;

            //a fixed set of attrib values
            int[] values = new int[Teddy.NUM_ATTRS];
            values[0] = 2; //pyjamas (think blue bottoms)
            values[1] = 2; //two paws
            values[2] = 2; //double patch
            values[3] = 2; // flat hat
            values[4] = Teddy.NOT_USED;

            //the clues are based on these attrs and values
            //they do not include attrib Colour (and it's value)
            clues = new TeddyItem[4];
            clues[0] = new TeddyItem(attrs[0], values[0]);
            clues[1] = new TeddyItem(attrs[1], values[1]);
            clues[2] = new TeddyItem(attrs[2], values[2]);
            clues[3] = new TeddyItem(attrs[3], values[3]);
            

            /////////
            //set up the grid in puzzle order
            //Following is order number 1 to 16
            //1  2  3  4
            //5  6  7  8
            //9  10 11 12
            //13 14 15 16
            teddies = new Teddy[PUZZLE_SIZE * PUZZLE_SIZE];
            for (int ti = 0; ti < teddies.Length; ti++)
            {
                teddies[ti] = new Teddy();
                teddies[ti].MyNumber = ti + 1; // easy to identify
            }


            /////////
            //The teddies
            answerTeddy = teddies[8];
            teddies[8].setAttribute(attrs[0], values[0]);
            teddies[8].setAttribute(attrs[1], values[1]);
            teddies[8].setAttribute(attrs[2], values[2]);
            teddies[8].setAttribute(attrs[3], values[3]);
            teddies[8].setAttribute(attrs[4], 2); //brown

            teddies[0].setAttribute(attrs[0], 0); //jumper
            teddies[0].setAttribute(attrs[1], values[1]);
            teddies[0].setAttribute(attrs[2], 0); //single patch
            teddies[0].setAttribute(attrs[3], values[3]);
            teddies[0].setAttribute(attrs[4], 0); //green

            teddies[1].setAttribute(attrs[0], values[0]);
            teddies[1].setAttribute(attrs[1], 3); //one Paw
            teddies[1].setAttribute(attrs[2], values[2]);
            teddies[1].setAttribute(attrs[3], values[3]);
            teddies[1].setAttribute(attrs[4], 4); //blue

            teddies[2].setAttribute(attrs[0], 0); //jumper
            teddies[2].setAttribute(attrs[1], values[1]);
            teddies[2].setAttribute(attrs[2], values[2]);
            teddies[2].setAttribute(attrs[3], values[3]);
            teddies[2].setAttribute(attrs[4], 0); //green

            teddies[3].setAttribute(attrs[0], 0); //jumper
            teddies[3].setAttribute(attrs[1], values[1]);
            teddies[3].setAttribute(attrs[2], values[2]);
            teddies[3].setAttribute(attrs[3], Teddy.NOT_USED);  //All values
            teddies[3].setAttribute(attrs[4], 1); //orange

            teddies[4].setAttribute(attrs[0], values[0]);
            teddies[4].setAttribute(attrs[1], values[1]);
            teddies[4].setAttribute(attrs[2], values[2]);
            teddies[4].setAttribute(attrs[3], 3); //flower crown
            teddies[4].setAttribute(attrs[4], 4); //blue

            teddies[5].setAttribute(attrs[0], values[0]);
            teddies[5].setAttribute(attrs[1], values[1]);
            teddies[5].setAttribute(attrs[2], values[2]);
            teddies[5].setAttribute(attrs[3], 1); //car hat
            teddies[5].setAttribute(attrs[4], 2); //brown

            teddies[6].setAttribute(attrs[0], values[0]);
            teddies[6].setAttribute(attrs[1], 1); //three paw
            teddies[6].setAttribute(attrs[2], values[2]);
            teddies[6].setAttribute(attrs[3], values[3]);
            teddies[6].setAttribute(attrs[4], 3); //Red

            teddies[7].setAttribute(attrs[0], 0); //jumper
            teddies[7].setAttribute(attrs[1], 1); //3 paw
            teddies[7].setAttribute(attrs[2], values[2]);
            teddies[7].setAttribute(attrs[3], values[3]);
            teddies[7].setAttribute(attrs[4], 2); //brown

            teddies[9].setAttribute(attrs[0], values[0]);
            teddies[9].setAttribute(attrs[1], values[1]);
            teddies[9].setAttribute(attrs[2], Teddy.NOT_USED); //all eyes
            teddies[9].setAttribute(attrs[3], 1); //car hat
            teddies[9].setAttribute(attrs[4], 1); //Yellow

            teddies[10].setAttribute(attrs[0], values[0]);
            teddies[10].setAttribute(attrs[1], values[1]);
            teddies[10].setAttribute(attrs[2], 3); //Star Patch
            teddies[10].setAttribute(attrs[3], values[3]);
            teddies[10].setAttribute(attrs[4], 4); //Blue

            teddies[11].setAttribute(attrs[0], values[0]);
            teddies[11].setAttribute(attrs[1], values[1]);
            teddies[11].setAttribute(attrs[2], 4); //Six patch 
            teddies[11].setAttribute(attrs[3], values[3]);
            teddies[11].setAttribute(attrs[4], 3); //Red

            teddies[12].setAttribute(attrs[0], values[0]);
            teddies[12].setAttribute(attrs[1], 0); //jumper
            teddies[12].setAttribute(attrs[2], values[2]);
            teddies[12].setAttribute(attrs[3], 0); //no hat
            teddies[12].setAttribute(attrs[4], 0); //green

            teddies[13].setAttribute(attrs[0], values[0]);
            teddies[13].setAttribute(attrs[1], values[1]);
            teddies[13].setAttribute(attrs[2], 4); //Six patch
            teddies[13].setAttribute(attrs[3], values[3]);
            teddies[13].setAttribute(attrs[4], 1); //Yellow

            teddies[14].setAttribute(attrs[0], values[0]);
            teddies[14].setAttribute(attrs[1], values[1]);
            teddies[14].setAttribute(attrs[2], values[2]);
            teddies[14].setAttribute(attrs[3], 0); //no hat
            teddies[14].setAttribute(attrs[4], 3); //Red

            teddies[15].setAttribute(attrs[0], 4); //Bikini
            teddies[15].setAttribute(attrs[1], values[1]);
            teddies[15].setAttribute(attrs[2], values[2]);
            teddies[15].setAttribute(attrs[3], values[3]);
            teddies[15].setAttribute(attrs[4], 2); //Brown
        }




        //////////////////////////
        //random, needs 2 for level 1, 3 for level 2, and 4 for level 3
        private void setUpRandom()
        {
            /////////
            //pick the answer and clues
            //a random shuffle of the attrs
            TeddyAttribute[] attrs = new TeddyAttribute[Teddy.NUM_ATTRS];
            // useThis marks which attributes are still free. A random start that is already taken
            // steps forward, wrapping past 4 to 0, to the next free one. This gives each of the 5
            // attributes exactly once in attrs.
            int[] useThis = { 0, 1, 2, 3, 4 };
            
            int i, r;
            for (i = 0; i < attrs.Length; i++)
            {
                r = random.Next(0, 5);
                while (useThis[r] == -1)
                {
                    r++;

                    if (r > 4)
                    {
                        r = 0;
                    }
                }

                attrs[i] = (TeddyAttribute)useThis[r];
                useThis[r] = -1; //used already, flag as used
            }

            //a random set of attrib values between 0 and 4 inclusive
            int[] values = new int[Teddy.NUM_ATTRS];
            // Only clues 0 and 1 are set here. Clue slots 2 and 3 get values further down for the
            // larger grids, and slot 4 stays NOT_USED.
            values[0] = random.Next(0, 5);
            values[1] = random.Next(0, 5);
            values[2] = Teddy.NOT_USED;
            values[3] = Teddy.NOT_USED;
            values[4] = Teddy.NOT_USED;

            //the clues are based on these random attrs and values
            clues = new TeddyItem[4];
            clues[0] = new TeddyItem(attrs[0], values[0]);
            clues[1] = new TeddyItem(attrs[1], values[1]);
            clues[2] = null; //not used
            clues[3] = null; //not used


            /////////
            //set up the grid in puzzle order
            //Level 1, 4 teddies order number 1 to 4
            //1   //2
            //3   //4

            //Level 2, 9 teddies order number 1 to 9
            //1   //2   //3
            //4   //5   //6
            //7   //8   //9

            //Level 3, 16 teddies order number 1 to 16
            //1   //2   //3   //4  
            //5   //6   //7   //8
            //9   //10  //11  //12
            //13  //14  //15  //16
            teddies = new Teddy[PUZZLE_SIZE * PUZZLE_SIZE];
            for (i = 0; i < teddies.Length; i++)
            {
                teddies[i] = new Teddy();
            }


            /////////
            //set the attributes
            answerTeddy = teddies[0]; //always the answer

            /////
            //Level 1
            if (PUZZLE_SIZE == 2)
            {
                // In 2 x 2, the answer has both clue values, two teddies have one each, and one
                // has neither.
                setTeddyAttributes(teddies[0], attrs, values, true, true, false, false, false);
                setTeddyAttributes(teddies[1], attrs, values, true, false, false, false, false);
                setTeddyAttributes(teddies[2], attrs, values, false, true, false, false, false);
                setTeddyAttributes(teddies[3], attrs, values, false, false, false, false, false);
            }

            /////
            //Level 2
            else if (PUZZLE_SIZE == 3)
            {
                //in level 2 add one more clue
                values[2] = random.Next(0, 5);
                clues[2] = new TeddyItem(attrs[2], values[2]);

                setTeddyAttributes(teddies[0], attrs, values, true, true, true, false, false);

                // The decoys come in pairs that share two of the three clue values, plus two that
                // share only one. The answer is the only teddy with all three.
                setTeddyAttributes(teddies[1], attrs, values, true, true, false, false, false);
                setTeddyAttributes(teddies[2], attrs, values, true, true, false, false, false);

                setTeddyAttributes(teddies[3], attrs, values, true, false, true, false, false);
                setTeddyAttributes(teddies[4], attrs, values, true, false, true, false, false);

                setTeddyAttributes(teddies[5], attrs, values, false, true, true, false, false);
                setTeddyAttributes(teddies[6], attrs, values, false, true, true, false, false);
                setTeddyAttributes(teddies[7], attrs, values, true, false, false, false, false);
                setTeddyAttributes(teddies[8], attrs, values, false, true, false, false, false);
            }

            /////
            //Level 3
            else if (PUZZLE_SIZE == 4)
            {
                //in level 3 add two more clues
                values[2] = random.Next(0, 5);
                values[3] = random.Next(0, 5);
                clues[2] = new TeddyItem(attrs[2], values[2]);
                clues[3] = new TeddyItem(attrs[3], values[3]);


                if (playLevel == PlayLevel.Level3)
                {
                    // Level 3 uses every pair of the four clues twice, plus three teddies with a
                    // single clue. No decoy has more than two clue values.
                    setTeddyAttributes(teddies[0], attrs, values, true, true, true, true, false);

                    setTeddyAttributes(teddies[1], attrs, values, true, true, false, false, false);
                    setTeddyAttributes(teddies[2], attrs, values, true, true, false, false, false);

                    setTeddyAttributes(teddies[3], attrs, values, true, false, true, false, false);
                    setTeddyAttributes(teddies[4], attrs, values, true, false, true, false, false);

                    setTeddyAttributes(teddies[5], attrs, values, true, false, false, true, false);
                    setTeddyAttributes(teddies[6], attrs, values, true, false, false, true, false);

                    setTeddyAttributes(teddies[7], attrs, values, false, true, true, false, false);
                    setTeddyAttributes(teddies[8], attrs, values, false, true, true, false, false);

                    setTeddyAttributes(teddies[9], attrs, values, false, true, false, true, false);
                    setTeddyAttributes(teddies[10], attrs, values, false, true, false, true, false);

                    setTeddyAttributes(teddies[11], attrs, values, false, false, true, true, false);
                    setTeddyAttributes(teddies[12], attrs, values, false, false, true, true, false);

                    setTeddyAttributes(teddies[13], attrs, values, true, false, false, false, false);
                    setTeddyAttributes(teddies[14], attrs, values, false, true, false, false, false);
                    setTeddyAttributes(teddies[15], attrs, values, false, false, true, false, false);
                }
                else
                {
                    // Level 4 is harder. Most decoys share three of the four clue values, so the
                    // last clue checked usually decides.
                    setTeddyAttributes(teddies[0], attrs, values, true, true, true, true, false);

                    setTeddyAttributes(teddies[1], attrs, values, true, true, true, false, false);
                    setTeddyAttributes(teddies[2], attrs, values, true, true, true, false, false);

                    setTeddyAttributes(teddies[3], attrs, values, true, true, false, true, false);
                    setTeddyAttributes(teddies[4], attrs, values, true, true, false, true, false);

                    setTeddyAttributes(teddies[5], attrs, values, true, false, true, true, false);
                    setTeddyAttributes(teddies[6], attrs, values, true, false, true, true, false);

                    setTeddyAttributes(teddies[7], attrs, values, false, true, true, true, false);
                    setTeddyAttributes(teddies[8], attrs, values, false, true, true, true, false);

                    setTeddyAttributes(teddies[9], attrs, values, true, true, false, false, false);
                    setTeddyAttributes(teddies[10], attrs, values, true, false, true, false, false);
                    setTeddyAttributes(teddies[11], attrs, values, true, true, false, true, false);
                    setTeddyAttributes(teddies[12], attrs, values, false, true, true, false, false);
                    setTeddyAttributes(teddies[13], attrs, values, false, true, false, true, false);
                    setTeddyAttributes(teddies[14], attrs, values, false, false, true, true, false);
                    setTeddyAttributes(teddies[15], attrs, values, true, true, true, false, false);
                }
            }


            //make one of each in an array that can be modded
            Teddy[] all = new Teddy[PUZZLE_SIZE * PUZZLE_SIZE];
            // all is a copy of the references, so each teddy can be taken from it once.
            for (i = 0; i < teddies.Length; i++)
            {
                all[i] = teddies[i];
            }


            /////////
            //pick a random teddy from all to put in the puzzle order
            //and flag all teddy as used
            for (i = 0; i < teddies.Length; i++)
            {
                // The same linear probing as the attribute shuffle. Taken slots are nulled, so
                // each teddy ends up placed once, and MyNumber is renumbered to its new grid
                // position.
                int r1 = random.Next(0, teddies.Length);
                while (all[r1] == null)
                {
                    r1++;
                    if (r1 > all.Length - 1)
                    {
                        r1 = 0;
                    }
                }

                teddies[i] = all[r1];
                teddies[i].MyNumber = i + 1;
                all[r1] = null;
            }
        }



        //////////////////////////
        //Returns the centreX and centreY of the i,j
        //Uses the TEDDY_BOX_SIZE in its maths, by default
        private int getTeddyCentreX(int i)
        {
            return getTeddyCentreXSize(i, TEDDY_BOX_SIZE);
        }

        private int getTeddyCentreXSize(int i, int size) //used in the unlockItem drawing
        {
            // Cells start one gap in from SafeX. Example with size 131: column 1's centre is SafeX
            // + (10 + 131) * 2 - 65 = SafeX + 217.
            return game.SafeX + ((CELL_GAP + size) * (i + 1)) - (size / 2);
        }

        private int getTeddyCentreY(int j)
        {
            return getTeddyCentreYSize(j, TEDDY_BOX_SIZE);
        }

        private int getTeddyCentreYSize(int j, int size) //used in the unlockItem drawing
        {
            return game.SafeY + ((CELL_GAP + size) * (j + 1)) - (size / 2);
        }



        //////////////////////////
        //see caller
        private void setTeddyAttributes(Teddy teddy, TeddyAttribute[] attrs, int[] values,
            bool useValue0, bool useValue1, bool useValue2, bool useValue3, bool useValue4)
        {
            // All five attributes are always given. A false flag means a random value that differs
            // from the clue value for that attribute.
            setTeddyAttribute(teddy, attrs[0], values[0], useValue0);
            setTeddyAttribute(teddy, attrs[1], values[1], useValue1);
            setTeddyAttribute(teddy, attrs[2], values[2], useValue2);
            setTeddyAttribute(teddy, attrs[3], values[3], useValue3);
            setTeddyAttribute(teddy, attrs[4], values[4], useValue4);
        }



        //////////////////////////
        //see caller
        private void setTeddyAttribute(Teddy teddy,
            TeddyAttribute attr, int value, bool useValue)
        {
            //if the teddy must have the given attr and value, then
            //set it and exit
            if (useValue == true)
            {
                teddy.setAttribute(attr, value);
            }

            //otherwise we can pick any one that we like, as long as
            //the choice works
            else
            {
                bool found = false;
                int rand = -1;

                while (found == false)
                {
                    // rand is drawn from 0 to 5. The value 5 means the attribute is left as the
                    // Teddy has it, with no setAttribute call.
                    rand = random.Next(0, 6);
                    found = true;

                    //Not allowed to be "All Eyes" as this will naturally
                    //cause a guess at the Single Patch
                    if ((attr == TeddyAttribute.EyeCover) && (rand == 5))
                    {
                        found = false;
                    }
                    //Also not allowed to end with the clue's value (5 keeps
                    //this teddy's existing value) as it would then match the clue
                    else if ((rand == value) || ((rand == 5) && (teddy.getAttribute(attr) == value)))
                    {
                        found = false;
                    }
                }

                if (rand != 5)
                {
                    teddy.setAttribute(attr, rand);
                }
            }
        }




        //////////////////////////
        //returns with Teddy with the given index
        private Teddy getTeddyIJ(int i, int j)
        {
            // The array is row-major: j is the row and i the column. Example: i=1, j=2 in a 3 x 3
            // grid is index 7.
            return teddies[(j * (PUZZLE_SIZE)) + i];
        }



        //////////////////////////
        //stop the user from doing anything, and shink and scale
        //the correct answer Teddy to the centre of the screen
        private void fadeOthers(bool userGaveUp)
        {
            // This switches to FadingOthers, so the grid input in update() stops at once. gaveUp
            // decides the frown or smile later.
            playState = PlayState.FadingOthers;
            gaveUp = userGaveUp;

            //set up the teddy fading
            for (int i = 0; i < PUZZLE_SIZE; i++)
            {
                for (int j = 0; j < PUZZLE_SIZE; j++)
                {
                    Teddy teddy = getTeddyIJ(i, j);
                    // Only the answer teddy's cell sets up the values. It starts from its own
                    // top-left corner and box size.
                    if (teddy == answerTeddy)
                    {
                        //make this teddy move
                        growCurrentX = getTeddyCentreX(i) - (TEDDY_BOX_SIZE / 2);
                        growCurrentY = getTeddyCentreY(j) - (TEDDY_BOX_SIZE / 2);
                        growCurrentSize = TEDDY_BOX_SIZE;

                        // The target is the top-left of a 131 cell at grid position (1,1), grown
                        // to 273. That is the 2 x 2 box size, so the grown teddy covers about the
                        // middle of the play area.
                        growDestX = getTeddyCentreXSize(1, 131) - 65;
                        growDestY = getTeddyCentreYSize(1, 131) - 65;
                        growDestSize = 273;

                        // The move is split over 40 updates. It starts only after the 80-update
                        // fade, because update() handles one state at a time.
                        float fadeLoopsGoingToWhatNext = 40;
                        growDeltaX = (growDestX - growCurrentX) / fadeLoopsGoingToWhatNext;
                        growDeltaY = (growDestY - growCurrentY) / fadeLoopsGoingToWhatNext;
                        growDeltaSize = (growDestSize - growCurrentSize) / fadeLoopsGoingToWhatNext;

                        //the fading
                        float fadeLoops = 80;
                        fadeCurrentAlpha = 1;
                        // The alpha falls from 1 by 1/80 each update.
                        fadeDeltaAlpha = (fadeCurrentAlpha - 0) / fadeLoops;
                    }
                }
            }
        }

    }
}
