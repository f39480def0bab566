/*
 * Holds the state for one controller. The constructor creates a default teddy and an unlock table
 * with only the first fur colour available. It then takes the gamertag and picture from a
 * signed-in gamer on the same pad, if there is one. setFromSavedData and putToSavedData copy the
 * teddy's five attributes and the unlock table to and from SavedData, using the gamertag as the
 * key. Because of that key, every player with no signed-in gamer reads and writes under "Unknown
 * Player". Screens query the table and add to it through isItemUnlocked and unlockItem.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace FindTeddy
{
    public class Player
    {
        private int padIndex;
        private Texture2D gamerPic;
        private string gamerTag;
        private Teddy myTeddy;

        /// <summary>
        /// Indexed [attribute][option], with 5 options per row; true means the player may choose
        /// that option.
        /// </summary>
        private bool[][] unlockedItems;

        public int PadIndex
        {
            get { return padIndex; }
        }

        public Texture2D GamerPic
        {
            get { return gamerPic; }
        }

        public string GamerTag
        {
            get { return gamerTag; }
        }

        public Teddy MyTeddy
        {
            get { return myTeddy; }
        }

        public Player(int index, Texture2D unknownGamerPic)
        {
            myTeddy = new Teddy();

            unlockedItems = new bool[Teddy.NUM_ATTRS][];
            for (int j = 0; j < unlockedItems.Length; j++)
            {
                unlockedItems[j] = new bool[5];
            }
            // Starting state: option 0 of the Colour row is the only unlocked item.
            unlockedItems[(int)TeddyAttribute.Colour][0] = true;

            padIndex = index;
            gamerTag = "Unknown Player";
            gamerPic = unknownGamerPic;

            // If no gamer on this pad is found, or GetProfile returns null, the placeholder tag or
            // picture set above stays in place.
            SignedInGamer signedInGamer = findSignedInGamer();
            if (signedInGamer != null)
            {
                gamerTag = signedInGamer.Gamertag;
                GamerProfile profile = signedInGamer.GetProfile();
                if (profile != null)
                {
                    gamerPic = profile.GamerPicture;
                }
            }
        }

        public SignedInGamer findSignedInGamer()
        {
            foreach (SignedInGamer sig in Gamer.SignedInGamers)
            {
                // Converts the gamer's PlayerIndex to its integer value and compares it with the
                // pad index given to the constructor.
                if ((int)(sig.PlayerIndex) == padIndex)
                {
                    return sig;
                }
            }
            return null;
        }

        public void setFromSavedData(SavedData sd)
        {
            // Null means nothing is stored for this gamertag, so the constructor's default teddy
            // stays in place.
            int[] attributes = sd.getTeddyAttributeValues(gamerTag);
            if (attributes != null)
            {
                // The literal indexes 0 to 4 line up with putToSavedData, which indexes by enum
                // value, only while Colour, Hat, Wearing, EyeCover and Paw have the values 0 to 4.
                myTeddy.setAttribute(TeddyAttribute.Colour, attributes[0]);
                myTeddy.setAttribute(TeddyAttribute.Hat, attributes[1]);
                myTeddy.setAttribute(TeddyAttribute.Wearing, attributes[2]);
                myTeddy.setAttribute(TeddyAttribute.EyeCover, attributes[3]);
                myTeddy.setAttribute(TeddyAttribute.Paw, attributes[4]);
            }

            bool[][] unlocked = sd.getUnlockedItems(gamerTag);
            if (unlocked != null)
            {
                // The stored table replaces the whole default table, including its Colour option 0
                // entry.
                unlockedItems = unlocked;
            }
        }

        public void putToSavedData(SavedData sd)
        {
            int[] attributes = new int[Teddy.NUM_ATTRS];
            attributes[(int)TeddyAttribute.Colour] = myTeddy.getAttribute(TeddyAttribute.Colour);
            attributes[(int)TeddyAttribute.Hat] = myTeddy.getAttribute(TeddyAttribute.Hat);
            attributes[(int)TeddyAttribute.Wearing] = myTeddy.getAttribute(TeddyAttribute.Wearing);
            attributes[(int)TeddyAttribute.EyeCover] = myTeddy.getAttribute(TeddyAttribute.EyeCover);
            attributes[(int)TeddyAttribute.Paw] = myTeddy.getAttribute(TeddyAttribute.Paw);

            sd.addTeddy(gamerTag, attributes);
            sd.addUnlockedItems(gamerTag, unlockedItems);
        }

        public bool isItemUnlocked(TeddyAttribute attr, int value)
        {
            // value must lie in 0 to 4 and attr must be a valid row, otherwise the array lookup
            // throws.
            return unlockedItems[(int)attr][value];
        }

        public void unlockItem(TeddyAttribute attr, int value)
        {
            unlockedItems[(int)attr][value] = true;
        }

        public bool isFullyUnlocked()
        {
            // Walks rows 0 to 4 and options 0 to 4, and returns false at the first locked option
            // it finds.
            for (int j = 0; j < 5; j++)
            {
                for (int i = 0; i < 5; i++)
                {
                    if (!unlockedItems[j][i])
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
