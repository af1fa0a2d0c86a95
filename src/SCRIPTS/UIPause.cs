/*
 * Pause screen shown over a running game. RefreshAlways fills it from the current Instance and
 * Settings and adapts it to UI.Mode, and RefreshLanguage sets its labels. On desktop it keeps the
 * game window active behind it and turns off raycasts on GameCanvas, so Resume and Exit both turn
 * them back on. Exit passes the current data to Instance.Update before Instance.Reset. A pair of
 * debug methods switches the debug window only after a wait that DebugStop can cancel.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIPause : UIWindow
    {
        public Text PauseName;
        public Image CountryFlag;
        public Text CountryName;
        public Image PartyIcon;
        public Text PartyName;
        public Text DifficultyName;
        public Text DifficultyValue;

        public Text HintName;
        public Toggle HintToggle;

        public Text QualityName;
        public Toggle QualityToggle;

        public Text SoundName;
        public Toggle SoundToggle;

        public Text VibrationName;
        public Toggle VibrationToggle;

        public Text FullscreenName;
        public Toggle FullscreenToggle;

        public Text FeedbackName;
        public GameObject Sandbox;

        public GameObject Background;

        public Text ResumeName;
        public Text ExitName;

        /// <summary>
        /// Pending debug wait; null when none is running, so DebugStart cannot start two.
        /// </summary>
        private IEnumerator Routine;

        internal override void RefreshAlways()
        {
            CountryName.text = Language.Countries[Instance.Country.ID];
            CountryFlag.sprite = Instance.Country.Data.Flag;
            PartyName.text = Instance.Party.Fullname;
            PartyIcon.sprite = Instance.Party.ColorData.Party;
            DifficultyValue.text = Instance.Difficulty.Value.ToString();
            HintToggle.isOn = Settings.Data.Help;
            QualityToggle.isOn = Settings.Data.Quality;
            SoundToggle.isOn = Settings.Data.Sound;

            // Each listed mode shows only its own toggle; a mode not listed here leaves both
            // toggles as they are.
            switch (UI.Mode)
            {
                case _Mode.Mobile:
                    VibrationToggle.gameObject.SetActive(true);
                    VibrationToggle.isOn = Settings.Data.Vibration;
                    FullscreenToggle.gameObject.SetActive(false);
                    break;

                case _Mode.Desktop:
                    VibrationToggle.gameObject.SetActive(false);
                    FullscreenToggle.gameObject.SetActive(true);
                    FullscreenToggle.isOn = Settings.Data.Fullscreen;
                    // The game window stays active behind the pause background on desktop.
                    Background.SetActive(true);
                    Lib.UI.Game.gameObject.SetActive(true);
                    // Turning off blocksRaycasts stops the game canvas from taking pointer input
                    // while paused; Resume and Exit turn it back on.
                    Lib.UI.GameCanvas.blocksRaycasts = false;
                    break;
            }

            // The sandbox marker follows Instance.Data.sandbox on every refresh.
            if (Instance.Data.sandbox)
            {
                Sandbox.SetActive(true);
            }
            else
            {
                Sandbox.SetActive(false);
            }
        }

        internal override void RefreshLanguage()
        {
            PauseName.text = Language.System.Pause;
            DifficultyName.text = Language.System.Difficulty;
            HintName.text = Language.System.Hints;
            QualityName.text = Language.System.HighQuality;
            SoundName.text = Language.System.Sound;
            VibrationName.text = Language.System.Vibration;
            FullscreenName.text = Language.System.Fullscreen;
            FeedbackName.text = Language.System.Feedback.ToUpper();
            ResumeName.text = Language.System.Resume.ToUpper();
            ExitName.text = Language.System.Exit.ToUpper();

            // Fonts change only when the script ID differs from loadedScript.
            if (loadedScript != Language.Current.Script.ID)
            {
                PauseName.font = Language.Bold;
                CountryName.font = Language.Bold;
                PartyName.font = Language.Bold;
                DifficultyName.font = Language.Bold;
                HintName.font = Language.Bold;
                QualityName.font = Language.Bold;
                SoundName.font = Language.Bold;
                VibrationName.font = Language.Bold;
                FeedbackName.font = Language.Bold;
                ResumeName.font = Language.Bold;
                ExitName.font = Language.Bold;

                loadedScript = Language.Current.Script.ID;
            }
        }

        public void Resume()
        {
            // Returns to both the game and tutorial windows; the tutorial resumes only if it was
            // active.
            UI.Navigation.Move(new UIWindow[] { this }, UI.Direction.BACK, new UIWindow[] { Lib.UI.Game, Lib.UI.Tutorial }, () =>
            {
                if (_Tutorial.isActive)
                {
                    UITutorial.Resume();
                }

                if (UI.Mode == _Mode.Desktop)
                {
                    Lib.UI.GameCanvas.blocksRaycasts = true;
                }
            },
            () =>
            {
                Lib.UI.MenuCanvas.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Opens the feedback window and records the visit in analytics.
        /// </summary>
        public void Feedback()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Feedback, () =>
            {
                _Analytics.Add("nav_feedback");
            });
        }

        public void DebugStart()
        {
            if (Routine == null)
            {
                // Assigning Routine inside the call lets DebugStop find and stop it.
                StartCoroutine(Routine = DebugRoutine());
            }
        }

        private IEnumerator DebugRoutine()
        {
            yield return _Routine.Wait2;
            Log.ENGINE("Debug");
            Lib.UI.Debug.Switch();
            // Clearing Routine after firing allows the next DebugStart.
            Routine = null;
        }

        public void DebugStop()
        {
            if (Routine != null)
            {
                // Stopping before the wait ends means Lib.UI.Debug.Switch never runs for that
                // start.
                StopCoroutine(Routine);
                Routine = null;
            }
        }

        public void Exit()
        {
            switch (UI.Mode)
            {
                case _Mode.Mobile:
                    UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Main, () =>
                    {
                        // Update gets the current data before Reset runs, so it sees the game as
                        // it was at exit.
                        Instance.Update(Instance.Data);
                        Instance.Reset();
                    });
                    break;

                case _Mode.Desktop:
                    UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Main,
                    () =>
                    {
                        // Desktop also restores the desktop window and game canvas input; the
                        // second callback deactivates the game window.
                        Lib.UI.Desktop.gameObject.SetActive(true);
                        Lib.UI.GameCanvas.blocksRaycasts = true;
                        Instance.Update(Instance.Data);
                        Instance.Reset();
                    },
                    () =>
                    {
                        Lib.UI.Game.gameObject.SetActive(false);
                    });
                    break;
            }
        }
    }
}
