/*
 * Declares a callback that receives a finished result of type R, where R must implement Result.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Common.Api
{
  public interface ResultCallback<R> where R : Result
  {
    /// <param name="arg_Result_1">Arg Result 1.</param>
    void onResult(R arg_Result_1);
  }
}
