/*
 * Declares a callback that receives a typed result once a call finishes.
 */
namespace Com.Google.Android.Gms.Common.Api {
    public interface ResultCallback<R> where R : Result
    {
        void onResult(R result);
    }
}
