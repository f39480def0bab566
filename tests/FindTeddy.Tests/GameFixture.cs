using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace FindTeddy.Tests
{
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// One real FindTeddyGame shared by the tests: initialized, its content loaded, and taken past
    /// the splash by Enter. MonoGame's graphics belong to the thread that made them, so the game
    /// lives on a thread of its own and each test runs there through run().
    /// </summary>
    public class GameFixture : IDisposable
    {
        private static BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// MonoGame's run loop follows each Tick with this, which does the graphics work that
        /// other threads (the game's content loader) queue for the game's thread.
        /// </summary>
        private static MethodInfo RUN_QUEUED_WORK = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", ANY);

        private BlockingCollection<Action> work = new BlockingCollection<Action>();
        private TimeSpan clock = TimeSpan.FromSeconds(10);

        public FindTeddyGame Game;
        public string SaveFolder = Path.Combine(Path.GetTempPath(), "FindTeddyTests-" + Guid.NewGuid());

        public GameFixture()
        {
            Thread thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.Start();

            StorageDevice.RootFolder = SaveFolder;
            run(() =>
            {
                Game = new FindTeddyGame();
                Game.IsFixedTimeStep = false;
                Game.RunOneFrame();
                tickUntil(() => !Game.IsLoadingContent && get(Screen, "splashState").Equals(SplashAnimation.InstructionShowing));
                frame(Keys.Enter);
                settle();
            });
        }

        public void Dispose()
        {
            work.CompleteAdding();
            if (Directory.Exists(SaveFolder))
            {
                Directory.Delete(SaveFolder, true);
            }
        }

        /// <summary>
        /// Runs a test body on the game's thread and rethrows what it threw.
        /// </summary>
        public void run(Action body)
        {
            ExceptionDispatchInfo failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        body();
                    }
                    catch (Exception e)
                    {
                        failure = ExceptionDispatchInfo.Capture(e);
                    }
                    done.Set();
                });
                done.Wait();
            }
            failure?.Throw();
        }

        /// <summary>
        /// The game run as the full game for the body, then the trial again.
        /// </summary>
        public void fullGame(Action body)
        {
            Guide.IsTrialMode = false;
            try
            {
                body();
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        public static object get(object o, string name)
        {
            for (Type t = o as Type ?? o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, ANY);
                if (field != null)
                {
                    return field.GetValue(o is Type ? null : o);
                }
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static void set(object o, string name, object value)
        {
            o.GetType().GetField(name, ANY).SetValue(o, value);
        }

        public object Screen { get { return get(Game, "currentScreen"); } }

        public InputStates Input { get { return (InputStates)get(Game, "inputStates"); } }

        public GameTime Time { get { return new GameTime(clock, TimeSpan.FromTicks(166667)); } }

        /// <summary>
        /// One frame of input as FindTeddyGame.Update hands it on: to the dialog shown, else to
        /// the current screen.
        /// </summary>
        public void frame(KeyboardState keyboard, params GamePadState[] pads)
        {
            clock += TimeSpan.FromTicks(166667);
            GamePadState[] p = new GamePadState[4];
            pads.CopyTo(p, 0);
            Input.updateStates(keyboard, p[0], p[1], p[2], p[3]);
            if (Game.DialogMessages.isMessageToShow())
            {
                Game.DialogMessages.update(Time, Input);
            }
            else
            {
                ((ScreenBaseClass)Screen).update(Time, Input);
            }
        }

        public void frame(params Keys[] keys)
        {
            frame(new KeyboardState(keys));
        }

        /// <summary>
        /// Each key down for a frame and up the next.
        /// </summary>
        public void press(params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                frame(key);
                frame();
            }
        }

        /// <summary>
        /// One whole frame of the running game, update and draw.
        /// </summary>
        public void tick()
        {
            Game.Tick();
            RUN_QUEUED_WORK.Invoke(null, null);
        }

        public void tickUntil(Func<bool> done)
        {
            for (int i = 0; i < 3000 && !done(); i++)
            {
                tick();
            }
            Assert.True(done());
        }

        /// <summary>
        /// Lets a slide between screens finish.
        /// </summary>
        public void settle()
        {
            tickUntil(() => get(Game, "nextScreen") == null);
        }

        public void toScreen(string name)
        {
            Game.moveToScreen(name);
            settle();
        }

        /// <summary>
        /// Waits for the game's own load or save thread.
        /// </summary>
        public static void waitFor(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        public string SavedFile { get { return Path.Combine(SaveFolder, "FindTeddy", "saveddata.xml"); } }

        /// <summary>
        /// Waits for the game's save thread to write saveddata.xml, and reads it.
        /// </summary>
        public SavedData waitForSavedFile()
        {
            waitFor(() => Messages.Count == 0 && File.Exists(SavedFile));
            using (FileStream stream = File.OpenRead(SavedFile))
            {
                return (SavedData)new XmlSerializer(typeof(SavedData)).Deserialize(stream);
            }
        }

        public IList Messages { get { return (IList)get(Game.DialogMessages, "messagesToShow"); } }

        /// <summary>
        /// The first line of the dialog shown, or null when none is.
        /// </summary>
        public string TopMessage
        {
            get
            {
                IList messages = Messages;
                return messages.Count == 0 ? null : (string)get(messages[0], "line1");
            }
        }
    }
}
