// Stand-in support, not part of the engine: the list of what the stand-ins did in place of the
// real engine and services (sounds, ads, purchases, achievements, URLs), for the example to print
// and the tests to read.
using System.Collections.Generic;

namespace StandIn
{
    /// <summary>
    /// What the player would have seen or heard outside the game's own screens, in order.
    /// </summary>
    public static class Recorded
    {
        public static readonly List<string> events = new List<string>();

        /// <summary>
        /// Adds one line, "kind: what", e.g. "sound: Start" or "url: mailto:...".
        /// </summary>
        public static void Add(string kind, string what)
        {
            events.Add(kind + ": " + what);
        }

        public static bool Has(string kind, string what)
        {
            return events.Contains(kind + ": " + what);
        }

        public static void Clear()
        {
            events.Clear();
        }
    }
}
