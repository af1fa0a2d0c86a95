/*
 * Lists the country's ordinary laws as one law box each, sorted by law name, inside a scrollable
 * directory. Focus widens the tab button to 95 and shows the selected sprite. It then runs
 * RefreshStart on first show, which also scrolls back to the top, or Refresh on later shows.
 * Unfocus sets the button back to 80 and the normal sprite. Each Refresh destroys the previous
 * boxes before building new ones from Instance.Country.Ordinary. RefreshLanguage passes a language
 * change on to every current box.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Politics
{
    public class UICountryLaws : UIElement
    {
        public UICountry Window;
        public Image Button;
        public Image Icon;
        public Text Name;
        public RectTransform LawDirectory;

        /// <summary>
        /// Boxes built by the last Refresh, kept so the next Refresh can destroy them; null until
        /// the first Refresh.
        /// </summary>
        [NonSerialized]
        internal List<UILawBox> LawBoxes;

        internal override void RefreshStart()
        {
            LawDirectory.anchoredPosition = Vector3.zero;
            Refresh();
        }

        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Laws;
            Name.font = Language.Bold;

            if (LawBoxes != null)
            {
                foreach (UILawBox i in LawBoxes)
                {
                    i.RefreshLanguage();
                }
            }
        }

        internal override void Refresh()
        {
            if (LawBoxes != null)
            {
                foreach (UILawBox i in LawBoxes)
                {
                    UnityEngine.Object.Destroy(i.gameObject);
                }
            }

            LawBoxes = new List<UILawBox>();

            foreach (_Law i in Instance.Country.Ordinary.OrderBy(x => x.Data.Name))
            {
                UILawBox box = UnityEngine.Object.Instantiate(Lib.Prefab.LawBox, LawDirectory, false);
                box.Mode = 1;
                box.Law = i;
                box.Initialize(Window);

                LawBoxes.Add(box);
            }
        }

        internal override void Focus()
        {
            Window.SetHelp(9);
            Button.rectTransform.sizeDelta = new Vector3(95, 0, 0);
            Button.sprite = Window.Selected;

            if (!RefreshStarted) { RefreshStart(); }
            else { Refresh(); }
        }
        internal override void Unfocus()
        {
            Button.rectTransform.sizeDelta = new Vector3(80, 0, 0);
            Button.sprite = Window.Normal;
        }
    }
}
