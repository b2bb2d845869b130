// Stand-in for the Google Play services Java bindings (Com.Google.Android.Gms.*) bundled with the Play Games
// plug-in: empty declarations of the types that the interface files in src/Com name, just enough to compile.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }

	public class GoogleApiClient { }

	public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface PlayerStats { }

	public class Stats_LoadPlayerStatsResultObject { }
}
