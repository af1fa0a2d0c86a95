/*
 * Runs the country window, which has a tab for each view: main, constitution, laws, happiness,
 * population, budget, research and events. Open switches the visible tab. It hides and unfocuses
 * the old tab and focuses the new one, and each tab's Focus builds or rebuilds its contents.
 * RefreshAlways keeps the header icons in line with the country's budget and happiness and redraws
 * the tab that is open. Tabs call SetHelp to point the help button at their topic.
 */
namespace Politics
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class UICountry : UIDrag
    {
        [NonSerialized]
        internal _Country Country;
        public Image Flag;
        public Image BudgetIcon;
        public Image HappinessIcon;
        public Sprite Normal;
        public Sprite Selected;
        [NonSerialized]
        internal UIElement current;
        public UICountryMain Main;
        public UICountryConstitution Constitution;
        public UICountryLaws Laws;
        public UICountryHappiness Happiness;
        public UICountryPopulation Population;
        public UICountryBudget Budget;
        public UICountryResearch Research;
        public UICountryEvents Events;
        public Button HelpButton;
        internal int helpID;

        internal override void RefreshStart()
        {
            Country = Instance.Country;
            Flag.sprite = Country.Data.Flag;
            Main.RefreshStart();
            Constitution.RefreshStart();
            Open(Main);
        }

        /// <summary>
        /// Each icon is chosen by sign. A budget of 0 or more uses the first budget sprite.
        /// Happiness uses three sprites: 0 maps to (2,1), positive values to (2,0) and negative
        /// values to (2,2).
        /// </summary>
        internal override void RefreshAlways()
        {
            Events.Button.interactable = Country.Events.Count > 0 ? true : false;
            BudgetIcon.sprite = Country.Budget >= 0 ? UI.Sprite(1, 0) : UI.Sprite(1, 1);
            if (Country.Happiness == 0)
            {
                HappinessIcon.sprite = UI.Sprite(2, 1);
            }
            else
            {
                HappinessIcon.sprite = Country.Happiness > 0 ? UI.Sprite(2, 0) : UI.Sprite(2, 2);
            }
            current.Refresh();
        }

        internal override void RefreshLanguage()
        {
            Main.RefreshLanguage();
            Constitution.RefreshLanguage();
            Laws.RefreshLanguage();
            Happiness.RefreshLanguage();
            Population.RefreshLanguage();
            Budget.RefreshLanguage();
            Research.RefreshLanguage();
            Events.RefreshLanguage();
        }

        /// <summary>
        /// Does nothing while any child window is open, or when the requested tab is already shown.
        /// Focus runs before the tab is activated, so the tab's content refresh happens while its
        /// object is still inactive.
        /// </summary>
        public void Open(UIElement element)
        {
            if (Windows.Count > 0)
            {
                return;
            }
            if (current == element)
            {
                return;
            }
            if (current)
            {
                current.Unfocus();
                current.gameObject.SetActive(false);
            }
            current = element;
            current.Focus();
            current.gameObject.SetActive(true);
        }

        internal void SetHelp(int id)
        {
            HelpButton.gameObject.SetActive(true);
            helpID = id;
        }

        internal void ResetHelp()
        {
            HelpButton.gameObject.SetActive(false);
        }

        public void Help()
        {
            _Tutorial.Open(helpID, _Tutorial._Type.Information, _Tutorial._Option.Normal);
        }
    }
}
