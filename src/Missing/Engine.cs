/*
 * Scene root component: on Awake it registers itself in Main, takes its inspector groups into Lib
 * and reads the content, then loads version, statistics, settings, parties, the saved instance and
 * language before building the UI. NewGame turns chosen data into a fresh numbered game with a new
 * world and its first mission. LoadGame replaces Instance.Data with a binary-deserialized save
 * file. The static Formatter is shared with DeepClone, and the Benchmark list feeds the derived
 * average, min, max and score.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Politics
{
    /// <summary>
    /// Root of the scene: it starts the program, new games and saved games.
    /// </summary>
    public class Engine : MonoBehaviour
    {
        public Lib._UI Windows;
        public Lib._Prefab Prefabs;
        public Lib._Sprite Sprites;
        public Lib._Audio Sounds;

        public EventSystem EventSystem;
        public TextAsset Changelog;
        public Transform CountryDirectory;

        /// <summary>
        /// Serializer of the files in the persistent directory.
        /// </summary>
        internal static IFormatter Formatter = new BinaryFormatter();

        /// <value>Number of the current day.</value>
        internal static int currentDay { get { return (DateTime.Today - DateTime.MinValue).Days; } }

        /// <summary>
        /// Last turn durations in milliseconds, the newest first.
        /// </summary>
        internal static List<int> Benchmark = new List<int>();
        internal static TimeSpan BenchmarkTurn;

        /// <summary>
        /// An empty Benchmark gives 0 for these three rather than letting Average, Min or Max throw
        /// on an empty sequence.
        /// </summary>
        internal static float BenchmarkAverage { get { return Benchmark.Count > 0 ? (float)Benchmark.Average() : 0F; } }
        internal static float BenchmarkMin { get { return Benchmark.Count > 0 ? Benchmark.Min() : 0F; } }
        internal static float BenchmarkMax { get { return Benchmark.Count > 0 ? Benchmark.Max() : 0F; } }
        /// <summary>
        /// The score is 100000 divided by the average turn in milliseconds: an average of 50 ms
        /// scores 2000, and it is 0 when there is no average.
        /// </summary>
        internal static int BenchmarkScore { get { return BenchmarkAverage > 0F ? (int)(100000F / BenchmarkAverage) : 0; } }

        private void Awake()
        {
            Main.Engine = this;
            Main.Mono = this;

            // Lib.Load comes first: it fills Lib's scene references and content tables from this
            // component.
            Lib.Load(this);

            Version.Check();
            Statistics.Load();
            Settings.Load();
            Parties.Load(); // before instance
            Instance.Load();
            Language.Load();

            UI.Initialize(this);
        }

        /// <summary>
        /// Vibrate the device, if enabled.
        /// </summary>
        internal static void Vibrate()
        {
            if (Settings.Data.Vibration)
            {
                Handheld.Vibrate();
            }
        }

        /// <summary>
        /// Start a new game from the chosen data.
        /// </summary>
        internal void NewGame(Instance._Data data)
        {
            // DeepClone serializes and deserializes the chosen data, so the game edits its own
            // copy and the passed object stays as it was.
            Instance.Data = data.DeepClone();
            // The new ID is one above the highest saved ID, or 1 with no saves: saves 1, 2 and 5
            // give 6.
            Instance.Data.ID = Instance.Saves.Count > 0 ? Instance.Saves.Max(x => x.ID) + 1 : 1;
            // The save path is Path, then the ID, then the extension; LoadGame later opens this
            // Directory.
            Instance.Data.Directory = Instance.Path + Instance.Data.ID + Main.gameExtension;
            Instance.Data.Turn = Instance.Data.startWeek;
            Instance.Data.Build = Main.Build;

            Instance.Data.World = new _World();
            Instance.World.Initialize();
            _Mission.Add(Instance.Data.Missions[0], false);

            switch (Instance.Data.Mode)
            {
                case Instance._Mode.Random:
                    if (!Settings.Data.Tutorial) Lib.UI.Tutorial.OpenChoice();
                    break;
                case Instance._Mode.Tutorial:
                    _Tutorial.Open(2, _Tutorial._Type.Tutorial, _Tutorial._Option.Fix);
                    break;
                case Instance._Mode.Benchmark:
                    Lib.UI.Debug.SwitchAuto(UIDebug._AutoType.Benchmark);
                    break;
            }

            Statistics.Data.Games++;
            Statistics.Save();
        }

        /// <summary>
        /// Continue a saved game.
        /// </summary>
        internal void LoadGame(Instance._Data data)
        {
            // Only the path is taken from the passed entry; everything else comes from the file.
            FileStream file = File.Open(data.Directory, FileMode.Open);

            Instance.Data = (Instance._Data)Formatter.Deserialize(file);
            Instance.Data.Directory = data.Directory;
            file.Close();

            Instance.World.Load();
        }
    }
}
