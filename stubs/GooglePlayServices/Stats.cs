// Stands in for Google Play services' player statistics (Com.Google.Android.Gms.Games.Stats): only
// the result class src/Com names; nothing calls it.
namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// The loaded player statistics. It does not implement Stats_LoadPlayerStatsResult, which is
    /// declared in src/Com, out of this assembly's sight.
    /// </summary>
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
