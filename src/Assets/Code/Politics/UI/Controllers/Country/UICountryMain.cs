/*
 * Fills the country summary tab from Window.Country. RefreshStart writes the territory sprite,
 * founding year and region count once. Refresh rewrites the counts, percentages, indices, the
 * president row and the captions that depend on the country ID every time. RefreshLanguage sets
 * only the fixed captions and the bold font, so the per-country captions live in Refresh. Focus
 * clears the help text, widens and highlights the tab button and runs the first or a repeat
 * refresh; Unfocus restores the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Politics
{
    public class UICountryMain : UIElement
    {
        public UICountry Window;
        public Image Territory;
        public Text Name;
        public Image Button;

        public Text PopulationName;
        public Text PopulationValue;
        public Text AdultsName;
        public Text AdultsValue;
        public Text AdultsPercentage;
        public Text ChildrenName;
        public Text ChildrenValue;
        public Text ChildrenPercentage;
        public Text PartiesName;
        public Text PartiesValue;
        public Text LawsName;
        public Text LawsValue;
        public Text ResearchesName;
        public Text ResearchesValue;
        public Text CorruptionName;
        public Text CorruptionValue;
        public Text DemocracyName;
        public Text DemocracyValue;
        public Text LifeExpectancyName;
        public Text LifeExpectancyValue;
        public Text PresidentName;
        public Image PresidentIcon;
        public Text PresidentValue;
        public Text RegionsName;
        public Text RegionsValue;
        public Text FoundedName;
        public Text FoundedValue;

        internal override void RefreshStart()
        {
            Territory.sprite = Window.Country.Data.Territory;
            FoundedValue.text = Window.Country.Data.Year.ToString();
            RegionsValue.text = Window.Country.Data.Region.ToString();

            Refresh();
        }

        internal override void Refresh()
        {
            Name.text = Language.Countries[Window.Country.ID];

            AdultsValue.text = Window.Country.Adults.Count.ToString();
            // Percentages are rounded to one decimal with a leading space, so 62.34 becomes "
            // 62.3%".
            AdultsPercentage.text = " " + Window.Country.AdultsPercentage.ToString("F1") + "%";
            ChildrenValue.text = Window.Country.Children.Count.ToString();
            ChildrenPercentage.text = " " + Window.Country.ChildrenPercentage.ToString("F1") + "%";

            PopulationValue.text = Window.Country.Population.ToString();
            PartiesValue.text = Window.Country.PartiesActive.Count.ToString();
            LawsValue.text = Window.Country.Ordinary.Count.ToString();
            // Shows one less than the size of Researches, so a list of 5 entries reads 4.
            ResearchesValue.text = (Window.Country.Researches.Count - 1).ToString();
            // F0 rounds to a whole number, e.g. 12.6 shows as 13, while life expectancy below
            // keeps one decimal.
            CorruptionValue.text = Window.Country.Corruption.ToString("F0");
            DemocracyValue.text = Window.Country.Democracy.ToString();
            LifeExpectancyValue.text = Window.Country.LifeExpectancy.ToString("F1");

            // Without a president the icon object is hidden and the name blanked, so nothing from
            // an earlier refresh stays visible.
            if (Window.Country.Parliament.Government.President != null)
            {
                PresidentIcon.gameObject.SetActive(true);
                PresidentIcon.sprite = Window.Country.Parliament.Government.President.Sprite;
                PresidentValue.text = Window.Country.Parliament.Government.President.Name;
            }
            else
            {
                PresidentIcon.gameObject.SetActive(false);
                PresidentValue.text = string.Empty;
            }

            // The regions caption depends on the country ID: 2, 5 and 6 read States, 9 reads
            // Cantons, and any other ID reads Regions.
            switch (Window.Country.ID)
            {
                default: { RegionsName.text = Language.System.Regions; break; }
                case 2: case 5: case 6: { RegionsName.text = Language.System.States; break; }
                case 9: { RegionsName.text = Language.System.Cantons; break; }
            }
            // Country 2 labels the president row Chancellor; every other country uses President.
            switch (Window.Country.ID)
            {
                default: { PresidentName.text = Language.System.President; break; }
                case 2: { PresidentName.text = Language.System.Chancellor; break; }
            }
        }
        internal override void RefreshLanguage()
        {
            Name.font = Language.Bold;
            PopulationName.text = Language.System.Population;
            AdultsName.text = Language.System.Adults;
            ChildrenName.text = Language.System.Children;
            PartiesName.text = Language.System.Parties;
            LawsName.text = Language.System.Laws;
            ResearchesName.text = Language.System.Researches;
            CorruptionName.text = Language.System.Corruption;
            DemocracyName.text = Language.System.Democracy;
            LifeExpectancyName.text = Language.System.LifeExpectancy;
            FoundedName.text = Language.System.Founded;
        }
        /// <summary>
        /// This tab resets the help text, where the laws, population and research tabs each select
        /// a help entry.
        /// </summary>
        internal override void Focus()
        {
            Window.ResetHelp();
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
