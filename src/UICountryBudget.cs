/*
 * Fills the country's budget tab. It shows the budget parts from laws, difficulty and corruption;
 * the loan total; a row for each event that changes the budget; and a row for each national bank.
 * RefreshStart builds the bank rows. Refresh redraws everything else, refreshes those bank rows
 * and adds rows for any new national banks. Donate spends party money, raises the budget, lowers
 * corruption and gains the party some voters.
 */
namespace Politics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class UICountryBudget : UIElement
    {
        public UICountry Window;
        public Image Button;
        public Image Icon;
        public Text Name;
        public Button DonateButton;
        public Text DonateName;
        public Text DonateValue;
        public Text LoansDescription;
        public Text LoansValue;
        public Image LoansImage;
        public Text PresidentName;
        public UICountryBudgetElement Laws;
        public UICountryBudgetElement Difficulty;
        public UICountryBudgetElement Corruption;
        public UIModel2 Model2;
        public Transform EventDirectory;
        public Transform BankDirectory;
        [NonSerialized]
        List<UIBankElement> Banks;
        [NonSerialized]
        List<UIModel2> Events;

        internal override void RefreshStart()
        {
            // Destroys any rows from an earlier start, so calling this again rebuilds the list
            // instead of duplicating it.
            if (Banks != null)
            {
                foreach (var item in Banks)
                {
                    Destroy(item.gameObject);
                }
            }
            Banks = new List<UIBankElement>();
            foreach (var data in Instance.Country.Banks.Where(x => x.Type == _BankData._Type.Nation))
            {
                // If the country already holds a credit with this bank's ID, the row shows that
                // credit; otherwise it shows a new _Bank built from the bank data.
                if (Window.Country.Credits.Any(x => x.ID == data.ID))
                {
                    Add(Window.Country.Credits.Find(x => x.ID == data.ID));
                }
                else
                {
                    Add(new _Bank(data));
                }
            }
            Refresh();
        }

        internal override void Refresh()
        {
            Icon.sprite = _Icon.Budget(Window.Country.Budget);
            // Laws come with separate positive and negative totals, and both can be shown at once.
            // Difficulty and corruption are single signed values that turn on only one side. For
            // example, BudgetCorruption -3 hides Positive and shows Negative with "3".
            if (Window.Country.BudgetLawsPositive > 0)
            {
                Laws.Positive.SetActive(true);
                Laws.BudgetValue.text = Window.Country.BudgetLawsPositive.ToString();
            }
            else
            {
                Laws.Positive.SetActive(false);
            }
            if (Window.Country.BudgetLawsNegative < 0)
            {
                Laws.Negative.SetActive(true);
                Laws.BudgetNegativeValue.text = Mathf.Abs(Window.Country.BudgetLawsNegative).ToString();
            }
            else
            {
                Laws.Negative.SetActive(false);
            }

            if (Window.Country.BudgetDifficulty > 0)
            {
                Difficulty.Positive.SetActive(true);
                Difficulty.BudgetValue.text = Window.Country.BudgetDifficulty.ToString();
            }
            else
            {
                Difficulty.Positive.SetActive(false);
            }
            if (Window.Country.BudgetDifficulty < 0)
            {
                Difficulty.Negative.SetActive(true);
                Difficulty.BudgetNegativeValue.text = Mathf.Abs(Window.Country.BudgetDifficulty).ToString();
            }
            else
            {
                Difficulty.Negative.SetActive(false);
            }

            if (Window.Country.BudgetCorruption > 0)
            {
                Corruption.Positive.SetActive(true);
                Corruption.BudgetValue.text = Window.Country.BudgetCorruption.ToString();
            }
            else
            {
                Corruption.Positive.SetActive(false);
            }
            if (Window.Country.BudgetCorruption < 0)
            {
                Corruption.Negative.SetActive(true);
                Corruption.BudgetNegativeValue.text = Mathf.Abs(Window.Country.BudgetCorruption).ToString();
            }
            else
            {
                Corruption.Negative.SetActive(false);
            }

            // A loan total of zero hides both the value and its image. Otherwise only the
            // magnitude is shown.
            if (Window.Country.BudgetCredit == 0)
            {
                LoansValue.text = string.Empty;
                LoansImage.enabled = false;
            }
            else
            {
                LoansValue.text = Mathf.Abs(Window.Country.BudgetCredit).ToString();
                LoansImage.enabled = true;
            }
            // 30 is the donation cost that Donate charges.
            DonateButton.interactable = Instance.Party.Money >= 30 ? true : false;
            DonateValue.text = 30.ToString();

            if (Events != null)
            {
                foreach (var item in Events)
                {
                    Destroy(item.gameObject);
                }
            }
            Events = new List<UIModel2>();
            foreach (var data in Window.Country.Events.FindAll(x => x.budget != 0))
            {
                var window = Instantiate(Model2, EventDirectory, false);
                // The new row starts as the last child. Moving it to childCount - 3 leaves the
                // directory's last two children after every event row.
                window.transform.SetSiblingIndex(EventDirectory.childCount - 3);
                window.Image.sprite = UI.Sprite(16, 1);
                window.Name.text = Language.Events[data.ID].Name;
                window.Value.text = Mathf.Abs(data.budget).ToString();
                window.Icon.sprite = _Icon.Budget(data.budget);
                Events.Add(window);
            }
            foreach (var item in Banks)
            {
                item.Refresh();
            }
            // Picks up national banks that have appeared since RefreshStart, for which no row
            // exists yet.
            foreach (var data in Instance.Country.Banks.Where(x => x.Type == _BankData._Type.Nation))
            {
                if (!Banks.Any(x => x.Bank.ID == data.ID))
                {
                    Add(new _Bank(data));
                }
            }
        }

        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Budget;
            Name.font = Language.Bold;
            Laws.Name.text = Language.System.Laws;
            Difficulty.Name.text = Language.System.Difficulty;
            Corruption.Name.text = Language.System.Corruption;
            LoansDescription.text = Language.System.Loans;
            DonateName.text = Language.System.Donate;           
            PresidentName.text = Language.System.President + ":";
            // Banks is still null if the language changes before the tab has ever been started.
            if (Banks != null)
            {
                foreach (var item in Banks)
                {
                    item.RefreshLanguage();
                }
            }
        }

        /// <summary>
        /// Mode 1 is set before RefreshStart so the row draws in that mode.
        /// </summary>
        internal void Add(_Bank bank)
        {
            var window = Instantiate(Lib.Prefab.BankElement, BankDirectory, false).GetComponent<UIBankElement>();
            window.Mode = 1;
            window.Bank = bank;
            window.RefreshStart();
            Banks.Add(window);
        }

        internal override void Focus()
        {
            Window.SetHelp(14);
            // The selected tab button is drawn 95 wide, and Unfocus sets it back to 80.
            Button.rectTransform.sizeDelta = new Vector3(95, 0);
            Button.sprite = Window.Selected;
            // The first focus does the full start, which builds the bank rows. Later focuses only
            // refresh.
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

        public void Donate()
        {
            // The work is done in the callback handed to RemoveMoney. It adds 10 budget, refreshes
            // the country view, then removes 1 corruption.
            Instance.Party.RemoveMoney(30, delegate ()
            {
                Instance.Country.AddBudget(10);
                Instance.Game.RefreshCountry();
                Instance.Country.RemoveCorruption(1);
                // The voter gain is random. It is between 0 and 0.2 when the player's party holds
                // the government presidency, or ranks first by lawmakers or by voters, and between
                // 0 and 0.4 otherwise.
                if (Instance.Party.President == Instance.Country.Parliament.Government.President || Instance.Country.RankPartiesLawmakers[0] == Instance.Party || Instance.Country.RankPartiesVoters[0] == Instance.Party)
                {
                    Instance.Party.AddVoters(_Random.Range(0, 0.2f));
                }
                else
                {
                    Instance.Party.AddVoters(_Random.Range(0, 0.4f));
                }
                Refresh();
                Instance.Save(Instance._Type.Auto);
            });
        }
    }
}
