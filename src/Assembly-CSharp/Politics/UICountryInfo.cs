/*
 * Detail page for one country. Data must be set before the page is shown. RefreshAlways copies
 * figures directly from the country data and derives three counts from the library: constitutional
 * laws, other laws and parties. RefreshLanguage sets the labels and applies bold fonts only when
 * the script changes. Back returns to the country list.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UICountryInfo : UIWindow
    {
        /// <summary>
        /// Assigned by a country row's Info callback. Every refresh reads it, so it must be set
        /// before the window refreshes.
        /// </summary>
        [NonSerialized]
        internal _CountryData Data;

        public Text BackText;
        public Image Flag;
        public Text Name;
        public Text PopulationName;
        public Text PopulationValue;
        public Text BudgetName;
        public Text BudgetValue;
        public Text LawsName;
        public Text ConstitutionalValue;
        public Text LawsValue;
        public Text PartiesName;
        public Text PartiesValue;
        public Text TurnoutName;
        public Text TurnoutValue;
        public Text CorruptionName;
        public Text CorruptionValue;
        public Text LifeExpectancyName;
        public Text LifeExpectancyValue;
        public Text RegionsName;
        public Text RegionsValue;
        public Text FoundedName;
        public Text FoundedValue;

        /// <summary>
        /// There is nothing to prepare at start, because all content is drawn in RefreshAlways.
        /// </summary>
        internal override void RefreshStart()
        {
        }

        internal override void RefreshAlways()
        {
            Flag.sprite = Data.Flag;
            Name.text = Language.Countries[Data.ID];
            PopulationValue.text = Data.Population.ToString();
            BudgetValue.text = Data.Budget.ToString();
            // Sums, over every constitutional law, how many entries in its Countries list match
            // this country with ==. For example, two such laws each listing it once, plus a third
            // that does not, give 2. The next line does the same for all other law types.
            ConstitutionalValue.text = Lib.Laws.Values.Where(x => x.Type == _Law._Type.CONSTITUTIONAL).Sum(x => x.Countries.Count(x2 => x2 == Data)).ToString();
            LawsValue.text = Lib.Laws.Values.Where(x => x.Type != _Law._Type.CONSTITUTIONAL).Sum(x => x.Countries.Count(x2 => x2 == Data)).ToString();
            // Parties are counted from the library list by comparing each party's Country with
            // this data.
            PartiesValue.text = Lib.Parties.Count(x => x.Country == Data).ToString();
            // Only turnout and corruption get a percent sign; the other values use default
            // ToString formatting.
            TurnoutValue.text = Data.Turnout.ToString() + "%";
            CorruptionValue.text = Data.Corruption.ToString() + "%";
            LifeExpectancyValue.text = Data.Life.ToString();
            RegionsValue.text = Data.Region.ToString();
            FoundedValue.text = Data.Year.ToString();
        }

        internal override void RefreshLanguage()
        {
            PopulationName.text = Language.System.Population;
            BudgetName.text = Language.System.Budget;
            LawsName.text = Language.System.Laws;
            PartiesName.text = Language.System.Parties;
            TurnoutName.text = Language.System.Turnout;
            CorruptionName.text = Language.System.Corruption;
            LifeExpectancyName.text = Language.System.LifeExpectancy;
            RegionsName.text = Language.System.Regions;
            FoundedName.text = Language.System.Founded;
            BackText.text = Language.System.Back.ToUpper();
            if (loadedScript != Language.Current.Script.ID)
            {
                Name.font = Language.Bold;
                PopulationName.font = Language.Bold;
                BudgetName.font = Language.Bold;
                LawsName.font = Language.Bold;
                PartiesName.font = Language.Bold;
                TurnoutName.font = Language.Bold;
                CorruptionName.font = Language.Bold;
                LifeExpectancyName.font = Language.Bold;
                RegionsName.font = Language.Bold;
                FoundedName.font = Language.Bold;
                BackText.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }

        public void Back()
        {
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Countries);
        }
    }
}
