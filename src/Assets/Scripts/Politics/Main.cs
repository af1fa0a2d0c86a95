using UnityEngine;

namespace Politics
{
    /// <summary>
	/// This class contains general information about the game and the status.
	/// </summary>
    public static class Main
    {
        /// <summary>
        /// Behaviour used to run coroutines from static code.
        /// </summary>
        internal static MonoBehaviour Mono;

        /// <summary>
        /// Reference to the game engine.
        /// </summary>
        internal static Engine Engine;

        /// <value>Describe the stage of the development.</value>
        public enum _Status { Alpha, Beta, Release };
        /// <summary>
        /// Unlike the constants around it, this can be changed at runtime.
        /// </summary>
        public static _Status Status = _Status.Release;

        public const string name = "Laws of Civilization";
        public const string release = "15.November.2018";

        public const string developer = "Obnerix Zalterel";
        public const string company = "SelreVia";
        public const string copyright = "SelreVia © 2019";
        public const string vat = "IT00000000000";
        public const string email = "support@selrevia.example";
        public const string homepage = "www.selrevia.example";

        public const string homepageUrl = "http://www.selrevia.example";
        public const string twitterUrl = "https://twitter.com/SelreVia";
        public const string facebookUrl = "https://www.facebook.com/SelreVia";
        public const string discordUrl = "https://discord.gg/invite";
        public const string slidedbUrl = "http://www.slidedb.com/games/laws-of-civilization";
        public const string indiedbUrl = "http://www.indiedb.com/games/laws-of-civilization";

        /// <summary>
        /// The leading and trailing slashes are part of the value, so it can be joined to a base
        /// path and a file name without adding separators.
        /// </summary>
        public const string saveDirectory = "/Saves/";
        public const string languageDirectory = "/Languages/";
        /// <summary>
        /// Each extension includes its dot; Settings.Path appends settingsExtension directly after
        /// "/settings".
        /// </summary>
        public const string gameExtension = ".locgame";
        public const string settingsExtension = ".locsettings";
        public const string statisticsExtension = ".locstatistics";
        public const string partiesExtension = ".locparty";
        public const string versionExtension = ".locv";

        /// <value>Enables analytics.</value>
        internal const bool analytics = true;

        /// <summary>
        /// This is the current version of the game. Down this code version 
        /// reset is trigger.
        /// </summary>
        public const int settingsVersion = 7;
        /// <summary>
        /// Settings.Load and Statistics.Load replace a stored file whose Version is lower than
        /// settingsVersion or statisticsVersion with defaults, so raising either one discards that
        /// data for every existing user.
        /// </summary>
        public const int statisticsVersion = 3;
        public const int partiesVersion = 7;
        public const int savegameVersion = 7;
        public const int resetVersion = 20;

        /// <value>The Unity version number.</value>
        public static string Version
        {
            get { return Application.version; }
        }

        /// <value>The Unity build number.</value>
        public static int Build
        {
            // The build number is read from the name of layer 10, so that layer must be named with
            // an integer. Otherwise int.Parse throws every time this is read.
            get { return int.Parse(LayerMask.LayerToName(10)); }
        }

        /// <value>The full version string.</value>
        public static string FullVersion
        {
            // For example, Version "1.2" with build 45 gives "1.2.45".
            get { return Version + "." + Build; }
        }
        
        /// <value>Path to changelog file.</value>
        public static string changelogUrl
        {
            get { return "http://www.selrevia.example/lawsofcivilization/android/Changelog.txt"; }
        }

        /// <summary>
        /// Open the full version on Play Store.
        /// </summary>
        public static void OpenFull()
        {
            Application.OpenURL("market://details?id=com.ObnerixZalterel.LawsofCivilization");
        }

        /// <summary>
        /// Open the lite version on Play Store.
        /// </summary>
        public static void OpenLite()
        {
            Application.OpenURL("market://details?id=com.SelreVia.LawsofCivilization");
        }

        /// <summary>
        /// Previous scene to go when press back button.
        /// </summary>
        internal static string previousScene = string.Empty;
    }
}
