// Stand-in for the Google Play Games plug-in (GooglePlayGames.*): empty declarations of the types that the
// interface files in src/GooglePlayGames name, just enough to compile.
namespace GooglePlayGames
{
	public interface TokenClient { }
}

namespace GooglePlayGames.Android
{
	// A type so that the namespace (named by src's using directives) exists.
	public class AndroidClient { }
}

namespace GooglePlayGames.OurUtils
{
	// A type so that the namespace (named by src's using directives) exists.
	public static class Misc { }
}

namespace GooglePlayGames.Native.PInvoke
{
	public abstract class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration { }

	public enum CommonStatusCodes { }

	public enum ResponseStatus { }

	public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }

	public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails { }
}
