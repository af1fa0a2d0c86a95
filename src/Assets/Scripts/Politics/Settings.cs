using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Politics
{
    /// <summary>
    /// Keeps the user's settings in Data and stores them in one file under the persistent data
    /// path. Set applies them to the engine.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Get settings.
        /// </summary>
        internal static _Data Data;

        /// <value>Platform frame rate.</value>
        internal static int frameRate
        {
            // Reading this property also sets vSyncCount, so it changes QualitySettings as a side
            // effect. Data must be assigned before it is read.
            get {
                if (Data.Battery == true)
                {
                    QualitySettings.vSyncCount = 1;
                    return 60;
                }
                else 
                {
                    QualitySettings.vSyncCount = 1;
                    return 60;
                }
            }
        }

        /// <summary>
        /// Set default resolution for Desktop Platform.
        /// </summary>
        internal static void DefaultResolution()
        {
            Screen.SetResolution(600, 800, false);
        }

        /// <summary>
        /// Apply the data to engine.
        /// </summary>
        internal static void Set()
        {
            // A raycast budget of 0 turns off particle collision raycasts. maxQueuedFrames limits
            // how many frames the CPU can queue ahead of the GPU.
            QualitySettings.particleRaycastBudget = 0;
            QualitySettings.maxQueuedFrames = 2;
            Application.targetFrameRate = frameRate;
            Application.runInBackground = false;

            // Application.genuine is only checked where the platform supports the check. A build
            // that is not genuine is only logged and keeps running.
            if (Application.genuineCheckAvailable == true && Application.genuine == false)
            {
                Log.ERROR("Application isn't genuine");
            }

            if (Data.Quality == true)
            {
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
                QualitySettings.antiAliasing = 2;
            }
            else
            {
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
                QualitySettings.antiAliasing = 0;
            }

            // Every call ends in a save, so applying settings also writes them back with the
            // current version and build.
            Save();
        }

        /// <summary>
        /// Save the data to the persistent directory.
        /// </summary>
        internal static void Save()
        {
            // Path and Main.Build are resolved here, on the calling thread, because Unity's
            // Application and LayerMask APIs are meant for the main thread.
            string path = Path;

            // Stamped before writing so the next Load can compare the stored Version with
            // settingsVersion.
            Data.Version = Main.settingsVersion;
            Data.Build = Main.Build;

            // The lambda reads the static Data when it runs, so it writes whatever Data holds at
            // that moment.
            _Thread.Run(() =>
            {
                FileStream file;

                // File.Create creates a missing file or truncates an existing one, so either
                // branch replaces the whole content.
                if (File.Exists(path))
                {
                    file = File.Create(path);
                }
                else
                {
                    file = File.Create(path);
                }

                // The finally block releases the file even when serialization throws.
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
        /// Load the data from persistent directory.
        /// </summary>
        internal static void Load()
        {
            // A missing file, a file that cannot be read, and an older Version all end with a new
            // _Data holding the defaults.
            if (File.Exists(Path))
            {
                FileStream file = null;

                try
                {
                    file = File.Open(Path, FileMode.Open);

                    // The cast throws if the file holds another type; the catch below turns that
                    // into a reset.
                    Data = (_Data)Engine.Formatter.Deserialize(file);

                    // A Version equal to or higher than settingsVersion is kept as loaded.
                    if (Data.Version < Main.settingsVersion)
                    {
                        Log.WARNING("SETTINGS TRIGGER RESET");
                        Data = new _Data();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including corrupt content, is logged with its text, and the
                    // settings start from defaults.
                    Log.WARNING("SETTINGS RESET | " + ex);
                    Data = new _Data();
                }
                finally
                {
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

            // Runs on every path, so defaults created here are applied and written to disk at
            // once.
            Set();
            // Main.Mono must be assigned before Load. The download runs afterwards as a coroutine.
            Main.Mono.StartCoroutine(Blacklist());
        }

        /// <summary>
        /// Delete the savegame. This operation cannot be reverted.
        /// </summary>
        public static void Delete()
        {
            // Only the file is removed; Data in memory is unchanged, and the next Save creates the
            // file again.
            if (File.Exists(Path))
            {
                File.Delete(Path);
            }
        }

        /// <summary>
        /// Each downloaded line is a marker character followed by an entry. "+abc" adds "abc" to
        /// Data.Genuine and "-abc" removes it.
        /// </summary>
        private static IEnumerator Blacklist()
        {
            string url = "http://www.selrevia.example/lawsofcivilization/Blacklist.txt";

            WWW www = new WWW(url);
            yield return www;

            // When the response text is empty, nothing is changed or saved.
            if (www.text != string.Empty)
            {
                string[] lines = www.text.Split('\n');

                foreach (var item in lines)
                {
                    // At least two characters must follow the marker, so "+a" is ignored.
                    if (item.Length > 2)
                    {
                        string content = item.Remove(0, 1);

                        if (item[0] == '+')
                        {
                            // Adds only entries not already present, so the list holds no
                            // duplicates from this source.
                            if (!Data.Genuine.Any(x => x == content))
                            {
                                Data.Genuine.Add(content);
                                continue;
                            }
                        }
                        if (item[0] == '-')
                        {
                            if (Data.Genuine.Any(x => x == content))
                            {
                                // Removes every copy of the entry.
                                Data.Genuine.RemoveAll(x => x == content);
                                continue;
                            }
                        }
                    }
                }

                // Saves once after all lines are processed, whether or not any line changed the
                // list.
                Save();
            }

            yield break;
        }

        internal static string Path { get { return Application.persistentDataPath + "/settings" + Main.settingsExtension; } }

        /// <summary>
        /// These fields make up the stored file. Load falls back to defaults when a stored file
        /// fails to deserialize or has an older Version.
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
            /// Battery saving mode.
            /// </summary>
            public bool Battery;

            /// <summary>
            /// User interface.
            /// </summary>
            public bool Fullscreen;

            /// <summary>
            /// Setting up some effects.
            /// </summary>
            public bool Quality = true;

            /// <summary>
            /// Enabling several sound effects.
            /// </summary>
            public bool Sound = true;

            /// <summary>
            /// Enabling several vibration effects while return Task or other stuff.
            /// </summary>
            public bool Vibration = true;

            /// <summary>
            /// If true, AutoSave system is activated.
            /// </summary>
            public bool AutoSave = true;

            /// <summary>
            /// Selected language index.
            /// </summary>
            public int Language;

            /// <summary>
            /// Last Standard saga with medium difficulty and automatic settings.
            /// </summary>
            public Instance._Data Standard;

            /// <summary>
            /// Last Advanced saga with medium difficulty and manual settings.
            /// </summary>
            public Instance._Data Advanced;

            /// <summary>
            /// If true, shows tutorial windows.
            /// </summary>
            public bool Help = true;

            /// <summary>
            /// If true, tutorial not repeat.
            /// </summary>
            public bool Tutorial;

            /// <summary>
            /// Various indexes for messages not yet applicated.
            /// </summary>
            public List<int> Messages;

            /// <summary>
            /// Various destinations links.
            /// </summary>
            public string[] Links;

            /// <summary>
            /// Rate us months trigger.
            /// </summary>
            public int Rate = 180;

            public List<int> Hints;

            public List<int> Ads;

            /// <summary>
            /// Applications are genuine.
            /// </summary>
            public List<string> Genuine;

            /// <summary>
            /// List of achievements.
            /// </summary>
            public List<List<int>> Achievements;

            /// <summary>
            /// Creates every collection, so fresh defaults never hold a null list or array.
            /// </summary>
            public _Data()
            {
                this.Standard = new Instance._Data(Instance._Mode.Standard);
                this.Advanced = new Instance._Data(Instance._Mode.Advanced);

                this.Messages = new List<int>();
                this.Hints = new List<int>();
                // Ads always starts with two entries: Engine.currentDay at creation time, then
                // zero.
                this.Ads = new List<int> { Engine.currentDay, 0 };

                // Links starts with a single entry.
                this.Links = new string[]
                {
				    Main.discordUrl,
                };

                this.Genuine = new List<string>();

                this.Achievements = new List<List<int>>();
            }
        }
    }
}
