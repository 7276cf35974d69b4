// Stands in for the games-services plug-in (GooglePlayGames): its activation as the platform
// behind UnityEngine.Social, and incremental achievements, whose steps the service counts.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static readonly Dictionary<string, int> stepCounts = new Dictionary<string, int>();

        internal static bool activated;

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>
        /// For tests to read: the steps counted so far, by achievement id.
        /// </summary>
        public static IReadOnlyDictionary<string, int> steps
        {
            get { return stepCounts; }
        }

        PlayGamesPlatform()
        {
        }

        /// <summary>
        /// Makes this plug-in the platform behind UnityEngine.Social, so that sign-in can succeed.
        /// </summary>
        public static void Activate()
        {
            activated = true;
        }

        /// <summary>
        /// For tests: not activated, signed out, no steps and no unlocks.
        /// </summary>
        public static void Reset()
        {
            activated = false;
            stepCounts.Clear();
            Social.Reset();
        }

        /// <summary>
        /// Adds steps to the achievement's count; needs a signed-in player, else answers false.
        /// </summary>
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            bool success = Social.localUser.authenticated;
            if (success)
            {
                int count;
                stepCounts.TryGetValue(achievementID, out count);
                stepCounts[achievementID] = count + steps;
                Recorded.Add("achievement", "incremented " + achievementID + " to " + (count + steps));
            }
            if (callback != null)
            {
                callback(success);
            }
        }
    }
}
