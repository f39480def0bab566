// Stand-in for Microsoft.Xna.Framework.GamerServices, the console's Xbox LIVE gamer services:
// sign-in, the marketplace and its trial licence, and the guide overlay. Nobody signs in on
// this machine, the marketplace sells nothing and the game is always the trial.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public static class Guide
    {
        private static bool isTrialMode = true;

        /// <summary>
        /// The licence check: unpaid, so always the trial. Only a test's own call sets it.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return isTrialMode; }
            internal set { isTrialMode = value; }
        }

        /// <summary>
        /// There is no guide overlay.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// The store sells nothing here, so the game stays the trial.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        /// <summary>
        /// Chooses the one storage device at once and calls back with the completed result.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            StorageDeviceResult result = new StorageDeviceResult(new StorageDevice(), state);
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((StorageDeviceResult)result).Device;
        }

        private class StorageDeviceResult : IAsyncResult
        {
            private StorageDevice device;
            private object state;

            public StorageDeviceResult(StorageDevice d, object s)
            {
                device = d;
                state = s;
            }

            public StorageDevice Device { get { return device; } }

            public object AsyncState { get { return state; } }

            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }

            public bool CompletedSynchronously { get { return true; } }

            public bool IsCompleted { get { return true; } }
        }
    }

    public abstract class Gamer
    {
        private static List<SignedInGamer> signedInGamers = new List<SignedInGamer>();

        /// <summary>
        /// Nobody signs in on this machine, so it is empty unless a test adds a gamer.
        /// </summary>
        public static List<SignedInGamer> SignedInGamers
        {
            get { return signedInGamers; }
        }

        public string Gamertag { get; internal set; }
    }

    public class SignedInGamer : Gamer
    {
        private GamerPrivileges privileges = new GamerPrivileges();
        private GamerProfile profile = new GamerProfile();

        internal SignedInGamer(string gamertag, PlayerIndex playerIndex, Texture2D gamerPicture)
        {
            Gamertag = gamertag;
            PlayerIndex = playerIndex;
            profile.GamerPicture = gamerPicture;
        }

        public PlayerIndex PlayerIndex { get; private set; }

        public bool IsSignedInToLive { get; internal set; }

        public GamerPrivileges Privileges { get { return privileges; } }

        public GamerProfile GetProfile()
        {
            return profile;
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; internal set; }
    }

    public class GamerProfile
    {
        public Texture2D GamerPicture { get; internal set; }
    }
}
