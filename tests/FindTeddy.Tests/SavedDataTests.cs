/*
 * Drives the shared game fixture through saving and loading, the unlock checks, the dialog queue,
 * a screen transition and silent sound, and reads private state through the get and set helpers.
 * Each test runs its body in f.run, and puts the parts that need full-game behaviour inside
 * f.fullGame. The "game" collection makes xUnit run these tests one at a time on one shared
 * fixture. For that reason, several tests end by deleting f.SavedFile or by going back to the main
 * menu.
 */
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static FindTeddy.Tests.GameFixture;

namespace FindTeddy.Tests
{
    [Collection("game")]
    public class SavedDataTests
    {
        private GameFixture f;

        public SavedDataTests(GameFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void fullGameMainMenuLoadsThePlayersTeddyItemsAndLevels()
        {
            f.run(() => f.fullGame(() =>
            {
                // The five teddy values are read back below in the order Colour, Hat, Wearing,
                // EyeCover and Paw.
                SavedData data = new SavedData();
                data.musicLevel = 2;
                data.addTeddy("Unknown Player", new[] { 3, 1, Teddy.NOT_USED, 2, 4 });
                // This is a 5 by 5 grid of unlock flags, indexed first by attribute and then by
                // item. Only Paw item 4 is set, so Colour item 0 must come back locked.
                bool[][] unlocked = new bool[5][];
                for (int j = 0; j < 5; j++)
                {
                    unlocked[j] = new bool[5];
                }
                unlocked[(int)TeddyAttribute.Paw][4] = true;
                data.addUnlockedItems("Unknown Player", unlocked);
                // File.Create throws if the directory is missing, so the directory is made first.
                Directory.CreateDirectory(Path.GetDirectoryName(f.SavedFile));
                using (FileStream stream = File.Create(f.SavedFile))
                {
                    // The file is written with XmlSerializer, in the format the game's load is
                    // expected to read.
                    new XmlSerializer(typeof(SavedData)).Serialize(stream, data);
                }

                // createPlayer resets the teddy to its defaults. Clearing initialLoadAttempted by
                // reflection lets the main menu make its first load again.
                f.Game.createPlayer(0);
                set(get(f.Game, "mainMenuScreen"), "initialLoadAttempted", false);
                f.toScreen("MainMenu");
                // The load finishes over later frames, so the test ticks until Colour reads 3. It
                // then waits for isDataSaveable before checking anything else.
                f.tickUntil(() => f.Game.Player.MyTeddy.getAttribute(TeddyAttribute.Colour) == 3);
                waitFor(() => f.Game.isDataSaveable());

                Teddy teddy = f.Game.Player.MyTeddy;
                Assert.Equal(new[] { 3, 1, Teddy.NOT_USED, 2, 4 }, new[] { teddy.getAttribute(TeddyAttribute.Colour), teddy.getAttribute(TeddyAttribute.Hat), teddy.getAttribute(TeddyAttribute.Wearing), teddy.getAttribute(TeddyAttribute.EyeCover), teddy.getAttribute(TeddyAttribute.Paw) });
                Assert.True(f.Game.Player.isItemUnlocked(TeddyAttribute.Paw, 4));
                Assert.False(f.Game.Player.isItemUnlocked(TeddyAttribute.Colour, 0));
                Assert.Equal(2, f.Game.SavedData.musicLevel);

                // Loaded once: the menu does not load again.
                f.Game.createPlayer(0);
                // createPlayer has just put Colour back to 0. One tick and a 100 ms pause give any
                // second load time to run, so 0 here shows none did.
                f.tick();
                System.Threading.Thread.Sleep(100);
                Assert.Equal(0, f.Game.Player.MyTeddy.getAttribute(TeddyAttribute.Colour));
                // The file is removed so later tests start without it.
                File.Delete(f.SavedFile);
            }));
        }

        [Fact]
        public void aMissingFileKeepsTheDefaultsADamagedOneFailsAndTheTrialSavesNothing()
        {
            f.run(() =>
            {
                f.Messages.Clear();
                f.Game.createPlayer(0);
                // With SaveDataToDisk off, saveSavedData posts the trial message and writes no
                // file.
                f.Game.SavedData.SaveDataToDisk = false;
                // The file is deleted so the load below takes the missing-file path.
                if (File.Exists(f.SavedFile))
                {
                    File.Delete(f.SavedFile);
                }

                f.Game.saveSavedData();
                Assert.Equal("Saving of Game Data not available in Trial Mode", f.TopMessage);
                Assert.False(File.Exists(f.SavedFile));
                f.Messages.Clear();

                f.fullGame(() =>
                {
                    // With no file, the load keeps the defaults (Colour 0, Hat NOT_USED) and posts
                    // no message.
                    f.Game.loadSavedData();
                    waitFor(() => f.Game.isDataSaveable());
                    Assert.Equal(0, f.Game.Player.MyTeddy.getAttribute(TeddyAttribute.Colour));
                    Assert.Equal(Teddy.NOT_USED, f.Game.Player.MyTeddy.getAttribute(TeddyAttribute.Hat));
                    Assert.Null(f.TopMessage);

                    // Truncated XML with a non-numeric musicLevel cannot be deserialized. The
                    // failure message appears later, hence the waitFor.
                    File.WriteAllText(f.SavedFile, "<SavedData><musicLevel>loud");
                    f.Game.loadSavedData();
                    waitFor(() => f.TopMessage != null);
                    Assert.Equal("Load of Saved Game Data Failed", f.TopMessage);
                });
                f.Messages.Clear();
            });
        }

        [Fact]
        public void unlockFullGameNeedsASignedInLivePlayerAllowedToPurchase()
        {
            f.run(() =>
            {
                // With no signed-in gamer, Y on the main menu posts a two-line message, and its
                // second line is read by reflection.
                f.toScreen("MainMenu");
                f.Messages.Clear();
                f.press(Keys.Y);
                Assert.Equal("You must be signed in to", f.TopMessage);
                Assert.Equal("Unlock the Full Game", get(f.Messages[0], "line2"));
                f.Messages.Clear();

                // A gamer is signed in on the player's own pad, so the Live and privilege checks
                // apply to that pad.
                SignedInGamer gamer = new SignedInGamer("Tester", (PlayerIndex)f.Game.Player.PadIndex, f.Game.T2DWhite);
                Gamer.SignedInGamers.Add(gamer);
                try
                {
                    // When i is 0 the gamer is off Live. When i is 1 the gamer is on Live but may
                    // not purchase. When i is 2 both checks pass and no message is posted.
                    string[] expected = { "You must be XBox LIVE-enabled", "You are not allowed to purchase content", null };
                    for (int i = 0; i < expected.Length; i++)
                    {
                        gamer.IsSignedInToLive = i > 0;
                        gamer.Privileges.AllowPurchaseContent = i > 1;
                        f.press(Keys.Y);
                        Assert.Equal(expected[i], f.TopMessage);
                        f.Messages.Clear();
                    }
                    // Trial mode is still on after the passing attempt.
                    Assert.True(Guide.IsTrialMode);
                }
                finally
                {
                    // The gamer is removed even if an assertion fails, so later tests see nobody
                    // signed in.
                    Gamer.SignedInGamers.Remove(gamer);
                }

                // In the full game, Y posts no message even with nobody signed in.
                f.fullGame(() => f.press(Keys.Y));
                Assert.Null(f.TopMessage);
            });
        }

        [Fact]
        public void dialogsAnswerOneAtATimeAndAWrongGuessJumpsTheQueue()
        {
            f.run(() =>
            {
                f.toScreen("Help");
                f.Messages.Clear();
                DialogMessages dialogs = f.Game.DialogMessages;
                // Two messages are queued at the end. The wrong-guess message then shows on top at
                // once, ahead of both.
                dialogs.addMessageAtEnd("first", null, DialogType.Continue);
                DialogMessage question = dialogs.addMessageAtEnd("question", null, DialogType.YesNo);
                dialogs.addWrongGuessMessage(new Teddy(), new TeddyItem(TeddyAttribute.Hat, 1));
                Assert.Equal("does not match", f.TopMessage);

                // A continues; B and X do not, and the screen under the dialog gets nothing.
                f.press(Keys.B, Keys.X, Keys.A);
                // The A press closed the wrong-guess message, so the queued "first" is now on top.
                Assert.Equal("first", f.TopMessage);
                f.press(Keys.A);
                // Page 1 is the Help screen's starting page, so it took none of these presses.
                Assert.Equal(1, get(f.Screen, "currentPage"));

                // X does not answer a YesNo dialog. B answers No and empties the queue.
                f.press(Keys.X);
                Assert.Equal(DialogResult.AwaitingInput, question.DialogResult);
                f.press(Keys.B);
                Assert.Equal(DialogResult.No, question.DialogResult);
                Assert.Null(f.TopMessage);

                // A message added at the start of the empty queue is answered at once by A.
                question = dialogs.addMessageAtStart("again", null, DialogType.YesNo);
                f.press(Keys.A);
                Assert.Equal(DialogResult.Yes, question.DialogResult);
                Assert.Null(f.TopMessage);
                f.toScreen("MainMenu");
            });
        }

        [Fact]
        public void screensSlideOutPastTheEdgeBackAndInWhileTheBalloonsDrift()
        {
            f.run(() =>
            {
                f.toScreen("MainMenu");
                object balloon = ((System.Array)get(typeof(Background), "backgroundItems")).GetValue(0);
                Vector2 start = (Vector2)get(balloon, "position");
                // least tracks the lowest offset seen. mostAfterLeast only counts offsets after
                // least has passed -70, so together they prove the screen went out past -70 and
                // then came back to at least 50.
                int least = int.MaxValue;
                int mostAfterLeast = int.MinValue;
                f.Game.moveToScreen("Credits");
                // nextScreen stays set while the move runs and is cleared once the Credits screen
                // is current.
                while (get(f.Game, "nextScreen") != null)
                {
                    f.tick();
                    int offset = (int)get(f.Game, "screen_move_offset");
                    least = System.Math.Min(least, offset);
                    mostAfterLeast = least <= -70 ? System.Math.Max(mostAfterLeast, offset) : mostAfterLeast;
                }
                Assert.True(least <= -70);
                Assert.True(mostAfterLeast >= 50);
                Assert.Same(get(f.Game, "creditsScreen"), f.Screen);
                // The first background balloon moved during the ticks of the transition.
                Assert.NotEqual(start, get(balloon, "position"));
                f.toScreen("MainMenu");
            });
        }

        [Fact]
        public void soundRunsSilentWithoutItsBanks()
        {
            f.run(() =>
            {
                // With no sound banks loaded, getCue returns null, and each call after it is
                // expected to complete without throwing.
                SoundManager.Initialize();
                Assert.Null(SoundManager.getCue(Sound.Chime));
                SoundManager.playCue(Sound.Chime);
                SoundManager.playMusic(Sound.GameMusic);
                SoundManager.setMusicVolume(7);
                SoundManager.update();
                SoundManager.stopMusic();
            });
        }
    }
}
