/*
 * Holds the running game and the list of saved games in static fields and moves both between
 * memory, disk and the load screen. The accessors from World to Year read through Data, so they
 * need a running game. Update serializes a game to its own file through Engine.Formatter and keeps
 * Saves and the load screen in step by ID. Load rebuilds Saves from the save folder and skips any
 * file that fails to read. Saves exists only after Load or DeleteAll, so one of them must run
 * before Update or Delete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Politics
{
    /// <summary>
    /// The running game and the saved games.
    /// </summary>
    public static class Instance
    {
        /// <summary>
        /// Data of the running game.
        /// </summary>
        internal static _Data Data;

        /// <summary>
        /// Saved games found in the persistent directory.
        /// </summary>
        internal static List<_Data> Saves;

        /// <summary>
        /// Running turn, null when the player can act.
        /// </summary>
        internal static IEnumerator RTurn;

        /// <summary>
        /// Running calendar animation.
        /// </summary>
        internal static IEnumerator RCalendar;

        /// <value>Limits of the start year.</value>
        internal const int minYear = 1950;
        internal const int maxYear = 2050;

        internal static _World World { get { return Data.World; } }
        /// <summary>
        /// Null when no country has the stored ID; Party passes that null on instead of throwing.
        /// </summary>
        internal static _Country Country { get { return World.Countries.Find(x => x.ID == Data.CountryID); } }
        internal static _Party Party { get { return Country?.Parties.Find(x => x.ID == Data.PartyID); } }
        internal static UIGame Game { get { return Lib.UI.Game; } }
        internal static _Difficulty Difficulty { get { return Data.Difficulty; } }

        internal static int Turn { get { return Data.Turn; } }
        internal static int Week { get { return Data.Week; } }
        internal static int Year { get { return Data.Year; } }

        public enum _Mode { Standard, Advanced, Random, Tutorial, Benchmark }

        public enum _Type { Auto }

        public enum _CompleteType { Victory, Defeat, Failure }

        /// <summary>
        /// Save the running game.
        /// </summary>
        internal static void Save(_Type type)
        {
            // _Type has only Auto, so any other case would save unconditionally.
            switch (type)
            {
                case _Type.Auto:
                    // An automatic save is skipped when autosave is off in the settings or the
                    // game is a benchmark run.
                    if (!Settings.Data.AutoSave || Data.Mode == _Mode.Benchmark) return;
                    break;
            }

            Update(Data);
        }

        /// <summary>
        /// Write the game to its file and to the saved games.
        /// </summary>
        internal static void Update(_Data data)
        {
            // Stamped before serializing, so the file and the in-memory copy hold the same time
            // and build.
            data.LastDateTime = DateTime.Now;
            data.LastBuild = Main.Build;

            // Does nothing when the folder already exists, so the first save also creates it.
            Directory.CreateDirectory(Path);

            // File.Create replaces any existing file at this path, so saving again overwrites the
            // previous state.
            FileStream file = File.Create(data.Directory);
            try
            {
                Engine.Formatter.Serialize(file, data);
            }
            finally
            {
                file.Dispose();
                file.Close();
            }

            // Matched by ID, not by reference, so an older copy of the same game read from disk is
            // replaced instead of listed twice.
            int index = Saves.FindIndex(x => x.ID == data.ID);

            if (index < 0)
            {
                Saves.Add(data);
            }
            else
            {
                Saves[index] = data;
            }

            // The load screen follows the same rule: an existing row for this ID is refreshed,
            // otherwise a new row is added.
            if (Lib.UI.Loadgame.Elements.Any(x => x.Data.ID == data.ID))
            {
                Lib.UI.Loadgame.RefreshElement(data);
            }
            else
            {
                Lib.UI.Loadgame.Create(data);
            }
        }

        /// <summary>
        /// Load the saved games from persistent directory.
        /// </summary>
        internal static void Load()
        {
            // Reset first, so calling Load again never duplicates entries.
            Saves = new List<_Data>();

            // With no save folder yet, Saves stays empty instead of throwing.
            if (!Directory.Exists(Path)) return;

            foreach (string path in Directory.GetFiles(Path, "*" + Main.gameExtension))
            {
                // Declared outside the try so the finally block can close it; it stays null when
                // File.Open throws.
                FileStream file = null;

                try
                {
                    file = File.Open(path, FileMode.Open);

                    _Data data = (_Data)Engine.Formatter.Deserialize(file);
                    // Overwritten with the path the file was actually read from, so later Update
                    // and Delete target that same file even if it was moved.
                    data.Directory = path;

                    Saves.Add(data);
                }
                catch (Exception ex)
                {
                    // A corrupt or incompatible file is logged and skipped, so one bad save cannot
                    // block the others from loading.
                    Log.WARNING("SAVEGAME SKIPPED | " + ex);
                }
                finally
                {
                    if (file != null)
                    {
                        file.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Leave the running game.
        /// </summary>
        internal static void Reset()
        {
            if (RTurn != null) Main.Mono.StopCoroutine(RTurn);
            if (RCalendar != null) Main.Mono.StopCoroutine(RCalendar);

            // Set to null after stopping, because a null RTurn is what marks the player as able to
            // act.
            RTurn = null;
            RCalendar = null;

            Game.CloseWindows();

            Data = null;
        }

        /// <summary>
        /// Delete a savegame. This operation cannot be reverted.
        /// </summary>
        internal static void Delete(_Data data)
        {
            // Checked first, so deleting a game that was never written to disk only removes it
            // from the list.
            if (File.Exists(data.Directory))
            {
                File.Delete(data.Directory);
            }

            // This does not remove the load screen's row for the game.
            Saves.RemoveAll(x => x.ID == data.ID);
        }

        /// <summary>
        /// Delete all the savegames. This operation cannot be reverted.
        /// </summary>
        public static void DeleteAll()
        {
            if (Directory.Exists(Path))
            {
                foreach (string path in Directory.GetFiles(Path, "*" + Main.gameExtension))
                {
                    File.Delete(path);
                }
            }

            Saves = new List<_Data>();
            // Elements may be null before the load screen has built its list; the null-conditional
            // calls then do nothing.
            Lib.UI.Loadgame.Elements?.ForEach(x => UnityEngine.Object.Destroy(x.gameObject));
            Lib.UI.Loadgame.Elements?.Clear();
        }

        internal static string Path { get { return Application.persistentDataPath + Main.saveDirectory; } }

        [Serializable]
        public class _Data
        {
            public enum _StartVoters { Auto, Custom }

            /// <summary>
            /// Identifier of the savegame.
            /// </summary>
            public int ID;

            public _Mode Mode;

            public int CountryID;

            public int PartyID;

            public int startYear;

            public int startWeek;

            /// <summary>
            /// Research speed.
            /// </summary>
            public int Speed;

            public _StartVoters startPercentage;

            public int startPercentageValue;

            public _Difficulty Difficulty;

            public bool sandbox;

            public bool allResearches;

            public bool disableEvents;

            /// <summary>
            /// Victory missions.
            /// </summary>
            public List<int> Missions;

            /// <summary>
            /// Current turn, from 1.
            /// </summary>
            public int Turn;

            public _World World;

            public DateTime LastDateTime;

            /// <summary>
            /// Path of the savegame.
            /// </summary>
            public string Directory;

            /// <summary>
            /// Build which started the game.
            /// </summary>
            public int Build;

            /// <summary>
            /// Build which saved the game last.
            /// </summary>
            public int LastBuild;

            public bool complete;

            public bool completeContinue;

            public _CompleteType completeType;

            public int completeID;

            public int completeTurn;

            /// <summary>
            /// Turn counts from 1, so subtracting 1 first makes turn 1 week 1 of year 1; with W
            /// weeks a year, turn W + 1 gives week 1 of year 2.
            /// </summary>
            internal int Week { get { return (Turn - 1) % _Year.WeekNumber + 1; } }

            internal int Year { get { return (Turn - 1) / _Year.WeekNumber + 1; } }

            public _Data(_Mode mode)
            {
                this.Mode = mode;

                switch (mode)
                {
                    case _Mode.Random:
                        // Random mode picks any country, then any party of that country, so the
                        // pair is always consistent.
                        this.CountryID = Lib.Countries.Keys.Random();
                        this.PartyID = Lib.Parties.Where(x => x.Country.ID == CountryID).Random().ID;
                        break;
                    default:
                        // Other modes start with the first country and its first party; First
                        // throws if the country has no party.
                        this.CountryID = Lib.Countries.Keys.First();
                        this.PartyID = Lib.Parties.First(x => x.Country.ID == CountryID).ID;
                        break;
                }

                switch (mode)
                {
                    case _Mode.Advanced:
                        // Only Advanced mode lets the player set the starting vote share; the
                        // other modes compute it.
                        this.startPercentage = _StartVoters.Custom;
                        break;
                    default:
                        this.startPercentage = _StartVoters.Auto;
                        break;
                }

                this.startYear = 2018;
                this.startWeek = 1;
                this.startPercentageValue = 5;
                this.Difficulty = new _Difficulty(_Difficulty._Main.M4);
                // Starts with exactly one mission: the victory mission with the lowest Order.
                this.Missions = new List<int> { Lib.Missions.Values.Where(x => x.Type == _Mission._Type.Victory).OrderBy(x => x.Order).First().ID };
                this.Turn = 1;
            }

            /// <summary>
            /// End the game.
            /// </summary>
            internal void Complete(_CompleteType type, int id)
            {
                if (!complete)
                {
                    // Statistics are counted only on the first completion; a Failure falls into
                    // the default branch and counts as a lost game, like a Defeat.
                    switch (type)
                    {
                        case _CompleteType.Victory: Statistics.Data.GamesWon++; break;
                        default: Statistics.Data.GameFail++; break;
                    }
                }

                // A defeat ends a game continued after victory or failure too: only View is left.
                if (type == _CompleteType.Defeat)
                    completeContinue = false;

                // A later call overwrites the type, ID and turn, so these always describe the most
                // recent ending.
                complete = true;
                completeType = type;
                completeID = id;
                completeTurn = Turn;
            }
        }
    }
}
