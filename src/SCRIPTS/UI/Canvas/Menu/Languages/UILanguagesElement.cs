/*
 * One entry in the language picker, showing the language's image, name and translation percentage.
 * Selecting it stores the choice, reloads the language, navigates on and saves the settings.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace Politics
{
    public class UILanguagesElement : UIElement
    {
        [NonSerialized]
        internal _LanguageData Data;

        public Image Image;
        public Text Text;
        public Text Percentage;

        internal void RefreshParent()
        {
            Image.sprite = Data.Sprite;
            Text.text = Data.Name;
            // Only incomplete translations show a percentage; e.g. 87 is shown as 87%.
            if (Data.Percentage < 100)
            {
                Percentage.gameObject.SetActive(true);
                Percentage.text = Data.Percentage.ToString() + "%";
            }

            if (Data.Script.ID != 1)
            {
                Text.font = Data.Script.Bold;
            }
        }
        public void Select()
        {
            Settings.Data.Language = Data.ID;
            Language.Load();

            // Returns to Settings if the picker was opened from there, and otherwise moves forward
            // to the main menu.
            if (UI.Navigation.Last == Lib.UI.Settings)
            {
                UI.Navigation.Move(Lib.UI.Languages, UI.Direction.BACK, Lib.UI.Settings);
            }
            else
            {
                UI.Navigation.Move(Lib.UI.Languages, UI.Direction.FORWARD, Lib.UI.Main);
            }
            _Analytics.Add("language_" + Data.Name.ToLower());
            // Settings are saved last, after the new language is loaded and the move has started.
            Settings.Save();
        }
    }
}
