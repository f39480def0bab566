/*
 * Walks each menu screen through its key handling, pressing keys through the shared fixture and
 * reading private fields by reflection. The tests share one game and one saved file through the
 * "game" collection. Most of them end with assertMovesToMainMenu, so the next test finds the main
 * menu. A save is checked by deleting the saved file, pressing the save key and waiting for the
 * file to be written again. A skipped save is checked by sleeping briefly and finding no file.
 */
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static FindTeddy.Tests.GameFixture;

namespace FindTeddy.Tests
{
    [Collection("game")]
    public class ScreenTests
    {
        private GameFixture f;

        public ScreenTests(GameFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// Checks that the main menu is the queued next screen, then lets the transition finish
        /// through f.settle.
        /// </summary>
        private void assertMovesToMainMenu()
        {
            Assert.Same(get(f.Game, "mainMenuScreen"), get(f.Game, "nextScreen"));
            f.settle();
        }

        [Fact]
        public void yourTeddySelectsUnlockedItemsAndSavesOnB()
        {
            f.run(() => f.fullGame(() =>
            {
                // A fresh player is loaded from the saved file. The test waits for the load to
                // finish before changing the teddy, so the load cannot overwrite the changes.
                f.Game.createPlayer(0);
                f.Game.loadSavedData();
                waitFor(() => f.Game.isDataSaveable());
                Teddy teddy = f.Game.Player.MyTeddy;
                f.Game.Player.unlockItem(TeddyAttribute.Hat, 2);
                f.toScreen("Build");
                // Five Ups and five Lefts put the cursor where the next A acts on the fur worn, as
                // the Colour check below shows.
                f.press(Keys.Up, Keys.Up, Keys.Up, Keys.Up, Keys.Up, Keys.Left, Keys.Left, Keys.Left, Keys.Left, Keys.Left);

                // The fur worn cannot be unselected.
                f.press(Keys.A);
                Assert.Equal(0, teddy.getAttribute(TeddyAttribute.Colour));

                // Down moves to the hat row and two Rights move to hat item 2, the one unlocked
                // above. A wears it, and a second A takes it off again, unlike the fur.
                f.press(Keys.Down, Keys.Right, Keys.Right, Keys.A);
                Assert.Equal(2, teddy.getAttribute(TeddyAttribute.Hat));
                f.press(Keys.A);
                Assert.Equal(Teddy.NOT_USED, teddy.getAttribute(TeddyAttribute.Hat));
                f.press(Keys.A);
                f.press(Keys.Right, Keys.A);
                // The test expects hat 2 after these presses, so A on the item to its right does
                // not replace it.
                Assert.Equal(2, teddy.getAttribute(TeddyAttribute.Hat));

                File.Delete(f.SavedFile);
                f.press(Keys.B);
                // B saves, and waitForSavedFile reads the new file back. Entry 2 of the saved Hat
                // index is checked.
                Assert.Equal(2, f.waitForSavedFile().getTeddyAttributeValues("Unknown Player")[(int)TeddyAttribute.Hat]);
                assertMovesToMainMenu();

                // Leaving with nothing changed saves nothing.
                File.Delete(f.SavedFile);
                f.toScreen("Build");
                f.press(Keys.B);
                // The 100 ms pause gives any save time to write before the file is checked.
                Thread.Sleep(100);
                Assert.False(File.Exists(f.SavedFile));
                assertMovesToMainMenu();
            }));
        }

        [Fact]
        public void optionsStepVolumesWithinZeroToTenAndXSavesOnlyAChange()
        {
            f.run(() => f.fullGame(() =>
            {
                f.Game.loadSavedData();
                waitFor(() => f.Game.isDataSaveable());
                SavedData levels = f.Game.SavedData;
                // Each level starts one step from its limit, 9 below 10 and 1 above 0, so a second
                // press tests the limit.
                levels.musicLevel = 9;
                levels.soundEffectsLevel = 1;
                f.toScreen("Options");
                object options = f.Screen;
                while (!get(options, "optionMenuOption").Equals(OptionMenuOption.MusicLouder))
                {
                    f.press(Keys.Up);
                }

                // The first A raises music from 9 to 10. The second A leaves it at 10.
                f.press(Keys.A, Keys.A);
                Assert.Equal(10, levels.musicLevel);
                f.press(Keys.Down, Keys.A);
                Assert.Equal(9, levels.musicLevel);
                // Two As on sound effects quieter take 1 to 0 and then stay at 0.
                f.press(Keys.Down, Keys.Down, Keys.A, Keys.A);
                Assert.Equal(0, levels.soundEffectsLevel);
                f.press(Keys.Down, Keys.Up, Keys.Up, Keys.A);
                Assert.Equal(OptionMenuOption.SoundEffectsLouder, get(options, "optionMenuOption"));
                Assert.Equal(1, levels.soundEffectsLevel);

                File.Delete(f.SavedFile);
                // X saves the changed levels, and the file read back holds 9 and 1.
                f.press(Keys.X);
                SavedData saved = f.waitForSavedFile();
                Assert.Equal(9, saved.musicLevel);
                Assert.Equal(1, saved.soundEffectsLevel);

                File.Delete(f.SavedFile);
                // A second X with nothing changed writes nothing. A change made while
                // SaveDataToDisk is off is not written either.
                f.press(Keys.X);
                levels.SaveDataToDisk = false;
                f.press(Keys.A, Keys.X);
                Thread.Sleep(100);
                Assert.False(File.Exists(f.SavedFile));
                // The flag is restored because the SavedData object is shared with later tests.
                levels.SaveDataToDisk = true;

                f.press(Keys.B);
                assertMovesToMainMenu();
            }));
        }

        [Fact]
        public void helpPagesRunFromOneToThreeAndCreditsReturnOnB()
        {
            f.run(() =>
            {
                f.toScreen("Help");
                object help = f.Screen;
                // X on page 1 stays on 1, A moves forward and stops at 3, and X moves back one
                // page.
                int[] pages = { 1, 2, 3, 3, 2 };
                Keys[] keys = { Keys.X, Keys.A, Keys.A, Keys.A, Keys.X };
                for (int i = 0; i < keys.Length; i++)
                {
                    f.press(keys[i]);
                    Assert.Equal(pages[i], get(help, "currentPage"));
                }
                f.press(Keys.B);
                assertMovesToMainMenu();

                f.toScreen("Credits");
                f.press(Keys.B);
                assertMovesToMainMenu();
            });
        }

        [Fact]
        public void exitTrialExitsOnXReturnsOnBAndLeavesAtOnceInTheFullGame()
        {
            f.run(() =>
            {
                f.toScreen("ExitTrial");
                f.press(Keys.B);
                assertMovesToMainMenu();

                f.toScreen("ExitTrial");
                // In the full game, one frame is enough for ExitTrial to move back to the main
                // menu.
                f.fullGame(() => f.frame());
                assertMovesToMainMenu();

                f.toScreen("ExitTrial");
                f.press(Keys.X);
                Assert.True((bool)get(f.Game, "_shouldExit"));
            });
        }

        [Fact]
        public void debugScreenStepsTheMusicBetweenOneAndSeven()
        {
            f.run(() =>
            {
                f.toScreen("Debug");
                object debug = f.Screen;
                // Left from the starting track gives 1, so the value does not go below 1. Seven
                // Rights stop at 7, and one Left gives 6.
                f.press(Keys.Left);
                Assert.Equal(1, get(debug, "currentMusic"));
                for (int i = 0; i < 7; i++)
                {
                    f.press(Keys.Right);
                }
                Assert.Equal(7, get(debug, "currentMusic"));
                f.press(Keys.Left);
                Assert.Equal(6, get(debug, "currentMusic"));
                f.press(Keys.B);
                assertMovesToMainMenu();
            });
        }
    }
}
