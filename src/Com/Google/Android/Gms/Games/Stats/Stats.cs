using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
  /// <summary>
  /// Loads player statistics through a Google API client, returning a pending result.
  /// </summary>
  public interface Stats
  {
    ///loadPlayerStats
    /// <returns>The player stats.</returns>
    /// <param name="arg_GoogleApiClient_1">Arg google API client 1.</param>
    /// <param name="arg_bool_2">If set to <c>true</c> arg bool 2.</param>
    PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
  }

  /// <summary>
  /// Result type whose payload is the player statistics.
  /// </summary>
  public interface Stats_LoadPlayerStatsResult : Result
  {
    /// <returns>The player stats.</returns>
    PlayerStats getPlayerStats();
  }
}
