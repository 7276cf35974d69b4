// Stands in for the engine's social API (UnityEngine.Social, UnityEngine.SocialPlatforms) as the
// games-services plug-in serves it: sign-in, achievement unlocks and the achievement screen.
using System;
using System.Collections.Generic;
using GooglePlayGames;
using StandIn;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// The player signed in on this device.
    /// </summary>
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    /// <summary>
    /// Sign-in succeeds once PlayGamesPlatform.Activate has run. Reports and the achievement
    /// screen need a signed-in player; without one they do nothing and answer false.
    /// </summary>
    public static class Social
    {
        static LocalUser user = new LocalUser();
        static readonly HashSet<string> unlocked = new HashSet<string>();

        public static ILocalUser localUser
        {
            get { return user; }
        }

        /// <summary>
        /// Progress 100 or more unlocks the achievement; the player sees the first unlock only.
        /// </summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool success = user.authenticated;
            if (success && progress >= 100.0 && unlocked.Add(achievementID))
            {
                Recorded.Add("achievement", "unlocked " + achievementID);
            }
            if (callback != null)
            {
                callback(success);
            }
        }

        public static void ShowAchievementsUI()
        {
            if (user.authenticated)
            {
                Recorded.Add("achievement", "screen shown");
            }
        }

        /// <summary>
        /// Signs the player out and forgets the unlocks (PlayGamesPlatform.Reset, for tests).
        /// </summary>
        internal static void Reset()
        {
            user = new LocalUser();
            unlocked.Clear();
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                if (PlayGamesPlatform.activated && !authenticated)
                {
                    authenticated = true;
                    Recorded.Add("achievement", "signed in");
                }
                if (callback != null)
                {
                    callback(authenticated);
                }
            }
        }
    }
}
