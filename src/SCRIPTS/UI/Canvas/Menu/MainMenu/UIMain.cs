/*
 * Main menu whose buttons move forward to the other menu windows or quit the application. Start
 * runs the three refresh passes itself. The load button is enabled only when saves exist. New game
 * goes to the Genuine window instead of the setup screen when the saved Genuine list contains the
 * current version. Unlock and News also log an analytics event during their navigation.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System;
using System.Linq;

namespace Politics
{
    public class UIMain : UIWindow
    {
        public GameObject Unlock;
        public GameObject Statistics;
        public GameObject Lite;
        public Button Loadgame;

        public Text UnlockName;
        public Text NewsName;
        public Text LoadgameName;
        public Text NewgameName;
        public Text StatisticsName;
        public Text SettingsName;
        public Text AboutName;
        public Text ExitName;

        public GameObject Version;
        public GameObject LanguageButton;
        public GameObject Logo;
        public Image LanguageImage;
        public Text VersionValue;

        private void Start()
        {
            // Runs all three refresh passes once when the object starts.
            RefreshStart();
            RefreshAlways();
            RefreshLanguage();
        }
        internal override void RefreshStart()
        {
            // Unlock and Lite are hidden and Statistics is shown at every start refresh.
            Unlock.SetActive(false);
            Statistics.SetActive(true);
            Lite.SetActive(false);

            VersionValue.text = Main.Version.ToString();
        }
        internal override void RefreshAlways()
        {
            // Load game is clickable only with at least one save; with zero saves the button is
            // disabled.
            Loadgame.interactable = (Instance.Saves.Count > 0) ? true : false;
            LanguageImage.sprite = Language.Current.Sprite;
        }
        internal override void RefreshLanguage()
        {
            UnlockName.text = Language.System.Unlock.ToUpper();
            NewsName.text = Language.System.News.ToUpper();
            LoadgameName.text = Language.System.LoadGame.ToUpper();
            NewgameName.text = Language.System.NewGame.ToUpper();
            StatisticsName.text = Language.System.Statistics.ToUpper();
            SettingsName.text = Language.System.Settings.ToUpper();
            AboutName.text = Language.System.Credits.ToUpper();
            ExitName.text = Language.System.Exit.ToUpper();

            // Fonts are reassigned only when the script has changed, and loadedScript then records
            // the new one.
            if (loadedScript != Language.Current.Script.ID)
            {
                UnlockName.font = Language.Bold;
                NewsName.font = Language.Bold;
                LoadgameName.font = Language.Bold;
                NewgameName.font = Language.Bold;
                StatisticsName.font = Language.Bold;
                SettingsName.font = Language.Bold;
                AboutName.font = Language.Bold;
                ExitName.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }
        public void ButtonUnlock()
        {
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Unlock, () =>
            {
                _Analytics.Add("nav_unlock");
            });
        }
        public void ButtonNews()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.News, () =>
            {
                _Analytics.Add("nav_news");
            });
        }
        public void ButtonLoad()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Loadgame);
        }
        public void Newgame()
        {
            // The class name is written in full because the Settings method below hides the
            // Settings class. A match on the current version sends the player to the Genuine
            // window.
            if (Politics.Settings.Data.Genuine.Any(x => x == Main.Version))
            {
                UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Genuine);
            }
            else
            {
                UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Newgame);
            }
        }
        public void ButtonStatistics()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Statistics);
        }
        public void ButtonLanguage()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Languages);
        }
        public void Settings()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Settings);
        }
        public void About()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.About);
        }
        public void Exit()
        {
            // Application.Quit has no effect in the Unity editor and closes only built players.
            Application.Quit();
        }
    }
}
