/*
 * Wraps one XACT audio engine, wave bank and sound bank in static fields, so any code can play
 * cues by name or by Sound enum value. Initialize loads the three files from fixed content paths
 * and swallows any exception, which leaves fields unset. Every other method then checks for that
 * and quietly does nothing. Music is tracked as a single cue, so a new track stops the old one.
 * The update method must run each frame for the engine to advance playback.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace FindTeddy
{
    class SoundManager
    {
        private static AudioEngine audioEngine;
        private static WaveBank waveBank;
        private static SoundBank soundBank;
        private static AudioCategory defaultCategory;
        private static AudioCategory musicCategory;
        private static Cue musicCue;

        /// <summary>
        /// A private constructor, since all members are static.
        /// </summary>
        private SoundManager()
        {
        }

        public static void Initialize()
        {
            try
            {
                audioEngine = new AudioEngine("Content\\audio\\FindTeddy.xgs");
                if (audioEngine == null)
                {
                    return;
                }
                waveBank = new WaveBank(audioEngine, "Content\\audio\\WaveBank.xwb");
                if (waveBank == null)
                {
                    return;
                }
                soundBank = new SoundBank(audioEngine, "Content\\audio\\SoundBank.xsb");

                defaultCategory = audioEngine.GetCategory("Default");
                musicCategory = audioEngine.GetCategory("Music");
            }
            catch (Exception)
            {
                // Who cares
            }
        }

        /// <summary>
        /// Returns null when the bank did not load or the lookup throws, so callers such as
        /// DialogMessage must check for null before playing.
        /// </summary>
        public static Cue getCue(String soundName)
        {
            if (soundBank == null)
            {
                return null;
            }
            
            Cue cue = null;
            try
            {
                cue = soundBank.GetCue(soundName);
            }
            catch (Exception)
            {
                // Who cares
            }
            return cue;
        }

        /// <summary>
        /// The enum member's name is used as the cue name, so Sound.WrongGuess looks up
        /// "WrongGuess".
        /// </summary>
        public static Cue getCue(Sound sound)
        {
            return getCue(sound.ToString());
        }

        /// <summary>
        /// Fire-and-forget playback: no handle is returned, so the sound cannot be stopped early.
        /// </summary>
        public static void playCue(String soundName)
        {
            if (soundBank == null)
            {
                return;
            }
 
            try
            {
                soundBank.PlayCue(soundName);
            }
            catch (Exception)
            {
                // Who cares
            }
        }

        public static void playCue(Sound sound)
        {
            playCue(sound.ToString());
        }

        public static void playMusic(String musicName)
        {
            if (soundBank == null)
            {
                return;
            }

            // Stopping first keeps at most one music cue held. A failed lookup leaves musicCue
            // null, so nothing plays.
            stopMusic();
            try
            {
                musicCue = soundBank.GetCue(musicName);
            }
            catch (Exception)
            {
                // Who cares
                musicCue = null;
            }

            if (musicCue != null)
            {
                musicCue.Play();
            }
        }

        public static void playMusic(Sound sound)
        {
            playMusic(sound.ToString());
        }

        public static void stopMusic()
        {
            if (musicCue != null)
            {
                musicCue.Stop(AudioStopOptions.Immediate);
                musicCue = null;
            }
        }

        public static void setSoundFXVolume(int volume)
        {
            // AudioCategory is a struct, so a category that Initialize never fetched has a null
            // Name. This check skips volume changes when audio did not load.
            if (defaultCategory.Name == null)
            {
                return;
            }
            if (volume < 0)
            {
                volume = 0;
            }
            if (volume > 10)
            {
                volume = 10;
            }
            // The level is clamped to 0..10 and mapped linearly, so 7 gives 0.7.
            defaultCategory.SetVolume(volume/10.0f);
        }

        public static void setMusicVolume(int volume)
        {
            if (musicCategory.Name == null)
            {
                return;
            }
            if (volume < 0)
            {
                volume = 0;
            }
            if (volume > 10)
            {
                volume = 10;
            }
            // Music divides by 5 instead of 10, so a level of 5 gives 1.0 and the top level of 10
            // gives 2.0.
            musicCategory.SetVolume(volume / 5.0f);
        }

        /// <summary>
        /// FindTeddyGame.Update calls this every frame; the engine needs these regular calls to
        /// keep its cues playing.
        /// </summary>
        static public void update()
        {
            if (audioEngine == null)
            {
                return;
            }
            audioEngine.Update();
        }
    }
}
