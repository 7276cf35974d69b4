// Stands in for Google Play services' common API (Com.Google.Android.Gms.Common.Api): only the
// declarations src/Com names; nothing calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class GoogleApiClient
    {
    }

    /// <summary>
    /// A result still to come. R should be a Result, but Result is declared in src/Com, which this
    /// assembly cannot see, so R is left unconstrained.
    /// </summary>
    public interface PendingResult<R>
    {
    }
}
