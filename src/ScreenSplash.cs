/*
 * Runs the splash sequence as three stages. The title slides up, overshoots, then settles down.
 * Four mirrored stars fly out from the centre while spinning. A blinking message then appears, and
 * START creates the player and opens the main menu. update advances the stage one step per call,
 * so the animation speed follows the update rate. In trial mode, music also starts here once
 * content has loaded.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace FindTeddy
{
    class ScreenSplash : ScreenBaseClass
    {
        private static FindTeddyGame game;

        private SplashAnimation splashState;
        /// <summary>
        /// Minimum total game time in milliseconds before START is accepted.
        /// </summary>
        private int splashtimeMS = 5000;

        private Texture2D t2dStar;

        private bool startedSound;

        private string message="Loading...";

        /// <summary>
        /// Title y goes from 580 by -20 until it is below 150, which takes 22 updates and reaches
        /// 140. It then goes by +10 until it is above 244, reaching 250 after 11 more updates.
        /// </summary>
        private float titley = 580;
        private float titley_pos1 = 150, titley_delta1=-20;
        private float titley_pos2 = 244, titley_delta2=+10;
        private bool title_moving_to_pos1 = true;

        /// <summary>
        /// Star offsets start at 0 and grow each update; x and y are mirrored in draw to place four
        /// stars.
        /// </summary>
        private float starcentrey, starcentrex, stary_delta=6;
        private float starx_delta = 10;
        private float starrotate, starrotate_delta=.1f;

        public ScreenSplash(FindTeddyGame ftg)
        {
            game = ftg;
        }
        public void loadContent(ContentManager Content)
        {
            t2dStar = Content.Load<Texture2D>(@"orts\star");
        }

        public override void update(GameTime gameTime, InputStates iss)
        {
            // Only in trial mode, once loading is done, and only once.
            if(!game.IsLoadingContent
                && Guide.IsTrialMode
                && !startedSound)
            {
                game.setSoundLevelsPlayMusic();
                startedSound = true;
            }
            if (splashState == SplashAnimation.TitleMovingOn)
            {
                if (title_moving_to_pos1)
                {
                    titley += titley_delta1;
                    if (titley < titley_pos1) title_moving_to_pos1 = false; 
                }
                else
                {
                    titley += titley_delta2;
                    if (titley > titley_pos2) splashState = SplashAnimation.StarsFlyingOut;
                }
                return;
            }
            if (splashState == SplashAnimation.StarsFlyingOut)
            {
                starcentrey += stary_delta;
                starcentrex += starx_delta;
                starrotate += starrotate_delta;
                // With CentreY 360, this trips after 61 updates: the offset reaches 366, and 366 +
                // 360 passes 720.
                if (starcentrey + game.CentreY > 720) splashState = SplashAnimation.InstructionShowing;
                return;
            }
            if (splashState == SplashAnimation.InstructionShowing)
            {
                // START is ignored until content has loaded and at least 5000 ms of game time have
                // passed, so input cannot skip ahead of loading.
                if (game.IsLoadingContent) return;
                if (gameTime.TotalGameTime.TotalMilliseconds < splashtimeMS) return;
                // The prompt switches from the loading text only after both gates pass.
                message = "Press START";
                if (iss.wasKeyPressed(Keys.Enter) || iss.wasButtonPressed(Buttons.Start))
                {
                    // The controller that pressed Start is stored on the input states and used to
                    // create the player.
                    iss.StartPlayerIndex=iss.whoPressedButton(Buttons.Start);
                    game.createPlayer(iss.StartPlayerIndex);
                    game.moveToScreen("MainMenu");
                }
            }
        }
        public override void draw(GameTime gameTime, SpriteBatch spriteBatch, int offset)
        {
            int starsize = 360;
            if (splashState==SplashAnimation.StarsFlyingOut)
            {
                // The rotation origin is 200, and the rectangle position is shifted by the same
                // 200 to compensate.
                int starhalf = 200;
                Vector2 starorigin = new Vector2(starhalf, starhalf);
                spriteBatch.Draw(t2dStar, new Rectangle(game.CentreX + (int)starcentrex - starsize / 2 + starhalf, game.CentreY + (int)starcentrey - starsize / 2 + starhalf, starsize, starsize), null, Color.White, starrotate, starorigin, SpriteEffects.None, 1f);
                // Negated offsets mirror the stars about the centre, and the left-hand pair spins
                // in the opposite direction.
                spriteBatch.Draw(t2dStar, new Rectangle(game.CentreX - (int)starcentrex - starsize / 2 + starhalf, game.CentreY + (int)starcentrey - starsize / 2 + starhalf, starsize, starsize), null, Color.White, starrotate * -1, starorigin, SpriteEffects.None, 1f);
                spriteBatch.Draw(t2dStar, new Rectangle(game.CentreX + (int)starcentrex - starsize / 2 + starhalf, game.CentreY - (int)starcentrey - starsize / 2 + starhalf, starsize, starsize), null, Color.White, starrotate, starorigin, SpriteEffects.None, 1f);
                spriteBatch.Draw(t2dStar, new Rectangle(game.CentreX - (int)starcentrex - starsize / 2 + starhalf, game.CentreY - (int)starcentrey - starsize / 2 + starhalf, starsize, starsize), null, Color.White, starrotate * -1, starorigin, SpriteEffects.None, 1f);
            }

            // The logo is placed 273 pixels left of centre, and only its x takes the offset.
            spriteBatch.Draw(game.T2DLogo, new Vector2(game.CentreX - 273 + offset, titley), Color.White);
            if (splashState == SplashAnimation.InstructionShowing)
            {
                // Time is cut into 600 ms slots, and the message shows in two of every three, so
                // it is visible for 1200 ms and hidden for 600 ms.
                if ((int)(gameTime.TotalGameTime.TotalMilliseconds / 600) % 3 != 0)
                {
                    DrawHelper.drawStringCentreXY(spriteBatch, game.Font, message, game.CentreX + offset, game.CentreY + 125, Color.White);
                }
            }
        }
    }
}
