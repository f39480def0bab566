/*
 * Checks how the splash screen waits before Start takes effect, and how the main menu navigates
 * and asks before exiting. The splash test calls ScreenSplash.update directly with hand-built
 * GameTime and InputStates values, not the fixture's frame loop. The menu tests press keys through
 * the fixture and read private fields through get.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static FindTeddy.Tests.GameFixture;

namespace FindTeddy.Tests
{
    [Collection("game")]
    public class SplashAndMenuTests
    {
        private GameFixture f;

        public SplashAndMenuTests(GameFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void splashStartWaitsForLoadingAndFiveSecondsThenMakesThePlayerForThatPad()
        {
            f.run(() =>
            {
                ScreenSplash splash = new ScreenSplash(f.Game);
                splash.loadContent(f.Game.Content);
                InputStates iss = new InputStates();
                GamePadState start = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.Start);
                // at(s) gives a total game time of s seconds and an elapsed time of 166667 ticks,
                // about one 60 Hz frame.
                Func<double, GameTime> at = s => new GameTime(TimeSpan.FromSeconds(s), TimeSpan.FromTicks(166667));

                // Two hundred updates at a total time of 1 s bring the splash to
                // InstructionShowing without any input.
                for (int i = 0; i < 200; i++)
                {
                    splash.update(at(1), iss);
                }
                Assert.Equal(SplashAnimation.InstructionShowing, get(splash, "splashState"));

                // Start held at 4.9 s does nothing, because less than five seconds have passed.
                iss.updateStates(new KeyboardState(), default, default, start, default);
                splash.update(at(4.9), iss);
                Assert.Null(get(f.Game, "nextScreen"));

                // A released state and then a pressed one make Start a new press. Start sits in
                // the third pad argument, so the player is made for pad index 2.
                iss.updateStates(new KeyboardState(), default, default, default, default);
                iss.updateStates(new KeyboardState(), default, default, start, default);
                splash.update(at(5.1), iss);
                Assert.Equal(2, f.Game.Player.PadIndex);
                Assert.Equal(2, iss.StartPlayerIndex);
                Assert.Same(get(f.Game, "mainMenuScreen"), get(f.Game, "nextScreen"));
                f.settle();
            });
        }

        [Fact]
        public void mainMenuWrapsAndAOpensEachEntry()
        {
            f.run(() =>
            {
                f.toScreen("MainMenu");
                object menu = f.Screen;
                // The test steps down to PlayLevel1. Up from there wraps round to Exit, and Down
                // wraps back.
                while (!get(menu, "mainMenuOption").Equals(MainMenuOption.PlayLevel1))
                {
                    f.press(Keys.Down);
                }
                f.press(Keys.Up);
                Assert.Equal(MainMenuOption.Exit, get(menu, "mainMenuOption"));
                f.press(Keys.Down);
                Assert.Equal(MainMenuOption.PlayLevel1, get(menu, "mainMenuOption"));

                // The entries are listed in menu order from PlayLevel1. The null entry is the
                // build screen, which posts a trial message and opens only in the full game.
                string[] screens = { "playScreen", "playScreen", "playScreen", "playScreen", null, "optionsScreen", "helpScreen", "creditsScreen", "exitTrialScreen" };
                for (int entry = 0; entry < screens.Length; entry++)
                {
                    f.Messages.Clear();
                    f.press(Keys.A);
                    if (screens[entry] == null)
                    {
                        Assert.Equal("Not available in Trial Game!", f.TopMessage);
                        Assert.Null(get(f.Game, "nextScreen"));
                        f.Messages.Clear();
                        f.fullGame(() => f.press(Keys.A));
                    }
                    Assert.Same(get(f.Game, screens[entry] ?? "buildScreen"), get(f.Game, "nextScreen"));
                    // The first four entries all open the play screen, and each sets playLevel to
                    // its own index.
                    if (entry < 4)
                    {
                        Assert.Equal((PlayLevel)entry, get(get(f.Game, "playScreen"), "playLevel"));
                    }
                    f.settle();
                    // After returning to the main menu, the test expects the cursor still on the
                    // same entry and steps down to the next one.
                    f.toScreen("MainMenu");
                    f.press(Keys.Down);
                }
                f.Messages.Clear();
            });
        }

        [Fact]
        public void fullGameExitAsksFirstAndYesEndsTheGame()
        {
            f.run(() => f.fullGame(() =>
            {
                f.toScreen("MainMenu");
                object menu = f.Screen;
                // In the full game, A on Exit opens a confirmation dialog instead of leaving at
                // once.
                while (!get(menu, "mainMenuOption").Equals(MainMenuOption.Exit))
                {
                    f.press(Keys.Up);
                }
                f.Messages.Clear();
                f.press(Keys.A);
                Assert.Equal("Do you want to exit?", f.TopMessage);
                // B answers No, which clears exitDialog and leaves _shouldExit false.
                f.press(Keys.B);
                Assert.Null(get(menu, "exitDialog"));
                Assert.False((bool)get(f.Game, "_shouldExit"));

                // The first A opens the dialog again, and the second answers Yes, which sets
                // _shouldExit.
                f.press(Keys.A, Keys.A);
                Assert.True((bool)get(f.Game, "_shouldExit"));
            }));
        }
    }
}
