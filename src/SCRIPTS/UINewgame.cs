/*
 * Menu for choosing the kind of new game. Standard and Advanced move forward to their setup
 * window, record it in Mode and rebuild the party list, which reads Mode to pick a country.
 * Random, Tutorial and Benchmark start the engine directly with data for that mode and hide the
 * menu canvas. Back returns to the main menu, and RefreshLanguage re-labels the buttons in upper
 * case.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UINewgame : UIWindow
    {
        public Text StandardName;
        public Text AdvancedName;
        public Text RandomName;
        public Text TutorialName;
        public Text BenchmarkName;
        public Text BackName;

        /// <summary>
        /// Holds the setup window chosen last; UIParties and UIPartiesElement compare it with
        /// Lib.UI.Standard, so any other value is treated as advanced.
        /// </summary>
        internal UIWindow Mode;

        public Button Advanced;
        public GameObject AdvancedLock;

        internal override void RefreshStart()
        {
            // Runs each time the window starts, so the advanced option is unlocked on every
            // opening.
            Advanced.interactable = true;
            AdvancedLock.SetActive(false);
        }

        internal override void RefreshLanguage()
        {
            StandardName.text = Language.System.Standard.ToUpper();
            AdvancedName.text = Language.System.Advanced.ToUpper();
            RandomName.text = Language.System.Random.ToUpper();
            TutorialName.text = Language.System.Tutorial.ToUpper();
            BenchmarkName.text = Language.System.Benchmark.ToUpper();
            BackName.text = Language.System.Back.ToUpper();

            // Fonts are reassigned only when the script ID differs from the cached loadedScript,
            // while the texts above are refreshed on every call.
            if (loadedScript != Language.Current.Script.ID)
            {
                BackName.font = Language.Bold;
                StandardName.font = Language.Bold;
                RandomName.font = Language.Bold;
                AdvancedName.font = Language.Bold;
                TutorialName.font = Language.Bold;
                BenchmarkName.font = Language.Bold;

                loadedScript = Language.Current.Script.ID;
            }
        }

        public void StandardGame()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Standard, () =>
            {
                // Mode must be assigned before RefreshCountryParties, which reads it to pick the
                // country setting.
                Mode = Lib.UI.Standard;
                Lib.UI.Parties.RefreshCountryParties();
            });
        }

        public void AdvancedGame()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Advanced, () =>
            {
                Mode = Lib.UI.Advanced;
                Lib.UI.Parties.RefreshCountryParties();
            });
        }

        public void RandomGame()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Game,
            () =>
            {
                // The engine gets fresh data for the chosen mode; the second callback hides the
                // menu canvas so only the game remains.
                UI.Engine.NewGame(new Instance._Data(Instance._Mode.Random));
            }, () =>
            {
                Lib.UI.MenuCanvas.gameObject.SetActive(false);
            });
        }

        public void TutorialGame()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Game,
            () =>
            {
                UI.Engine.NewGame(new Instance._Data(Instance._Mode.Tutorial));
            }, () =>
            {
                Lib.UI.MenuCanvas.gameObject.SetActive(false);
            });
        }

        public void BenchmarkGame()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Game,
            () =>
            {
                UI.Engine.NewGame(new Instance._Data(Instance._Mode.Benchmark));
                _Analytics.Add("nav_benchmark");
            }, () =>
            {
                Lib.UI.MenuCanvas.gameObject.SetActive(false);
            });
        }

        public void Back()
        {
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Main);
        }
    }
}
