/*
 * Keeps an ordered queue of dialog messages in which only the head is drawn and responds to input.
 * Callers either append to the end or push to the front, and wrong-guess messages always go to the
 * front. update reads the A and B buttons for the head: Continue and FailedGuess messages close on
 * A, while YesNo records Yes or No before closing. Closing stops the message's sound, plays a
 * selection cue and removes it, exposing the next message.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace FindTeddy
{
    public class DialogMessages
    {
        /// <summary>
        /// Static, so every instance shares the game passed to the most recent constructor call;
        /// drawNextMessage hands it to each message it draws.
        /// </summary>
        private static FindTeddyGame game;
        /// <summary>
        /// Index 0 is the message on screen; list order is display order.
        /// </summary>
        private List<DialogMessage> messagesToShow = new List<DialogMessage>();

        public DialogMessages(FindTeddyGame ftg)
        {
            game = ftg;
        } // DialogMessages()

        public DialogMessage addMessageAtEnd(string line1, string line2, DialogType dt)
        {
            DialogMessage newDialog = new DialogMessage(line1, line2, dt);
            messagesToShow.Add(newDialog);
            return newDialog;
        } // addMessageAtEnd()

        public DialogMessage addMessageAtEnd(string line1, string line2, DialogType dt, Sound s)
        {
            DialogMessage newDialog = new DialogMessage(line1, line2, dt, s);
            messagesToShow.Add(newDialog);
            return newDialog;
        } // addMessageAtEnd()

        /// <summary>
        /// Inserting at index 0 makes the new message the one shown next, ahead of everything
        /// queued, including a message already on screen.
        /// </summary>
        public DialogMessage addMessageAtStart(string line1, string line2, DialogType dt)
        {
            DialogMessage newDialog = new DialogMessage(line1, line2, dt);
            messagesToShow.Insert(0, newDialog);
            return newDialog;
        } // addMessageAtStart()

        public DialogMessage addMessageAtStart(string line1, string line2, DialogType dt, Sound s)
        {
            DialogMessage newDialog = new DialogMessage(line1, line2, dt, s);
            messagesToShow.Insert(0, newDialog);
            return newDialog;
        } // addMessageAtStart()

        /// <summary>
        /// Goes to the front like addMessageAtStart, but returns nothing.
        /// </summary>
        public void addWrongGuessMessage(Teddy t, TeddyItem c)
        {
            DialogMessage newDialog = new DialogMessage(t, c);
            messagesToShow.Insert(0, newDialog);
        } // addWrongGuessMessage()

        public void removeMessage(DialogMessage dm)
        {
            messagesToShow.Remove(dm);
        } // removeMessage()

        public bool isMessageToShow()
        {
            return (messagesToShow.Count > 0);
        } // isMessageToShow()

        public void update(GameTime gameTime, InputStates iss)
        {
            // Requires at least one queued message, because the indexer throws
            // ArgumentOutOfRangeException on an empty list; isMessageToShow reports whether a call
            // is valid.
            DialogMessage dm = messagesToShow[0];

            // Dialog types other than these three ignore input here and stay at the head.
            if (dm.DialogType == DialogType.Continue || dm.DialogType == DialogType.FailedGuess)
            {
                if (iss.wasA())
                {
                    clearMessage(dm);
                }
            } // DialogType.Continue or DialogType.FailedGuess
            else if (dm.DialogType == DialogType.YesNo)
            {     
                if (iss.wasA())
                {
                    // The result is set before removal so that a holder of the returned
                    // DialogMessage can read it afterwards.
                    dm.DialogResult = DialogResult.Yes;
                    clearMessage(dm);
                }
                else if (iss.wasB())
                {
                    dm.DialogResult = DialogResult.No;
                    clearMessage(dm);
                }
            } // DialogType.YesNo
        } // update()

        private void clearMessage(DialogMessage dm)
        {
            dm.stopSound();
            SoundManager.playCue(Sound.SelectA);
            // RemoveAt(0) matches dm because update always passes messagesToShow[0].
            messagesToShow.RemoveAt(0);
        } // clearMessage()

        public void drawNextMessage(SpriteBatch spriteBatch)
        {
            // Unlike update, drawing tolerates an empty queue.
            if (messagesToShow.Count == 0)
            {
                return;
            }

            DialogMessage dm = messagesToShow[0];
            dm.draw(spriteBatch, game);
        } // drawNextMessage()

    } // class DialogMessages
} // namespace FindTeddy
