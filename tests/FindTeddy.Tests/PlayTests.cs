/*
 * Plays the puzzle screen through the shared fixture, with each body run on the game's thread by
 * f.run and driven one key frame at a time. Private fields are read by name through get, so
 * renaming one in ScreenPlay breaks these tests. The trial tests rely on each level's fixed
 * puzzle; the full-game tests turn trial mode off through fullGame, which turns it back on
 * afterwards.
 */
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static FindTeddy.Tests.GameFixture;

namespace FindTeddy.Tests
{
    [Collection("game")]
    public class PlayTests
    {
        private GameFixture f;

        public PlayTests(GameFixture fixture)
        {
            f = fixture;
        }

        private static Teddy[] teddies(ScreenPlay play)
        {
            return (Teddy[])get(play, "teddies");
        }

        /// <summary>
        /// The teddies that have every clue's value.
        /// </summary>
        private static Teddy[] matching(ScreenPlay play)
        {
            // Null entries in clues are skipped; a teddy matches when its attribute equals the
            // value of every remaining clue.
            TeddyItem[] clues = ((TeddyItem[])get(play, "clues")).Where(c => c != null).ToArray();
            return teddies(play).Where(t => clues.All(c => t.getAttribute(c.Attr) == c.Value)).ToArray();
        }

        private ScreenPlay startLevel(PlayLevel level)
        {
            f.Game.setPlayLevel(level);
            f.toScreen("Play");
            // Clears any dialog left over or raised on entering, so a test sees only the messages
            // its own keys cause.
            f.Messages.Clear();
            return (ScreenPlay)f.Screen;
        }

        /// <summary>
        /// Moves the cursor from the top-left cell to the teddy's cell.
        /// </summary>
        private void cursorTo(ScreenPlay play, Teddy teddy)
        {
            // Teddies are stored row by row, so index % size is the column and index / size the
            // row; index 7 in a 3 by 3 grid takes one Right and two Downs.
            int index = System.Array.IndexOf(teddies(play), teddy);
            int size = (int)get(play, "PUZZLE_SIZE");
            for (int i = 0; i < index % size; i++)
            {
                f.press(Keys.Right);
            }
            for (int j = 0; j < index / size; j++)
            {
                f.press(Keys.Down);
            }
        }

        [Fact]
        public void trialLevelsBuildTheirFixedPuzzlesAndAReplayAddsTheSamePuzzleNote()
        {
            f.run(() =>
            {
                ScreenPlay play = new ScreenPlay(f.Game);
                // Indexed by the level's number, Level1 first; for example, Level2 has a 3 by 3
                // grid of 9 teddies, 3 clues and teddy 7 as its answer.
                int[] sizes = { 2, 3, 4, 4 };
                int[] answers = { 1, 7, 7, 8 };
                int[] clueCounts = { 2, 3, 4, 4 };
                foreach (PlayLevel level in new[] { PlayLevel.Level1, PlayLevel.Level2, PlayLevel.Level3, PlayLevel.Level4 })
                {
                    int l = (int)level;
                    f.Messages.Clear();
                    play.initPlay(level);
                    Assert.Null(f.TopMessage);
                    Assert.Equal(sizes[l] * sizes[l], teddies(play).Length);
                    Assert.Equal(clueCounts[l], ((TeddyItem[])get(play, "clues")).Count(c => c != null));
                    Assert.Same(teddies(play)[answers[l]], get(play, "answerTeddy"));
                    Assert.Equal(new[] { teddies(play)[answers[l]] }, matching(play));

                    play.initPlay(level);
                    Assert.Equal("Note! Trial Game Always Plays the SAME Puzzle!", f.TopMessage);
                }
            });
        }

        [Fact]
        public void aWrongGuessHidesTheTeddyAndTheRightOneGrowsToTheCentreSmiling()
        {
            f.run(() =>
            {
                ScreenPlay play = startLevel(PlayLevel.Level1);
                Teddy first = teddies(play)[0];
                Teddy answer = (Teddy)get(play, "answerTeddy");

                // The cursor stops at the grid's edges.
                f.press(Keys.Up, Keys.Left);
                Assert.Equal(0, get(play, "cursorI"));
                Assert.Equal(0, get(play, "cursorJ"));

                // Teddy 0 is not Level1's answer (teddy 1), so the guess fails and the dialog
                // names a clue that the teddy does not satisfy.
                f.press(Keys.A);
                Assert.True(first.IsHidden);
                object dialog = f.Messages[0];
                Assert.Equal(DialogType.FailedGuess, ((DialogMessage)dialog).DialogType);
                Assert.Same(first, get(dialog, "teddy"));
                TeddyItem clue = (TeddyItem)get(dialog, "clue");
                Assert.NotEqual(clue.Value, first.getAttribute(clue.Attr));
                // While a dialog is shown, frames go to it instead of the screen, so this A only
                // closes it.
                f.press(Keys.A);
                Assert.Null(f.TopMessage);

                // X hides and unhides the teddy under the cursor.
                f.press(Keys.Right, Keys.Right, Keys.X);
                Assert.True(answer.IsHidden);
                f.press(Keys.X);
                Assert.False(answer.IsHidden);

                f.press(Keys.A);
                Assert.Equal(PlayState.FadingOthers, get(play, "playState"));
                // The fade and the grow advance on real game ticks rather than key frames; the
                // final values show that both animations finished.
                f.tickUntil(() => get(play, "playState").Equals(PlayState.WhatNext));
                Assert.Equal(0.0f, get(play, "fadeCurrentAlpha"));
                Assert.Equal(273.0f, get(play, "growCurrentSize"));
                Assert.Equal(get(play, "growDestX"), get(play, "growCurrentX"));
                Assert.Equal(TeddyAnimation.Smile, answer.Animation);

                // What next: X is refused in the trial, A plays again.
                f.press(Keys.X);
                Assert.Equal("Not available in Trial Game!", f.TopMessage);
                // The first A closes the refusal and the second plays again, which raises the
                // same-puzzle note.
                f.press(Keys.A, Keys.A);
                Assert.Equal(PlayState.Playing, get(play, "playState"));
                Assert.Equal("Note! Trial Game Always Plays the SAME Puzzle!", f.TopMessage);
            });
        }

        [Fact]
        public void giveUpAsksFirstThenShowsTheAnswerFrowning()
        {
            f.run(() =>
            {
                ScreenPlay play = startLevel(PlayLevel.Level2);
                f.press(Keys.B);
                Assert.Equal("Do you want to give up?", f.TopMessage);
                // Answering the question with B declines it, so play goes on.
                f.press(Keys.B);
                Assert.Null(f.TopMessage);
                Assert.Equal(PlayState.Playing, get(play, "playState"));
                Assert.Null(get(play, "giveUpDialog"));

                f.press(Keys.B, Keys.A);
                Assert.Equal(PlayState.FadingOthers, get(play, "playState"));
                f.tickUntil(() => get(play, "playState").Equals(PlayState.WhatNext));
                Assert.Equal(TeddyAnimation.Frown, ((Teddy)get(play, "answerTeddy")).Animation);

                f.press(Keys.B);
                // B at the what-next stage heads to the main menu; settle lets the slide finish
                // before the next test.
                Assert.Same(get(f.Game, "mainMenuScreen"), get(f.Game, "nextScreen"));
                f.settle();
            });
        }

        [Fact]
        public void fullGameRandomPuzzlesHaveExactlyOneTeddyMatchingEveryClue()
        {
            f.run(() => f.fullGame(() =>
            {
                ScreenPlay play = new ScreenPlay(f.Game);
                int[] clueCounts = { 2, 3, 4, 4 };
                foreach (PlayLevel level in new[] { PlayLevel.Level1, PlayLevel.Level2, PlayLevel.Level3, PlayLevel.Level4 })
                {
                    // The puzzles are random, so each level is built 1500 times and every build
                    // must leave the answer as the only teddy that matches all the clues.
                    for (int n = 0; n < 1500; n++)
                    {
                        play.initPlay(level);
                        Assert.Equal(clueCounts[(int)level], ((TeddyItem[])get(play, "clues")).Count(c => c != null));
                        Assert.Equal(new[] { get(play, "answerTeddy") }, matching(play));
                    }
                }
            }));
        }

        [Fact]
        public void fullGameFirstTimeRightGuessUnlocksAnItemAndSavesIt()
        {
            f.run(() => f.fullGame(() =>
            {
                f.Game.createPlayer(0);
                f.Game.loadSavedData();
                // Loading runs on the game's own thread; the wait lets it finish before a save is
                // needed.
                waitFor(() => f.Game.isDataSaveable());

                ScreenPlay play = startLevel(PlayLevel.Level3);
                cursorTo(play, (Teddy)get(play, "answerTeddy"));
                f.press(Keys.A);
                TeddyItem item = (TeddyItem)get(play, "unlockedItem");
                Assert.NotNull(item);
                Assert.True(f.Game.Player.isItemUnlocked(item.Attr, item.Value));
                // The file is read once the save thread has written it; the unlock is stored under
                // the player's name, by attribute and then by value.
                Assert.True(f.waitForSavedFile().getUnlockedItems("Unknown Player")[(int)item.Attr][item.Value]);

                // After a wrong guess the right one unlocks nothing.
                play = startLevel(PlayLevel.Level1);
                Teddy wrong = teddies(play).First(t => t != get(play, "answerTeddy"));
                cursorTo(play, wrong);
                f.press(Keys.A, Keys.A);
                // These presses return the cursor to the top-left cell, where cursorTo expects to
                // start.
                f.press(Keys.Left, Keys.Left, Keys.Up, Keys.Up);
                cursorTo(play, (Teddy)get(play, "answerTeddy"));
                f.press(Keys.A);
                Assert.Equal(PlayState.FadingOthers, get(play, "playState"));
                // The guess is right and play moves on, but a solve after a wrong guess unlocks
                // nothing.
                Assert.Null(get(play, "unlockedItem"));
            }));
        }
    }
}
