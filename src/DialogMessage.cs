/*
 * Holds one modal message of one or two text lines and draws it as a centred box over a dimmed
 * screen, with button prompts chosen by its DialogType. The constructors fix the text, type and an
 * optional sound cue; the failed-guess constructor also keeps a Teddy and a clue item, which are
 * drawn side by side above the text. Each draw call first tries to start the cue, which plays at
 * most once, and stopSound drops the cue for good. DialogResult starts as AwaitingInput and is
 * changed from outside through its public setter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace FindTeddy
{
    public class DialogMessage
    {
        public DialogType DialogType { get { return dialogType; } }

        public DialogResult DialogResult { get { return dialogResult; } set { dialogResult = value; } }

        private DialogType dialogType;
        private string line1;
        private string line2;
        /// <summary>
        /// Every constructor sets this to AwaitingInput and nothing in this class changes it, so
        /// callers record the answer through the DialogResult setter.
        /// </summary>
        private DialogResult dialogResult;
        /// <summary>
        /// Set only by the failed-guess constructor, and draw reads it and clue only when the type
        /// is FailedGuess.
        /// </summary>
        private Teddy teddy;
        private TeddyItem clue;

        Cue cue;
        /// <summary>
        /// Lets playSound start the cue only once, even though draw calls it every frame.
        /// </summary>
        bool cueStarted;

        public DialogMessage(string s1, string s2, DialogType dt)
        {
            line1 = s1;
            line2 = s2;
            dialogType = dt;
            cue = null;
            cueStarted = false;
            dialogResult = DialogResult.AwaitingInput;
        }

        public DialogMessage(string s1, string s2, DialogType dt, Sound sound)
        {
            line1 = s1;
            line2 = s2;
            dialogType = dt;
            cue = SoundManager.getCue(sound);
            cueStarted = false;
            dialogResult = DialogResult.AwaitingInput;
        }

        /// <summary>
        /// Builds the fixed "does not match" message with the wrong-guess sound. line2 stays null,
        /// so only one text line is drawn.
        /// </summary>
        public DialogMessage(Teddy t, TeddyItem c)
        {
            line1 = "does not match";
            line2 = null;
            dialogType = DialogType.FailedGuess;
            cue = SoundManager.getCue(Sound.WrongGuess);
            cueStarted = false;
            dialogResult = DialogResult.AwaitingInput;
            teddy = t;
            clue = c;
        }

        public static void loadContent(ContentManager Content)
        {
        }

        public void playSound()
        {
            if (cue == null)
            {
                return;
            }
            if (cueStarted)
            {
                return;
            }
            cue.Play();
            cueStarted = true;
        }

        public void stopSound()
        {
            if (cue == null)
            {
                return;
            }
            if (cue.IsPlaying)
            {
                cue.Stop(AudioStopOptions.Immediate);
            }
            // Clearing the cue makes later playSound calls return early, so a stopped message
            // stays silent if it is drawn again.
            cue = null;
        }

        public void draw(SpriteBatch spriteBatch, FindTeddyGame game)
        {
            playSound();

            spriteBatch.Draw(
                game.T2DWhite,
                new Rectangle(game.ViewportX, game.ViewportY, game.ViewportWidth, game.ViewportHeight),
                new Color(Color.Black, 0.3f));

            // The row count is the text lines plus room for the footer: Continue adds 2, YesNo
            // adds 3 for two buttons, and FailedGuess adds 4 for the pictures and one button. Any
            // other type adds nothing.
            int lines = 1;
            if (line2 != null)
            {
                lines++;
            }
            if (dialogType == DialogType.Continue)
            {
                lines = lines + 2;
            }
            if (dialogType == DialogType.YesNo)
            {
                lines = lines + 3;
            }
            if (dialogType == DialogType.FailedGuess)
            {
                lines = lines + 4;
            }

            // For example, YesNo with two text lines gives lines = 5, so height = 5*40+30 = 230.
            int height = lines * 40 + 30;
            int width = (int)game.Font.MeasureString(line1).X;
            if (line2 != null)
            {
                int width2 = (int)game.Font.MeasureString(line2).X;
                if (width2 > width)
                {
                    width = width2;
                }
            }

            // Adds 20 pixels of padding on each side. FailedGuess adds 288 more, so the teddy and
            // clue pictures fit beside the text.
            width = width + 40;
            if (dialogType == DialogType.FailedGuess)
            {
                width = width + 288;
            }

            int centreX = game.CentreX;
            int centreY = game.CentreY;

            DrawHelper.drawBorderedArea(
                spriteBatch,
                centreX - width / 2, centreY - height / 2,
                width, height,
                Color.Black);

            // From here centreY is the running y position of the next item, starting 10 pixels
            // below the top of the box.
            centreY = centreY - height / 2 + 10;

            if (dialogType == DialogType.FailedGuess)
            {
                centreY = centreY + 10;
                // The teddy sits left of centre and the clue right of it, each 131 pixels wide.
                // The 50-pixel step below keeps the text under them.
                int xt = centreX - 258;
                int xc = centreX + 128;
                int w = 131;

                teddy.draw(spriteBatch, game.Font, xt, centreY, w, false);
                Teddy.drawTeddyItem(spriteBatch, clue, xc, centreY, w);
                centreY = centreY + 50;
            }

            Vector2 dims;

            dims = game.Font.MeasureString(line1);
            spriteBatch.DrawString(
                game.Font, line1,
                new Vector2(centreX - dims.X/2, centreY), Color.White);
            centreY = centreY + 44;

            if (line2 != null)
            {
                dims = game.Font.MeasureString(line2);
                spriteBatch.DrawString(
                    game.Font, line2,
                    new Vector2(centreX - dims.X/2, centreY), Color.White);
                centreY = centreY + 44;
            }

            // Leaves a gap before the button prompts; FailedGuess gets a further 30 pixels to
            // clear its taller layout.
            centreY = centreY + 30;

            if (dialogType == DialogType.FailedGuess)
            {
                centreY = centreY + 30;
            }

            if (dialogType == DialogType.Continue || dialogType == DialogType.FailedGuess)
            {
                DrawHelper.drawButtonStringCentreXY(spriteBatch, game.Font, game.T2DButtonA,
                    "to continue", centreX, centreY, Color.White);
            }

            // No is drawn 50 pixels under Yes. Types other than Continue, YesNo and FailedGuess
            // draw no button prompt at all.
            if (dialogType == DialogType.YesNo)
            {
                DrawHelper.drawButtonStringCentreXY(spriteBatch, game.Font, game.T2DButtonA,
                    "Yes", centreX, centreY, Color.White);
                centreY = centreY + 50;
                DrawHelper.drawButtonStringCentreXY(spriteBatch, game.Font, game.T2DButtonB,
                    "No ", centreX, centreY, Color.White);
            }
        }
    }
}
