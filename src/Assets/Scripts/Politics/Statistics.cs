/*
 * Keeps the player's lifetime statistics in one static _Data object that Load reads from a file
 * under the persistent data path and Save writes back. Data stays null until Load assigns it, so
 * Load has to run before anything reads it. Save stamps the current statistics version and build
 * number on the data. Load replaces any file that fails to deserialize, or that has a version
 * lower than Main.statisticsVersion, with fresh empty totals. _Element keeps per-id counters, and
 * its First property names the favourite country and ideology.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;

namespace Politics
{
    public static class Statistics
    {
        internal static _Data Data;

        /// <summary>
        /// Load the data from persistent directory.
        /// </summary>
        internal static void Load()
        {
            // Each of the three paths ends with Data set: a missing file, a failed read and an
            // outdated file all give a new _Data with zero totals.
            if (File.Exists(Path))
            {
                FileStream file = null;

                try
                {
                    file = File.Open(Path, FileMode.Open);

                    Data = (_Data)Engine.Formatter.Deserialize(file);

                    // Main.statisticsVersion is 3, so a file saved with Version 2 is logged and
                    // replaced. A file with an equal or higher version is kept.
                    if (Data.Version < Main.statisticsVersion)
                    {
                        Log.WARNING("STATISTICS TRIGGER RESET");
                        Data = new _Data();
                    }
                }
                catch (Exception ex)
                {
                    Log.WARNING("STATISTICS RESET | " + ex);
                    Data = new _Data();
                }
                finally
                {
                    // File.Open can throw before file is assigned, so the null check stops the
                    // finally block from failing on top of the caught error.
                    if (file != null)
                    {
                        file.Close();
                    }
                }
            }
            else
            {
                Data = new _Data();
            }
        }

        /// <summary>
        /// Save the data to the persistent directory.
        /// </summary>
        internal static void Save()
        {
            // The path is read here, outside the delegate given to _Thread.Run, and the version
            // and build are stamped before the write is handed over.
            string path = Path;

            Data.Version = Main.statisticsVersion;
            Data.Build = Main.Build;

            _Thread.Run(() =>
            {
                FileStream file;

                // Both branches call File.Create, which makes a new file or truncates an existing
                // one, so each save fully replaces the previous contents.
                if (File.Exists(path))
                {
                    file = File.Create(path);
                }
                else
                {
                    file = File.Create(path);
                }

                try
                {
                    Engine.Formatter.Serialize(file, Data);
                }
                finally
                {
                    file.Dispose();
                    file.Close();
                }
            });
        }

        /// <summary>
        /// Delete the savegame. This operation cannot be reverted.
        /// </summary>
        public static void Delete()
        {
            // Only the file is removed; the Data already in memory stays as it is until the next
            // Load.
            if (File.Exists(Path))
            {
                File.Delete(Path);
            }
        }

        /// <summary>
        /// Resolves to the persistent data path plus "/statistics.locstatistics".
        /// </summary>
        internal static string Path { get { return Application.persistentDataPath + "/statistics" + Main.statisticsExtension; } }

        /// <summary>
        /// Serializable lets the formatter write the whole object graph, including the two _Element
        /// tallies, which are also marked Serializable.
        /// </summary>
        [Serializable]
        public class _Data
        {
            /// <summary>
            /// Version for this class. Using this value is possible delete old users
            /// datas.
            /// </summary>
            public int Version;

            /// <summary>
            /// Build version for debug.
            /// </summary>
            public int Build;

            /// <summary>
            /// Total turns played.
            /// </summary>
            public long Turns;

            /// <summary>
            /// Most turns played in a single saga.
            /// </summary>
            public long MaxTurns;

            /// <summary>
            /// Number of saga started.
            /// </summary>
            public int Games;

            /// <summary>
            /// Number of saga won.
            /// </summary>
            public int GamesWon;

            /// <summary>
            /// Number of lose saga.
            /// </summary>
            public int GameFail;

            /// <summary>
            /// Number of laws approved.
            /// </summary>
            public long LawsApproved;

            /// <summary>
            /// Number of laws rejected.
            /// </summary>
            public long LawsRejected;

            /// <summary>
            /// Max points earn.
            /// </summary>
            public int MaxPoints;

            public int MaxPopulation;

            public int MaxHappiness;

            public int MaxBudget;

            /// <summary>
            /// Gamedata for a difficulty.
            /// </summary>
            public List<int> Difficulties;

            /// <summary>
            /// Running tally per country id; the favourite is read through First.
            /// </summary>
            public _Element FavouriteCountry;

            public _Element FavouriteIdeology;

            public long MoneySpent;

            public long BlackMoneySpent;

            public float MaxVoters;

            /// <summary>
            /// A new instance starts with Version 0 and empty tallies; Save sets the real version
            /// before writing.
            /// </summary>
            public _Data()
            {
                this.FavouriteCountry = new _Element();
                this.FavouriteIdeology = new _Element();
                this.Difficulties = new List<int>();
            }

            [OnDeserializing()]
            private void SetCountryRegionDefault(StreamingContext sc)
            {
            }
        }

        [Serializable]
        public class _Element
        {
            /// <summary>
            /// Each inner list is a pair: index 0 holds the id and index 1 holds its count.
            /// </summary>
            private List<List<int>> Elements;

            public _Element()
            {
                this.Elements = new List<List<int>>();
            }

            /// <summary>
            /// Adds to an existing count, or appends a new pair. Example: Add(4, 1) then Add(4, 2)
            /// leaves the pair [4, 3].
            /// </summary>
            internal void Add(int id, int add)
            {
                if (Elements.Any(x => x[0] == id))
                {
                    List<int> element = Elements.Find(x => x[0] == id);
                    element[1] = element[1] + add;
                    return;
                }
                else
                {
                    Elements.Add(new List<int> { id, add });
                    return;
                }
            }

            internal void Remove(int id, int remove)
            {
                if (Elements.Any(x => x[0] == id))
                {
                    // Subtraction only happens while the count is above zero, and nothing limits
                    // it at zero. A count of 1 with remove 3 becomes -2, and a count of 0 is left
                    // unchanged.
                    if (Elements.Find(x => x[0] == id)[1] > 0)
                    {
                        List<int> element = Elements.Find(x => x[0] == id);
                        element[1] = element[1] - remove;
                        return;
                    }
                }
                else
                {
                    // An unknown id is recorded with count 0 and nothing is subtracted.
                    Elements.Add(new List<int> { id, 0 });
                    return;
                }
            }

            internal int First
            {
                get
                {
                    if (Elements.Count > 0)
                    {
                        // OrderByDescending is stable, so ties go to the pair inserted first. With
                        // [[2,5],[7,5],[3,1]], the result is 2. An empty list returns 0.
                        return Elements.OrderByDescending(x => x[1]).FirstOrDefault()[0];
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
    }
}
