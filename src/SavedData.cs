/*
 * Holds the settings and per-gamer teddy data that are serialized with the game. Music and
 * sound-effect levels stay within 0 to 10, and every change is pushed to SoundManager and followed
 * by a cue. Per-gamer data lives in three parallel arrays. findIndex gives the slot a gamer tag
 * occupies, and the get methods return null for unknown gamers. When every slot is taken, the
 * arrays grow by three.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace FindTeddy
{
    [Serializable]
    public class SavedData
    {
        /// <summary>
        /// Default volumes on the 0 to 10 scale, used until saved values replace them.
        /// </summary>
        public int musicLevel=5;
        public int soundEffectsLevel=7;

        public bool saveDataToDisk;
        public bool SaveDataToDisk { get { return saveDataToDisk; } set { saveDataToDisk = value; } }


        //Gamertags of the players who have used the test, if they are logged in
        //Make it big enough to accommedate multiple sign-in without resizing, say 3
        public string[] gamerTags = new string[3];

        //The Teddy attribute indexes and attribute values are stored by player in this array
        //Make it big enough to accommedate multiple sign-in without resizing, say 3
        public int[][] teddyValuesByGamer = new int[3][];


        //Check which items have been unlocked
        //Make it big enough to accommedate multiple sign-in without resizing, say 3
        public bool[][][] unlockedItemsByGamer = new bool[3][][];


        //Code for dealing with the increment/decrement music levels
        //XmlSerializer ignores static variables
        private static int MIN_MUSIC_LEVEL=0, MAX_MUSIC_LEVEL=10;
        private static int MIN_SOUNDFX_LEVEL=0, MAX_SOUNDFX_LEVEL=10;

        /// <summary>
        /// The same cue plays for every level change, including presses that leave the level
        /// unchanged at a bound.
        /// </summary>
        private static Sound sound=Sound.ChangeOption;


        public bool canDecrementMusicLevel()
        {
            // The check is an inequality against the bound, so each step moves by exactly one
            // toward it.
            return (musicLevel != MIN_MUSIC_LEVEL);
        }
        public void decrementMusicLevel()
        {
            // At the bound the level stays put, but setMusicLevel still runs; for example,
            // decrementing at 0 keeps 0, re-applies volume 0 and still plays the cue.
            if (canDecrementMusicLevel()) musicLevel--;
            setMusicLevel();
        }
        public bool canIncrementMusicLevel()
        {
            return (musicLevel != MAX_MUSIC_LEVEL);
        }
        public void incrementMusicLevel()
        {
            if (canIncrementMusicLevel()) musicLevel++;
            setMusicLevel();
        }
        private void setMusicLevel()
        {
            SoundManager.setMusicVolume(musicLevel);
            SoundManager.playCue(sound);
        }

        public bool canDecrementSoundEffectsLevel()
        {
            return (soundEffectsLevel != MIN_SOUNDFX_LEVEL);
        }
        public void decrementSoundEffectsLevel()
        {
            // Same rule as for music: at 0 or 10 the level is unchanged but the volume is
            // re-applied and the cue plays.
            if (canDecrementSoundEffectsLevel()) soundEffectsLevel--;
            setSoundEffectsLevel();
        }
        public bool canIncrementSoundEffectsLevel()
        {
            return (soundEffectsLevel != MAX_SOUNDFX_LEVEL);
        }
        public void incrementSoundEffectsLevel()
        {
            if (canIncrementSoundEffectsLevel()) soundEffectsLevel++;
            setSoundEffectsLevel();
        }
        private void setSoundEffectsLevel()
        {
            SoundManager.setSoundFXVolume(soundEffectsLevel);
            SoundManager.playCue(sound);
        }



        //Save and load the basic attribute data and unlocking data of the teddy
        private int findIndex(string gamer, bool create)
        {
            int i;
            // Matches are found by string equality, so a null gamer matches the first empty slot.
            for (i = 0; i < gamerTags.Length; i++)
            {
                if (gamerTags[i] == gamer) return i;
            }
            // When creating, the first empty slot is claimed before the arrays are grown.
            if (create==true)
            {
                for (i = 0; i < gamerTags.Length; i++)
                {
                    if (gamerTags[i] == null)
                    {
                        gamerTags[i] = gamer;
                        return i;
                    }
                }
            }
            else
            {
                // Lookups that must not create return -1 at once, leaving the arrays untouched.
                return -1;
            }


            // This point is reached only when create is true and no slot is free; for example,
            // with three tags filled, a fourth gamer grows the arrays to six and takes index 3.
            int old = gamerTags.Length;
            int newLength = old + 3;
            string[] newGamerTags = new string[newLength];
            int[][] newTeddyValuesByGamer = new int[newLength][];
            bool[][][] newUnlockedItemsByGamer = new bool[newLength][][];

            // Existing inner arrays are carried over by reference at the same indexes, so every
            // gamer keeps its slot.
            for (int j = 0; j < old; j++)
            {
                newGamerTags[j] = gamerTags[j];
                newTeddyValuesByGamer[j] = teddyValuesByGamer[j];
                newUnlockedItemsByGamer[j] = unlockedItemsByGamer[j];
            }
            gamerTags = newGamerTags;
            teddyValuesByGamer = newTeddyValuesByGamer;
            unlockedItemsByGamer = newUnlockedItemsByGamer;

            gamerTags[old] = gamer;
            return old;
        }

        public void addTeddy(string gamer, int[] teddyValues)
        {
            int index = findIndex(gamer, true);
            // Any earlier values for this gamer are replaced by the array passed in.
            teddyValuesByGamer[index] = teddyValues;
        }
        public int[] getTeddyAttributeValues(string gamer)
        {
            int index = findIndex(gamer, false);
            // Null also comes back for a known gamer with no teddy values stored yet, since that
            // slot is still null.
            if (index == -1) return null;
            return teddyValuesByGamer[index];
        }
        public void addUnlockedItems(string gamer, bool[][] items)
        {
            int index = findIndex(gamer, true);
            unlockedItemsByGamer[index] = items;
        }
        public bool[][] getUnlockedItems(string gamer)
        {
            int index = findIndex(gamer, false);
            if (index == -1) return null;
            // As with teddy values, this is null both for an unknown gamer and for a gamer with
            // nothing stored yet.
            return unlockedItemsByGamer[index];
        }
    }
}
