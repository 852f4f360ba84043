// Stand-in for Xbox LIVE gamer services (Microsoft.Xna.Framework.GamerServices), which MonoGame
// does not have: the Guide, signed-in profiles, the marketplace and the message box. There is no
// LIVE here: the sign-in signs a local profile in, and the game stays in trial mode.
using System;
using System.Collections.Generic;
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

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string Gamertag { get; internal set; }
    }

    public class SignedInGamerCollection
    {
        private readonly SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers[(int)index]; }
            internal set { gamers[(int)index] = value; }
        }
    }

    public class GamerPrivileges
    {
        // A local profile is not on LIVE: it may neither buy nor play online.
        public bool AllowPurchaseContent { get; }
        public bool AllowOnlineSessions { get; }
    }

    public class SignedInGamer : Gamer
    {
        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        public PlayerIndex PlayerIndex { get; internal set; }
        public bool IsSignedInToLive { get; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();

        internal static void SignIn(SignedInGamer gamer)
        {
            SignedInGamers[gamer.PlayerIndex] = gamer;
            SignedIn?.Invoke(null, new SignedInEventArgs(gamer));
        }

        internal static void SignOut(SignedInGamer gamer)
        {
            SignedInGamers[gamer.PlayerIndex] = null;
            SignedOut?.Invoke(null, new SignedOutEventArgs(gamer));
        }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; }
    }

    public enum MessageBoxIcon
    {
        Alert
    }

    public class GuideAlreadyVisibleException : Exception
    {
    }

    public static class Guide
    {
        // The purchase check stays in force: unpaid unless a test sets it.
        public static bool IsTrialMode { get; internal set; } = true;

        public static bool IsVisible
        {
            get { return false; }
        }

        // Signs a local (not LIVE) profile in on the first pad, named for the system's user.
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            SignedInGamer.SignIn(new SignedInGamer { Gamertag = Environment.UserName, PlayerIndex = PlayerIndex.One });
        }

        // No marketplace here: no purchase is completed.
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine(title + ": " + text);
            IAsyncResult result = new CompletedResult(null, state);
            callback?.Invoke(result);
            return result;
        }
    }
}
