/*
 * A window that offers unlocking the full version and lists its features. RefreshAlways shows
 * Resume when the previous window was the game, and Back otherwise. RefreshLanguage fills the
 * feature labels and captions, and ButtonUnlock opens the full version and logs an analytics
 * event.
 */
using UnityEngine;

namespace Politics
{
    public class UIUnlock : UIWindow
    {
        public UnityEngine.UI.Text UnlockName;
        public GameObject Back;
        public UnityEngine.UI.Text BackName;
        public GameObject Resume;
        public UnityEngine.UI.Text ResumeName;
        public UnityEngine.UI.Text[] Features;
        public UIFormat Format;

        internal override void RefreshAlways()
        {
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
            UnlockName.text = Language.System.Unlock.ToUpper();
            Format.Set(Language.Description.Unlock);
            for (int i = 0; i < Features.Length; i++)
            {
                // Each label takes the feature text at the same index, so
                // Language.Description.Features needs at least as many entries as there are
                // labels.
                Features[i].text = "★ " + Language.Description.Features[i];
            }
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
            Main.OpenFull();
            _Analytics.Add("url_playstore");
        }

        public void ButtonResume()
        {
            // The first callback does nothing; the second hides the menu canvas when going back to
            // the game.
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Game, () => { }, () => Lib.UI.MenuCanvas.gameObject.SetActive(false));
        }

        public void ButtonBack()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Main);
        }
    }
}
