/*
 * A debug panel that shows device, screen, turn-timing, party and build figures, and that can also
 * play the game by itself. Switch shows or hides the panel and starts or stops the Calculate loop,
 * which calls Refresh again after each _Routine.Wait05. SwitchAuto starts or stops the Auto
 * coroutine, which plays turns, casts random votes on calendar pages and, in benchmark mode, ends
 * itself after a set number of turns. Both switches set the static Record flag when they start and
 * clear it when they stop. A small console keeps the typed text and, on confirm, invokes the
 * matching UIGame.Keys entry.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIDebug : MonoBehaviour
    {
        /// <summary>
        /// Target label for Refresh, which clears it and rebuilds it on every call.
        /// </summary>
        public Text Text;
        /// <summary>
        /// Set to true when the panel is shown or an automatic run starts; each switch-off sets it
        /// back to false.
        /// </summary>
        internal static bool Record;
        /// <summary>
        /// Handle of the running Calculate loop, kept so that Switch can stop that same coroutine.
        /// </summary>
        private IEnumerator RCalculate;
        /// <summary>
        /// Handle of the running Auto coroutine; null means no automatic run, and SwitchAuto uses
        /// this to decide between start and stop.
        /// </summary>
        private IEnumerator RAuto;

        /// <summary>
        /// Rebuilds the whole text from scratch, so old lines never pile up. The game block is
        /// added only while UI.Navigation.inGame is true, and the version and FPS lines always come
        /// last.
        /// </summary>
        internal void Refresh()
        {
            Text.text = string.Empty;
            Insert("Device: " + SystemInfo.deviceModel);
            Insert("OS: " + SystemInfo.operatingSystem + " " + Application.systemLanguage);
            Insert("UI: " + UI.Mode.ToString() + "  " + Screen.width + "x" + Screen.height + " Safe: " + Screen.safeArea.width + "x" + Screen.safeArea.height + " (" + Screen.safeArea.x + ", " + Screen.safeArea.y + ")");

            if (UI.Navigation.inGame)
            {
                Insert("Game: " + Instance.Data.Mode.ToString());
                Space();
                Insert("Turns: " + Instance.Turn + " | Year: " + Instance.Year + " Week: " + Instance.Week);
                // The "000" format pads to three digits, so a 7 ms turn shows as "007ms".
                Insert("Turn time: " + Engine.BenchmarkTurn.TotalMilliseconds.ToString("000") + "ms  | Average: " + Engine.BenchmarkAverage.ToString("000") + "ms");
                Space();
                // Suffrage is a fraction scaled by 100, so 0.456 prints as "45.6". TurnoutElection
                // is printed as stored, with no scaling.
                Insert("Suffrage: " + Instance.Country.SuffrageCitizens.Count + " (" + (Instance.Country.Suffrage * 100f).ToString("F1") + "%) Turnout: " + Instance.Country.TurnoutElectionCitizens.Count + " (" + Instance.Country.TurnoutElection.ToString("F1") + "%)");
                Insert("Researches: " + Instance.Country.Researches.Count + "  Available: " + Instance.Country.ResearchesAvailable.Count + "  Total: " + Lib.Researches.Count);
                Insert("Trend:   Ideologies: " + Instance.Country.Ideologies[0].Data.Name + "  Sex: " + Instance.Country.Trends.presidentSex);
                if (Instance.Data.disableEvents) Insert("Events: disabled");
                if (Instance.Data.sandbox)
                {
                    Space();
                    Insert("Budget: " + Instance.Country.Budget.ToString());
                    Insert("Money: " + Instance.Party.Money.ToString());
                    Insert("Black: " + Instance.Party.Black.ToString());
                }
                Space();
                // Parties are listed from largest to smallest voter share, each with its relation
                // to the player's party.
                foreach (_Party party in Instance.Country.Parties.OrderByDescending(x => x.Voters))
                {
                    Insert(party.Name + ": " + party.Voters.ToString("F2") + "% (" + party.Activists.Count + ", " + party.Lawmakers.Count + ") Relation: " + Instance.Country.RelationsParties.Value(Instance.Party, party));
                }
                // Total of all party shares, shown so the split can be checked against 100%.
                Insert("Sum: " + Instance.Country.Parties.Sum(x => x.Voters).ToString("F2") + "%");
                Space();
                Insert("FileName: " + System.IO.Path.GetFileName(Instance.Data.Directory) + " Build: " + Instance.Data.Build);
                Space();
            }
            Insert("Version: " + Application.unityVersion + " - " + Application.version + "." + Main.Build);
            // The rate is the inverse of the smoothed frame time: 0.02 s gives "50".
            Insert("FPS: " + (1.0f / Time.smoothDeltaTime).ToString("F0"));
        }

        internal void Insert(string s)
        {
            // Appends one line and its newline to the current text; Refresh calls this repeatedly
            // to build the panel.
            Text.text = Text.text + s + "\n";
        }

        internal void Space()
        {
            Text.text += "\n";
        }

        public GameObject Console;
        public InputField InputConsole;
        /// <summary>
        /// Last text copied from the console field by ConsoleInput; empty means there is nothing to
        /// run.
        /// </summary>
        private string inputKey = string.Empty;

        public void ConsoleConfirm()
        {
            // Uses the stored text as a key into UIGame.Keys and invokes that action; when the
            // text is empty, nothing happens.
            if (inputKey.Length > 0) UIGame.Keys[inputKey].Invoke();
        }

        public void ConsoleClear()
        {
            inputKey = string.Empty;
            InputConsole.text = string.Empty;
        }

        public void ConsoleInput()
        {
            inputKey = InputConsole.text;
        }

        /// <summary>
        /// Endless loop that refreshes the panel, waits, and repeats; it ends only when Switch
        /// calls StopCoroutine on RCalculate.
        /// </summary>
        private IEnumerator Calculate()
        {
            while (true)
            {
                Refresh();
                yield return _Routine.Wait05;
            }
        }

        internal void Switch()
        {
            // The panel's own active state decides the direction of the toggle.
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                Record = false;
                StopCoroutine(RCalculate);
            }
            else
            {
                // The object is activated before StartCoroutine, because Unity cannot start a
                // coroutine on an inactive GameObject.
                gameObject.SetActive(true);
                Record = true;
                StartCoroutine(RCalculate = Calculate());
            }
        }

        /// <summary>
        /// Starts an automatic run when none is active, otherwise stops it. Navigation stays locked
        /// for the whole run.
        /// </summary>
        internal void SwitchAuto(_AutoType type)
        {
            if (RAuto == null)
            {
                UI.Navigation.Lock();
                // Benchmark data is cleared so that each run's measurements start empty.
                Engine.Benchmark.Clear();
                switch (type)
                {
                    case _AutoType.Benchmark:
                        // Turning off vSync and raising the target frame rate keeps display pacing
                        // from limiting how fast turns run.
                        QualitySettings.vSyncCount = 0;
                        Application.targetFrameRate = 300;
                        Settings.Data.Sound = false;
                        Lib.UI.Benchmarking.gameObject.SetActive(true);
                        break;
                    case _AutoType.Logic:
                        Log.EDITOR("AUTO Start");
                        break;
                }
                // The coroutine is hosted on Main.Mono, so it does not rely on this panel being
                // active, and it is stopped through that same host.
                Main.Mono.StartCoroutine(RAuto = Auto(type));
                Record = true;
            }
            else
            {
                // Which cleanup runs depends on the argument passed here, not on the type the run
                // started with.
                switch (type)
                {
                    case _AutoType.Benchmark:
                        Settings.Set();
                        Lib.UI.Benchmarking.gameObject.SetActive(false);
                        break;
                    case _AutoType.Logic:
                        Log.EDITOR("AUTO Stop");
                        break;
                }
                UI.Navigation.Unlock();
                Main.Mono.StopCoroutine(RAuto);
                RAuto = null;
                Record = false;
            }
        }

        /// <summary>
        /// A benchmark waits once before the first turn. The loop then plays a turn, answers the
        /// voting page if one is open, props up a deep deficit and waits; Logic uses Wait04 and
        /// Benchmark uses Wait05.
        /// </summary>
        private IEnumerator Auto(_AutoType type)
        {
            switch (type)
            {
                case _AutoType.Benchmark:
                    yield return _Routine.Wait05;
                    break;
                case _AutoType.Logic:

                    break;
            }
            while (true)
            {
                Instance.Game.Turn();
                // Votes are cast only when an open calendar window shows a page whose ID is 2.
                if (Instance.Game.Calendar.currentWindow && Instance.Game.Calendar.currentWindow.currentPage && Instance.Game.Calendar.currentWindow.currentPage.ID == 2)
                {
                    yield return _Routine.Wait02;
                    // The page type is checked after the wait, and it decides the range of the
                    // random choice: candidates, researches, or a fixed 0 to 2.
                    if (Instance.Game.Calendar.currentWindow.currentPage is UICalendarPerson)
                    {
                        Instance.Game.Calendar.currentWindow.currentPage.Vote(_Random.Range(0, ((UICalendarPerson)Instance.Game.Calendar.currentWindow.currentPage).Element.Candidates.Count - 1));
                    }
                    else if (Instance.Game.Calendar.currentWindow.currentPage is UICalendarResearch)
                    {
                        Instance.Game.Calendar.currentWindow.currentPage.Vote(_Random.Range(0, ((UICalendarResearch)Instance.Game.Calendar.currentWindow.currentPage).Element.Researches.Count - 1));
                    }
                    else
                    {
                        Instance.Game.Calendar.currentWindow.currentPage.Vote(_Random.Range(0, 2));
                    }
                }
                // When the budget falls below -150, the absolute balance is added back; for
                // example, -200 with a balance of -30 becomes -170.
                if (Instance.Country.Budget < -150f) Instance.Country.Budget += Math.Abs(Instance.Country.BudgetBalance);
                switch (type)
                {
                    case _AutoType.Benchmark:
                        yield return _Routine.Wait05;
                        // After _Year.WeekNumber turns, the benchmark shows its result window and
                        // calls SwitchAuto. RAuto is still set at that point, so the stop branch
                        // runs, and yield break then ends the loop.
                        if (Instance.Turn == _Year.WeekNumber)
                        {
                            Lib.UI.MenuCanvas.gameObject.SetActive(true);
                            UI.Navigation.Move(Lib.UI.Game, UI.Direction.FORWARD, Lib.UI.Benchmark);
                            SwitchAuto(type);
                            yield break;
                        }
                        break;
                    case _AutoType.Logic:
                        yield return _Routine.Wait04;
                        break;
                }
            }
        }

        internal enum _AutoType
        {
            Logic,
            Benchmark,
            Random
        }
    }
}
