/*
 * Drives InputStates directly with made-up keyboard and pad states, without a running game, to
 * check two rules: a button counts only on the frame it goes down, and a held direction repeats
 * after a delay and then at an interval. Each updateStates call stands for one frame, and the
 * GameTime passed to a direction query is the clock the repeat timing reads.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace FindTeddy.Tests
{
    public class InputStatesTests
    {
        private static GamePadState NONE = new GamePadState();

        /// <summary>
        /// A GameTime whose total time is ms milliseconds, the only part the direction repeat
        /// reads.
        /// </summary>
        private static GameTime at(int ms)
        {
            return new GameTime(TimeSpan.FromMilliseconds(ms), TimeSpan.FromTicks(166667));
        }

        [Fact]
        public void aPressIsReportedOnItsFirstFrameOnlyAndOnTheStartingPlayersPad()
        {
            InputStates iss = new InputStates();
            GamePadState a = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.A);

            iss.updateStates(new KeyboardState(Keys.A), NONE, NONE, NONE, NONE);
            Assert.True(iss.wasA());
            Assert.False(iss.wasB());
            iss.updateStates(new KeyboardState(Keys.A), NONE, NONE, NONE, NONE);
            Assert.False(iss.wasA());

            // Pad two presses A: any pad counts for wasButtonPressed, only the starting
            // player's for wasA.
            iss.updateStates(new KeyboardState(), NONE, a, NONE, NONE);
            Assert.False(iss.wasA());
            Assert.True(iss.wasButtonPressed(Buttons.A));
            Assert.Equal(1, iss.whoPressedButton(Buttons.A));
            Assert.Equal(0, iss.whoPressedButton(Buttons.B));

            iss.StartPlayerIndex = 1;
            // This empty frame puts pad two's A up on the previous frame, so the next frame counts
            // as a fresh press.
            iss.updateStates(new KeyboardState(), NONE, NONE, NONE, NONE);
            iss.updateStates(new KeyboardState(), NONE, a, NONE, NONE);
            Assert.True(iss.wasA());
        }

        [Fact]
        public void aHeldDirectionRepeatsAfterADelayThenSteadily()
        {
            InputStates iss = new InputStates();
            KeyboardState down = new KeyboardState(Keys.Down);
            // With a 400 ms delay and a 120 ms interval: at 0 the first press sets the repeat for
            // 400, 420 reports and moves it to 520, 540 moves it to 640 and 660 moves it to 760,
            // while the frames between fall short.
            int[] times = { 0, 16, 300, 420, 450, 540, 600, 660 };
            bool[] reported = { true, false, false, true, false, true, false, true };

            for (int i = 0; i < times.Length; i++)
            {
                iss.updateStates(down, NONE, NONE, NONE, NONE);
                Assert.True(reported[i] == iss.wasDown(at(times[i])), "at " + times[i] + " ms");
            }

            // Released, then the thumbstick pressed: a new press at once.
            iss.updateStates(new KeyboardState(), NONE, NONE, NONE, NONE);
            Assert.False(iss.wasDown(at(680)));
            // The release reset the repeat time, so the thumbstick pushed down reports at once,
            // being down now and up the frame before.
            iss.updateStates(new KeyboardState(), new GamePadState(new Vector2(0, -1), Vector2.Zero, 0, 0, new Buttons[0]), NONE, NONE, NONE);
            Assert.True(iss.wasDown(at(700)));
            Assert.False(iss.wasUp(at(700)));
        }
    }
}
