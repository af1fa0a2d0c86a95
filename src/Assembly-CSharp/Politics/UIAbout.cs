using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIAbout : UIWindow
    {
        public Text RateName;
        public Text FeedbackName;
        public Text ContributorsName;
        public Text Copyright;
        public Text BackName;
        public Text Version;
        /// <summary>
        /// Handle of the pending reset coroutine. Null means no reset is running, which is how
        /// ResetStart ignores repeat presses and ResetStop knows whether there is anything to stop.
        /// </summary>
        IEnumerator Routine;

        internal override void RefreshStart()
        {
            this.Version.text = Main.FullVersion;
            Copyright.text = "SelreVia © 2019";
        }

        internal override void RefreshLanguage()
        {
            BackName.text = Language.System.Back.ToUpper();
            FeedbackName.text = Language.System.Feedback.ToUpper();
            ContributorsName.text = Language.System.Contributors.ToUpper();
            RateName.text = Language.Description.Rate.ToUpper();

            // Fonts are reassigned only when the current language's script differs from the one
            // last applied, so switching between languages that share a script skips this work.
            if (loadedScript != Language.Current.Script.ID)
            {
                RateName.font = Language.Bold;
                FeedbackName.font = Language.Bold;
                ContributorsName.font = Language.Bold;
                BackName.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }

        public void Feedback()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Feedback);
        }
        public void Contributors()
        {
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Contributors);
        }

        public void Rate()
        {
            Main.OpenFull();
            _Analytics.Add("url_rate");
        }

        public void Home()
        {
            Application.OpenURL("http://www.selrevia.example");
            _Analytics.Add("url_homepage");
        }

        public void Mail()
        {
            Application.OpenURL("mailto:support@selrevia.example?subject=Feedback");
        }

        public void Facebook()
        {
            Application.OpenURL("https://www.facebook.com/SelreVia");
            _Analytics.Add("url_facebook");
        }

        public void Twitter()
        {
            Application.OpenURL("https://twitter.com/SelreVia");
            _Analytics.Add("url_twitter");
        }
        public void ResetStart()
        {
            // Assigning Routine inside the StartCoroutine call keeps the handle ResetStop needs; a
            // second press while a reset is pending does nothing.
            if (Routine == null) StartCoroutine(Routine = ResetRoutine());
        }
        private IEnumerator ResetRoutine()
        {
            // Nothing is changed before this wait ends, so a ResetStop during the wait cancels the
            // reset with no data touched.
            yield return _Routine.Wait03;
            Log.ENGINE("Reset");
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Main);
            Politics.Version.Wipe(); // Wipe before load()
            // After the wipe, each store reloads from scratch in this fixed order, which the notes
            // on the neighbouring lines depend on.
            Statistics.Load();
            Settings.Load();
            Parties.Load(); // before instance
            Instance.Load(); // load data
            Language.Load();
            // Cleared last so that a later ResetStart can begin a new reset once this one has
            // finished.
            Routine = null;
            yield break;
        }
        public void ResetStop()
        {
            if (Routine != null)
            {
                StopCoroutine(Routine);
                Routine = null;
            }
        }

        public void Back()
        {
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Main);
        }
    }
}
