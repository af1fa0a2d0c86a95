// Stands in for the Unity engine: Unity Ads (never initialized, never ready, shows nothing) and the namespaces
// that files import without using anything from them.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>
		/// Fixed at false here, whereas Unity reports whether Ads initialized and whether the
		/// platform supports them, so every ad path sees Ads as unavailable.
		/// </summary>
		public static bool isInitialized => false;

		public static bool isSupported => false;

		public static bool IsReady(string placementId) { return false; }

		/// <summary>No ad is ever ready: nothing is shown and no result comes.</summary>
		public static void Show(string placementId, ShowOptions showOptions) { }
	}
}

namespace UnityEngine.SceneManagement
{
	internal static class Placeholder { }
}

namespace UnityEngine.SocialPlatforms
{
	internal static class Placeholder { }
}

namespace UnityEngine.Rendering
{
	internal static class Placeholder { }
}
