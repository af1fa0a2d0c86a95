/*
 * Holds the game's translatable text and loads it from the XML file of the chosen language.
 * _LanguageData describes each playable language and points at its XML TextAsset. Language.Load
 * picks the language from Settings, deserializes that file into the nested _Data tree and makes it
 * Current. Each nested class carries English defaults in its field initializers, so text is
 * readable before any file loads and for any tag a file leaves out. The static accessors read the
 * shared Data tree at call time, so they reflect the latest Load.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace Politics
{
    /// <summary>
    /// Data of a playable language.
    /// </summary>
    public class _LanguageData : _Data
    {
        public string Code;
        public Sprite Sprite;
        /// <summary>
        /// Holds the XML text that Load deserializes into Language._Data. An empty file leaves the
        /// texts already in Data in place.
        /// </summary>
        public TextAsset File;
        /// <summary>
        /// Supplies the fonts; Language.Bold reads the Bold font from the Current language's
        /// Script.
        /// </summary>
        public _FontData Script;
        public int Percentage;
    }

    /// <summary>
    /// Static holder for the active language and its texts. Every accessor reads the one shared
    /// Data instance, which Load replaces wholesale.
    /// </summary>
    public static class Language
    {
        /// <summary>
        /// Selected language by default.
        /// </summary>
        internal static _LanguageData Current;

        /// <summary>
        /// Inside Language, _Data means the nested class below, not the Politics._Data base that
        /// _LanguageData derives from. It starts as a fresh instance so the English defaults work
        /// before Load runs.
        /// </summary>
        static _Data Data = new _Data();

        /// <summary>
        /// This is the root of the XML document. XmlSerializer builds it through its parameterless
        /// constructor and then overwrites only the members present in the file, so each field
        /// initializer below is the fallback for a missing element.
        /// </summary>
        [System.Serializable]
        public class _Data
        {
            /// <summary>
            /// One entry of the Version array. The empty-string defaults keep missing tags from
            /// leaving nulls.
            /// </summary>
            [System.Serializable]
            public class _Version
            {
                public string Version = string.Empty;

                public string Date = string.Empty;

                /// <summary>
                /// Name of the author with effective contributions.
                /// </summary>
                public string Author = string.Empty;

                public string Email = string.Empty;
            }

            public _Version[] Version;

            /// <summary>
            /// Short interface words, one public field per label. The field name is the XML element
            /// name, so renaming a field stops it matching existing language files, and the English
            /// default appears instead.
            /// </summary>
            [System.Serializable]
            public class _System
            {
                public string Absences = "Absences";
                public string Abolish = "Abolish";
                public string Acceptance = "Acceptance";
                public string Achievements = "Achievements";
                public string Acronym = "Acronym";
                public string Activists = "Activists";
                public string Action = "Action";
                public string Adults = "Adults";
                public string Advanced = "Advanced";
                public string Age = "Age";
                public string Amendment = "Amendment";
                public string Approve = "Approve";
                public string Assassinate = "Assassinate";
                public string Back = "Back";
                public string Benchmark = "Benchmark";
                public string Black = "Black";
                public string Blog = "Blog";
                public string Budget = "Budget";
                public string Buy = "Buy";
                public string BuyVote = "Buy vote";
                public string BuyPartyVote = "Buy party vote";
                public string Cancel = "Cancel";
                public string Cantons = "Cantons";
                public string Chancellor = "Chancellor";
                public string Change = "Change";
                public string Changes = "Changes";
                public string ChangeLaw = "Change law";
                public string Children = "Children";
                public string Color = "Color";
                public string Commemorate = "Commemorate";
                public string Constitution = "Constitution";
                public string Corruption = "Corruption";
                public string Cost = "Cost";
                public string Contributors = "Contributors";
                public string Credits = "Credits";
                public string Decline = "Decline";
                public string Democracy = "Democracy";
                public string Difficulty = "Difficulty";
                public string Donate = "Donate";
                public string Duration = "Duration";
                public string Elections = "Elections";
                public string EnterText = "Enter text...";
                public string Event = "Event";
                public string Events = "Events";
                public string Exit = "Exit";
                public string Experience = "Experience";
                public string Failure = "Failure";
                public string Fast = "Fast";
                public string Feedback = "Feedback";
                public string Fire = "Fire";
                public string Fix = "Fix";
                public string Followers = "Followers";
                public string Founded = "Founded";
                public string Fullscreen = "Fullscreen";
                public string Fundraise = "Fundraise";
                public string GameOver = "Game over";
                public string Happiness = "Happiness";
                public string HighQuality = "High Quality";
                public string Hints = "Hints";
                public string Ideology = "Ideology";
                public string Ideologies = "Ideologies";
                public string Interview = "Interview";
                public string Interviews = "Interviews";
                public string Keep = "Keep";
                public string Language = "Language";
                public string Later = "Later";
                public string Lawmaker = "Lawmaker";
                public string Lawmakers = "Lawmakers";
                public string Law = "Law";
                public string Laws = "Laws";
                public string Leader = "Leader";
                public string LifeExpectancy = "Life expectancy";
                public string LoadGame = "Load Game";
                public string Loans = "Loans";
                public string Loyalty = "Loyalty";
                public string LowPowerMode = "Low power mode";
                public string Media = "Media";
                public string Member = "Member";
                public string Members = "Members";
                public string Man = "Man";
                public string Messages = "Messages";
                public string Missions = "Missions";
                public string Money = "Money";
                public string Name = "Name";
                public string Nation = "Nation";
                public string Nations = "Nations";
                public string NewGame = "New Game";
                public string NewLaw = "New law";
                /// <summary>
                /// The field name and its English value differ here; files match on the element
                /// name News, not on the displayed text.
                /// </summary>
                public string News = "What's new?";
                public string Normal = "Normal";
                public string Party = "Party";
                public string Parties = "Parties";
                public string Pause = "Pause";
                public string Points = "Points";
                public string Poll = "Poll";
                public string Popularity = "Popularity";
                public string Population = "Population";
                public string President = "President";
                public string Prevention = "Prevention";
                public string Question = "Question";
                public string Random = "Random";
                public string Rank = "Rank";
                public string Referendum = "Referendum";
                public string Regions = "Regions";
                public string Relations = "Relations";
                public string RemoveLaw = "Remove law";
                public string Research = "Research";
                public string Researches = "Researches";
                public string Reset = "Reset";
                public string Resume = "Resume";
                public string Reward = "Reward";
                public string Sandbox = "Sandbox";
                public string Scandals = "Scandals";
                public string Send = "Send";
                public string Settings = "Settings";
                public string Size = "Size";
                public string Slow = "Slow";
                public string Sort = "Sort";
                public string Sound = "Sound";
                public string Speed = "Speed";
                public string Standard = "Standard";
                public string Start = "Start";
                public string Statistics = "Statistics";
                public string States = "States";
                public string Steal = "Steal";
                public string Threshold = "Threshold";
                public string Time = "Time";
                public string Turnout = "Turnout";
                public string Tutorial = "Tutorial";
                public string Unlock = "Unlock";
                public string Update = "Update";
                public string Veto = "Veto";
                public string Vibration = "Vibration";
                public string Victory = "Victory";
                public string View = "View";
                public string Voters = "Voters";
                public string Wash = "Wash";
                public string Withdraw = "Withdraw";
                public string Woman = "Woman";
                public string World = "World";
                public string Yearbook = "Yearbook";
            }

            /// <summary>
            /// Longer sentences and statistics labels, deserialized by element name in the same way
            /// as _System.
            /// </summary>
            [System.Serializable]
            public class _Description
            {
                public string AllResearches = "All researches";
                public string AverageAge = "Average Age";
                public string AverageDifficulty = "Average difficulty";
                public string BlackMoneySpent = "Black money spent";
                public string CustomParties = "Custom parties";
                public string CustomizeParty = "Customize party";
                public string FavouriteCountry = "Favourite country";
                public string FavouriteIdeology = "Favourite ideology";
                public string Feedback = "Report a bug or send us critics and suggestions to improve the game";
                public string GamesPlayed = "Game played";
                public string GamesWon = "Games won";
                public string GamesLost = "Games lost";
                /// <summary>
                /// GoalBudget, GoalCitizens and GoalPoints begin with a space, so text placed
                /// before them needs no trailing space. GoalMoney is a full sentence on its own.
                /// </summary>
                public string GoalBudget = " decleared bankruptcy";
                public string GoalCitizens = " has not enough citizens anymore";
                public string GoalMoney = "Your party has no more money";
                public string GoalPoints = " won the game";
                public string HighestBudget = "Highest budget";
                public string HighestHappiness = "Highest happiness";
                public string HighestPopulation = "Highest population";
                public string Highscore = "Highscore";
                public string LongestGame = "Longest game";
                public string MostVoters = "Most voters";
                public string MoneySpent = "Money spent";
                public string NewInterview = "New interview";
                public string NewEvent = "New event";
                public string NewPoll = "New poll";
                public string PoliticalParties = "Political parties";
                public string Rate = "Rate this game";
                public string Review = "If you are having a good time with our political simulation game, please consider to leave a review/rate on the store. Doing this could potentially raise the popularity of such games and help us a lot. Would be great to gather enough resources to work on a sequel, possibly with ministers, world map, war and economic trade. Thank you for your time!!";
                public string SelectCountry = "Select country";
                public string SelectLanguage = "Select language";
                public string SelectParty = "Select party";
                public string SelectTime = "Select time";
                public string SelectVictoryCondition = "Select victory condition";
                public string StartAt = "Start at";
                public string Thanks = "Thanks to all friends out there for supporting development and making this political simulation game possible !!";
                public string TotalTurns = "Total turns";
                public string Unlock = "Unlock $i4.1 the premium edition to support development and new content updates";
                /// <summary>
                /// Characteristics and valid functions included in the paid version.
                /// </summary>
                public string[] Features = new string[] { "Unlock all playable countries", "Unlock all parties and customizations", "Unlock all gameplay elements", "Remove annoying ads", "Help to fund our next game" };
                /// <summary>
                /// Array fields are read as a list of child elements. A file that supplies this
                /// element replaces the whole default array rather than merging with it.
                /// </summary>
                public string[] CorruptedFiles = new string[] { "Warning, some game files have been corrupted :(", "Please update to latest available version." };
            }

            #region Texts by country.

            /// <summary>
            /// Created eagerly so System and Description are never null, even when a file omits
            /// these sections.
            /// </summary>
            public _System System = new _System();
            public _Description Description = new _Description();

            /// <summary>
            /// Language name of the countries.
            /// </summary>
            public string[] Countries;

            // Laws
            [System.Serializable]
            public class Law
            {
                /// <summary>
                /// Name and description of one law; Language.Laws exposes the array of these
                /// entries.
                /// </summary>
                public string Name;
                public string Description;

                /// <summary>
                /// XmlSerializer needs the parameterless constructor; the two-argument one lets
                /// code build entries directly.
                /// </summary>
                public Law() { }
                public Law(string n, string d) 
                {
                    Name = n;

                    Description = d; 
                }
            }

            /// <summary>
            /// Starts empty rather than null, so Laws.Length can be read before a file provides
            /// entries. Events, Polls and Missions below start empty the same way.
            /// </summary>
            public Law[] Laws = new Law[0];

            // Ideologies
            [System.Serializable]
            public class Ideology : Base
            {
                /// <summary>
                /// Ideology, Poll, Mission and Message share Base's Elements array and differ only
                /// in their size constant, which is 2, 1, 2 and 3 respectively.
                /// </summary>
                public const int size = 2;
            }
            public Ideology[] Ideologies;

            // Parameters
            public string[] Parameters;

            // Events
            [System.Serializable]
            public class Event
            {
                /// <summary>
                /// Holds one name with an array of descriptions, where a law has a single
                /// description.
                /// </summary>
                public string Name;
                public string[] Descriptions;

                public Event() { }
                public Event(string n, string[] descriptions)
                {
                    Name = n;
                    Descriptions = descriptions;
                }
            }
            public Event[] Events = new Event[0];

            // Polls
            [System.Serializable]
            public class Poll : Base
            {
                public const int size = 1;
            }
            public Poll[] Polls = new Poll[0];

            // Researches
            public string[] Researches;

            // Banks
            public string[] Banks;

            // Missions
            [System.Serializable]
            public class Mission : Base
            {
                public const int size = 2;
            }
            public Mission[] Missions = new Mission[0];

            // Amendments
            public string[] Amendments;

            // Hints
            public string[] Hints;

            // Tutorials
            public string[] Tutorials;

            // Messages
            [System.Serializable]
            public class Message : Base
            {
                public const int size = 3;
            }
            /// <summary>
            /// Has no initializer, unlike Polls and Missions, so it stays null until a file
            /// provides it.
            /// </summary>
            public Message[] Messages;

            /// <summary>
            /// Abstract base that gives the derived entry types one string array, Elements. Being
            /// abstract, it is never created on its own.
            /// </summary>
            public abstract class Base
            {
                public string[] Elements;
            }

            #endregion
        }

        #region Properties
        /// <summary>
        /// Reads through Current, which stays null until Load has run, so using Bold earlier
        /// dereferences null.
        /// </summary>
        internal static Font Bold => Current.Script.Bold;
        #endregion

        #region Text values loaded from file
        /// <summary>
        /// Each accessor reads Data at call time. A reference taken before a later Load keeps
        /// pointing at the old language's object.
        /// </summary>
        public static _Data._System System => Data.System;
        public static _Data._Description Description => Data.Description;
        /// <summary>
        /// Null until a loaded file supplies it. The same holds for Ideologies, Parameters,
        /// Researches, Banks, Amendments, Hints, Tutorials and Messages below, as well as Version.
        /// </summary>
        public static string[] Countries => Data.Countries;
        public static _Data.Law[] Laws => Data.Laws;
        public static _Data.Ideology[] Ideologies => Data.Ideologies;
        public static string[] Parameters => Data.Parameters;
        public static _Data.Event[] Events => Data.Events;
        public static _Data.Poll[] Polls => Data.Polls;
        public static string[] Researches => Data.Researches;
        public static string[] Banks => Data.Banks;
        public static _Data.Mission[] Missions => Data.Missions;
        public static string[] Amendments => Data.Amendments;
        public static string[] Hints => Data.Hints;
        public static string[] Tutorials => Data.Tutorials;
        public static _Data.Message[] Messages => Data.Messages;
        #endregion

        /// <summary>
        /// List with all available languages.
        /// </summary>
        public static System.Collections.Generic.List<_LanguageData> Languages => Lib.Languages.ToList();

        /// <summary>
        /// Resolves the saved language ID, reads that language's XML over the current texts and
        /// sets Current. Lib.Languages must contain the chosen ID: List.Find returns null
        /// otherwise, and lang.File is then dereferenced.
        /// </summary>
        public static void Load()
        {
            // Zero means no language has been chosen yet. It is set to 1 before the lookup so that
            // Find has a target.
            if (Settings.Data.Language == 0)
            {
                // In the editor the choice is made silently. In a build, the main UI is hidden and
                // the language list shown, while ID 1 still loads as the provisional language.
                if (Application.isEditor)
                    Settings.Data.Language = 1;
                else
                {
                    Settings.Data.Language = 1;
                    Lib.UI.Main.gameObject.SetActive(false);
                    Lib.UI.Languages.gameObject.SetActive(true);
                }
            }

            _LanguageData lang = Languages.Find(x => x.ID == Settings.Data.Language);
            string s = lang.File.text;
            // An empty file skips deserialization and leaves Data as it was: the built-in defaults
            // on a first load, or the previous language's texts on a later one.
            if(s.ToString() != string.Empty)
                Data = (_Data)Deserialize(s);

            // Set only after Data is replaced, so Current and the texts match once Load returns.
            Current = lang;
        }

        /// <summary>
        /// Deserialize *.XML file and return object. 
        /// </summary>
        public static object Deserialize(string s)
        {
            // Builds the whole _Data tree from the string: text to UTF-8 bytes, bytes to an
            // XmlReader, reader to XmlSerializer.
            XmlSerializer serializer = new XmlSerializer(typeof(_Data));
            MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(s));
            // Any DOCTYPE is skipped and no XmlResolver is set, so no external resource is fetched
            // while reading.
            XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            // Returns object, which Load casts to Language._Data. Malformed XML makes
            // XmlSerializer throw, and Load lets that exception through.
            return serializer.Deserialize(XmlReader.Create(memoryStream, readerSettings));
        }

        /// <summary>
        /// Encodes the text as UTF-8 bytes for the MemoryStream. GetBytes writes no byte-order
        /// mark.
        /// </summary>
        public static byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] byteArray = encoding.GetBytes(pXmlString);

            return byteArray;
        }
    }
}
