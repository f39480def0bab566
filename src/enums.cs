/*
 * Defines the named states, options, sounds and animations the game's screens switch on.
 */
using Microsoft.Xna.Framework.Audio;

namespace FindTeddy
{
    public enum DialogResult
    {
        /// <summary>
        /// As the first member, AwaitingInput is what an unassigned DialogResult field holds, since
        /// it has value zero.
        /// </summary>
        AwaitingInput, Yes, No
    }

    public enum DialogType
    {
        NoInput, Continue, YesNo, FailedGuess
    }

    public enum MainMenuOption
    {
        PlayLevel1, PlayLevel2, PlayLevel3, PlayLevel4, Build, Options, Help, Credits, Exit
    }

    public enum OptionMenuOption
    {
        MusicLouder, MusicSofter, SoundEffectsLouder, SoundEffectsSofter
    }

    public enum PlayLevel
    {
        Level1, Level2, Level3, Level4
    }

    public enum PlayState
    {
        Playing, FadingOthers, GrowingToCentre, WhatNext
    }

    public enum Sound
    {
        ChangeOption, Chime, CorrectGuess, CursorMove, GameMusic, HideShow, ItemUnlocked, NotAllowed, SelectA, ScreenSlide, WrongGuess
    }

    public enum SplashAnimation
    {
       TitleMovingOn, StarsFlyingOut, InstructionShowing
    }

    public enum TeddyAnimation
    {
       /// <summary>
       /// None is zero, so a default TeddyAnimation means no animation.
       /// </summary>
       None, Smile, Frown
    }

    public enum TeddyAttribute
	{
	   Colour, Hat, Wearing, EyeCover, Paw
	}

}
