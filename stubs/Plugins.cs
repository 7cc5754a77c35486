// Stand-ins for the plug-ins the game's scripts use, not the plug-ins themselves: the Unity Ads and
// Heyzap ad SDKs (an ad that is shown is printed as "ad ..."), the touch controls of the player
// object, and the Google Mobile Ads and RAIN AI namespaces, which the scripts import and never call.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		static bool initialized;
		public static void Initialize(string appId) => initialized = true;
		public static bool IsReady() => initialized;
		public static void Show() => Console.WriteLine("ad Unity Ads");
	}
}

namespace Heyzap {
	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;
		public static void start(string publisherId, int options) { }
	}

	public static class HZVideoAd {
		static bool fetched;
		public static void fetch() => fetched = true;
		public static bool IsAvailable() => fetched;

		public static void Show() {
			fetched = false;
			Console.WriteLine("ad Heyzap video");
		}
	}

	public static class HZInterstitialAd {
		public static void fetch() { }
	}
}

// A namespace is only seen by another assembly through a type in it.
namespace GoogleMobileAds.Api { class Imported { } }
namespace RAIN.Action { class Imported { } }
namespace RAIN.Motion { class Imported { } }
namespace RAIN.Serialization { class Imported { } }
namespace RAIN.Core { class Imported { } }

/// <summary>The touch controls on the player object (tagged CF-FPP); only enabled is used.</summary>
public class TouchController : UnityEngine.MonoBehaviour { }
