using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace FindTeddy
{
    /// <summary>
    /// This frame's and last frame's keyboard and pad states. A button or key "was" pressed when
    /// it is down now and was up last frame; the buttons are read from the starting player's pad
    /// or its keys (A, B, X, Y), the directions from that pad's D-pad or left thumbstick or the
    /// arrow keys.
    /// </summary>
    public class InputStates
    {
        /// <summary>
        /// A held direction repeats after REPEAT_DELAY_MS, then every REPEAT_INTERVAL_MS.
        /// </summary>
        private static double REPEAT_DELAY_MS = 400;
        private static double REPEAT_INTERVAL_MS = 120;

        private static int UP = 0;
        private static int DOWN = 1;
        private static int LEFT = 2;
        private static int RIGHT = 3;
        private static Buttons[] DPAD_BUTTONS = { Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };
        private static Buttons[] THUMBSTICK_BUTTONS = { Buttons.LeftThumbstickUp, Buttons.LeftThumbstickDown, Buttons.LeftThumbstickLeft, Buttons.LeftThumbstickRight };
        private static Keys[] DIRECTION_KEYS = { Keys.Up, Keys.Down, Keys.Left, Keys.Right };

        private KeyboardState lastKeyboardState;
        private KeyboardState keyboardState;
        private GamePadState[] lastGamePadStates = new GamePadState[4];
        private GamePadState[] gamePadStates = new GamePadState[4];

        /// <summary>
        /// The game time at which each held direction next reports a press; -1 until it is read
        /// while held.
        /// </summary>
        private double[] repeatAtMS = { -1, -1, -1, -1 };

        private int startPlayerIndex;

        public int StartPlayerIndex
        {
            get { return startPlayerIndex; }
            set { startPlayerIndex = value; }
        }

        public void updateStates()
        {
            updateStates(
                Keyboard.GetState(),
                GamePad.GetState(PlayerIndex.One),
                GamePad.GetState(PlayerIndex.Two),
                GamePad.GetState(PlayerIndex.Three),
                GamePad.GetState(PlayerIndex.Four));
        } // updateStates()

        public void updateStates(KeyboardState keyboard, GamePadState pad1, GamePadState pad2, GamePadState pad3, GamePadState pad4)
        {
            lastKeyboardState = keyboardState;
            keyboardState = keyboard;

            lastGamePadStates = gamePadStates;
            gamePadStates = new GamePadState[] { pad1, pad2, pad3, pad4 };

            // A released direction starts its timing afresh when next pressed.
            for (int d = 0; d < repeatAtMS.Length; d++)
            {
                if (!isDirectionDown(d, gamePadStates[startPlayerIndex], keyboardState))
                {
                    repeatAtMS[d] = -1;
                }
            }
        } // updateStates()

        public bool wasA()
        {
            return wasButtonOrKeyPressed(Buttons.A, Keys.A);
        } // wasA()

        public bool wasB()
        {
            return wasButtonOrKeyPressed(Buttons.B, Keys.B);
        } // wasB()

        public bool wasX()
        {
            return wasButtonOrKeyPressed(Buttons.X, Keys.X);
        } // wasX()

        public bool wasY()
        {
            return wasButtonOrKeyPressed(Buttons.Y, Keys.Y);
        } // wasY()

        public bool wasUp(GameTime gameTime)
        {
            return wasDirection(UP, gameTime);
        } // wasUp()

        public bool wasDown(GameTime gameTime)
        {
            return wasDirection(DOWN, gameTime);
        } // wasDown()

        public bool wasLeft(GameTime gameTime)
        {
            return wasDirection(LEFT, gameTime);
        } // wasLeft()

        public bool wasRight(GameTime gameTime)
        {
            return wasDirection(RIGHT, gameTime);
        } // wasRight()

        public bool wasKeyPressed(Keys key)
        {
            return keyboardState.IsKeyDown(key) && lastKeyboardState.IsKeyUp(key);
        } // wasKeyPressed()

        public bool wasButtonPressed(Buttons button)
        {
            return padThatPressed(button) != -1;
        } // wasButtonPressed()

        /// <summary>
        /// The pad (0 to 3) that pressed the button this frame, or 0 when none did, as when the
        /// keyboard started the game.
        /// </summary>
        public int whoPressedButton(Buttons button)
        {
            int padIndex = padThatPressed(button);
            if (padIndex == -1)
            {
                return 0;
            }
            return padIndex;
        } // whoPressedButton()

        /// <summary>
        /// The first pad that pressed the button this frame, or -1 when none did.
        /// </summary>
        private int padThatPressed(Buttons button)
        {
            for (int i = 0; i < gamePadStates.Length; i++)
            {
                if (wasButtonPressed(i, button))
                {
                    return i;
                }
            }
            return -1;
        } // padThatPressed()

        private bool wasButtonPressed(int padIndex, Buttons button)
        {
            return gamePadStates[padIndex].IsButtonDown(button) && lastGamePadStates[padIndex].IsButtonUp(button);
        } // wasButtonPressed()

        private bool wasButtonOrKeyPressed(Buttons button, Keys key)
        {
            return wasButtonPressed(startPlayerIndex, button) || wasKeyPressed(key);
        } // wasButtonOrKeyPressed()

        private bool isDirectionDown(int direction, GamePadState pad, KeyboardState keyboard)
        {
            return pad.IsButtonDown(DPAD_BUTTONS[direction])
                || pad.IsButtonDown(THUMBSTICK_BUTTONS[direction])
                || keyboard.IsKeyDown(DIRECTION_KEYS[direction]);
        } // isDirectionDown()

        /// <summary>
        /// True on the frame the direction is pressed, then while it is held, again after the
        /// delay and at every interval after that.
        /// </summary>
        private bool wasDirection(int direction, GameTime gameTime)
        {
            if (!isDirectionDown(direction, gamePadStates[startPlayerIndex], keyboardState))
            {
                return false;
            }

            double now = gameTime.TotalGameTime.TotalMilliseconds;
            if (repeatAtMS[direction] < 0)
            {
                repeatAtMS[direction] = now + REPEAT_DELAY_MS;
                return !isDirectionDown(direction, lastGamePadStates[startPlayerIndex], lastKeyboardState);
            }
            if (now >= repeatAtMS[direction])
            {
                repeatAtMS[direction] += REPEAT_INTERVAL_MS;
                return true;
            }
            return false;
        } // wasDirection()
    } // class InputStates
} // namespace FindTeddy
