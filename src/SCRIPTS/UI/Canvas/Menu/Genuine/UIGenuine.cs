/*
 * Window shown instead of new-game setup when the saved Genuine list contains the current version.
 * It shows the two-part corrupted-files text and offers an update button. Its exit depends on
 * where it was opened from: Resume returns to the game, and otherwise Back goes to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIGenuine : UIWindow
    {
        public Text UnlockName;
        public GameObject Back;
        public Text BackName;
        public GameObject Resume;
        public Text ResumeName;
        public Text Description;

        internal override void RefreshAlways()
        {
            // Only one exit is shown, so the player goes back to the window they came from.
            if (UI.Navigation.Last == Lib.UI.Game)
            {
                Back.SetActive(false);
                Resume.SetActive(true);
            }
            else
            {
                Back.SetActive(true);
                Resume.SetActive(false);
            }
        }
        internal override void RefreshLanguage()
        {
            UnlockName.text = Language.System.Update.ToUpper();
            Description.text = Language.Description.CorruptedFiles[0] + "\n \n" + Language.Description.CorruptedFiles[1];
            ResumeName.text = Language.System.Resume.ToUpper();
            BackName.text = Language.System.Back.ToUpper();

            if (loadedScript != Language.Current.Script.ID)
            {
                ResumeName.font = Language.Bold;
                UnlockName.font = Language.Bold;
                BackName.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }
        public void ButtonUnlock()
        {
            // Opens the full version through Main and logs an analytics event for the click.
            Main.OpenFull();
            _Analytics.Add("url_playstore");
        }
        public void ButtonResume()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Game);
        }
        public void ButtonBack()
        {
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Main);
        }
    }
}
