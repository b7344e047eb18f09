// Stand-in declarations of the Google Play services types that src/Com/Google/Android/Gms names;
// nothing calls them.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }

	public class GoogleApiClient { }

	public interface PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject { }
}
