/*
 * Shows the country's constitution as a list of law boxes sorted by law name. Each Refresh
 * destroys the boxes and builds them again. RefreshStart also scrolls the list back to its top,
 * and Focus chooses between start and refresh in the same way as the other country tabs.
 */
namespace Politics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class UICountryConstitution : UIElement
    {
        public UICountry Window;
        public Image Button;
        public Image Icon;
        public Text Name;
        public RectTransform LawDirectory;
        [NonSerialized]
        List<UILawBox> LawBoxes;

        internal override void RefreshStart()
        {
            // Puts the scroll content back at its origin before the first build.
            LawDirectory.anchoredPosition = Vector3.zero;
            Refresh();
        }

        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Constitution;
            Name.font = Language.Bold;
            if (LawBoxes != null)
            {
                foreach (var item in LawBoxes)
                {
                    item.RefreshLanguage();
                }
            }         
        }

        internal override void Refresh()
        {
            if (LawBoxes != null)
            {
                foreach (var item in LawBoxes)
                {
                    Destroy(item.gameObject);
                }
            }
            LawBoxes = new List<UILawBox>();
            // Sorts by the law's data name, not by its translated text. Each box is built in mode
            // 1 and gets the country window.
            foreach (var data in Instance.Country.Constitution.OrderBy(x => x.Data.Name))
            {
                var item = Instantiate(Lib.Prefab.LawBox, LawDirectory, false);
                item.Mode = 1;
                item.Law = data;
                item.Initialize(Window);
                LawBoxes.Add(item);
            }
        }

        internal override void Focus()
        {
            // Points the window's help button at topic 31 while this tab is open.
            Window.SetHelp(31);
            Button.rectTransform.sizeDelta = new Vector3(95, 0);
            Button.sprite = Window.Selected;
            if (!RefreshStarted)
            {
                RefreshStart();
            }
            else
            {
                Refresh();
            }
        }

        internal override void Unfocus()
        {
            Button.rectTransform.sizeDelta = new Vector3(80, 0);
            Button.sprite = Window.Normal;
        }
    }
}
