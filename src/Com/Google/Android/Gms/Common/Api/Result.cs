/*
 * Declares a result type whose only member reports its status.
 */
namespace Com.Google.Android.Gms.Common.Api
{
  public interface Result
  {
    /// <returns>The status.</returns>
    Status getStatus();
  }
}
