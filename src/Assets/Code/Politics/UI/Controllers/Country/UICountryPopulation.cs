/*
 * Lists the country's ideologies as rows, sorted from the largest share down, each built from the
 * Element template inside ElementDirectory. Every Refresh destroys the previous rows and creates
 * fresh ones. It fills each row's name, icon, supporter count and share, plus up to one icon per
 * demand. Focus selects help entry 13, highlights the tab button and refreshes; Unfocus restores
 * the button.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Politics
{
    public class UICountryPopulation : UIElement
    {
        public UICountry Window;
        public Image Button;
        public Image Icon;
        public Text Name;

        public UICountryPopulationElement Element;
        public Transform ElementDirectory;
        
        /// <summary>
        /// Rows from the last Refresh, destroyed at the start of the next one; null before the
        /// first.
        /// </summary>
        [NonSerialized]
        List<UICountryPopulationElement> Elements;

        internal override void RefreshStart()
        {
            Refresh();
        }

        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Population;
            Name.font = Language.Bold;
        }

        internal override void Refresh()
        {
            if (Elements != null)
            {
                foreach (UICountryPopulationElement i in Elements)
                {
                    Destroy(i.gameObject);
                }
            }

            Elements = new List<UICountryPopulationElement>();

            foreach (_Ideology i in Window.Country.Ideologies.OrderByDescending(x => x.Percent))
            {
                UICountryPopulationElement ideology = Instantiate(Element, ElementDirectory, false);

                ideology.Name.text = Language.Ideologies[i.ID].Elements[1];
                ideology.Icon.sprite = i.Data.Sprite;

                // The count and percentage are filled and shown only when the ideology has
                // supporters; otherwise ValueObject keeps the template's state.
                if (i.Number > 0)
                {
                    ideology.ValueObject.SetActive(true);
                    ideology.Value.text = i.Number.ToString();
                    ideology.Percentage.text = " " + i.Percent.ToString("F1") + "%";
                }
                // Demands beyond the number of icon slots are skipped, so 4 demands with 3 slots
                // show 3 icons.
                for (int j = 0; j < i.Demands.Count; j++)
                {
                    if (ideology.DemandsIcon.Length > j)
                    {
                        ideology.DemandsIcon[j].gameObject.SetActive(true);
                        // Demand values index Lib.Parameters from 1, so a demand of 1 uses
                        // Lib.Parameters[0].
                        ideology.DemandsIcon[j].sprite = Lib.Parameters[i.Demands[j] - 1].Sprite;
                    }
                }

                Elements.Add(ideology);
            }
        }

        internal override void Focus()
        {
            Window.SetHelp(13);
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
