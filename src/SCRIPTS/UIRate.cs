/*
 * Asks the player to rate the game. Both buttons end by moving on to the game window and hiding
 * the menu canvas, and ButtonRate first calls Lib.UI.About.Rate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIRate : UIWindow
    {
        public Text RateName;
        public UIFormat Format;

        public GameObject Resume;
        public Text ResumeName;

        internal override void RefreshAlways()
        {
        }

        internal override void RefreshLanguage()
        {
            // Format.Set receives the review text; the fonts below change only when the script ID
            // differs from loadedScript.
            Format.Set(Language.Description.Review);
            RateName.text = Language.Description.Rate.ToUpper();
            ResumeName.text = Language.System.Later.ToUpper();

            if (loadedScript != Language.Current.Script.ID)
            {
                RateName.font = Language.Bold;
                ResumeName.font = Language.Bold;
            }
        }

        public void ButtonRate()
        {
            Lib.UI.About.Rate();
            ButtonResume();
        }

        public void ButtonResume()
        {
            // The first callback is empty; only the second, which hides the menu canvas, does
            // work.
            UI.Navigation.Move(this, UI.Direction.FORWARD, Lib.UI.Game, () =>
            {
            }, () =>
            {
                Lib.UI.MenuCanvas.gameObject.SetActive(false);
            });
        }
    }
}
