/*
 * Shows the party's money tab: three rows for the lawmakers, laws and loans amounts, one bank
 * element per party-type bank in the country, and one box per country event that carries money.
 * RefreshStart destroys any bank and event elements made before, builds them again and then calls
 * Refresh. Refresh updates the amounts, refreshes each bank element and appends elements for party
 * banks that have none yet. Refresh and Add both need the Banks list that RefreshStart creates,
 * which is why Focus sends the first focus through RefreshStart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIPartyMoney : UIElement
    {
        public UIParty Window;
        public Text Name;
        public Image Button;

        public Text ActivistsDescription;
        public Image ActivistsIcon;
        public Text ActivistsValue;
        public Image ActivistsImage;

        public Text LawsDescription;
        public Text LawsValue;
        public Image LawsImage;

        public Text LoansDescription;
        public Text LoansValue;
        public Image LoansImage;

        public Transform BankDirectory;

        /// <summary>
        /// Keeps track of all bank elements initialized into the politics money window.
        /// </summary>
        [NonSerialized]
        List<UIBankElement> Banks;

        /// <summary>
        /// Template that is cloned once into EventDirectory for each event with a nonzero money
        /// value.
        /// </summary>
        public UIModel2 Model2;
        public Transform EventDirectory;

        /// <summary>
        /// Keeps track of all model2 elements initialized into the politics money window.
        /// </summary>
        [NonSerialized]
        List<UIModel2> Events;

        /// <summary>
        /// Destroys and clears all bank elements.
        /// </summary>
        internal override void RefreshStart()
        {
            // Destroys previous banks.
            if (Banks != null) foreach (var i in Banks) Destroy(i.gameObject);

            // Clears and creates new ones.
            Banks = new List<UIBankElement>();

            foreach (var i in Instance.Country.Banks.Where(x => x.Type == _BankData._Type.Party))
            {
                // A bank the party already has a credit with is shown through that existing party
                // entry, matched by ID; any other party bank gets a new _Bank built from its data.
                if (Window.Party.Credits.Any(x => x.ID == i.ID)) Add(Window.Party.Credits.Find(x => x.ID == i.ID));

                else Add(new _Bank(i));
            }

            // Sets the icon.
            ActivistsIcon.sprite = Window.Party.ColorData.Man;

            if (Events != null) foreach (var i in Events) Destroy(i.gameObject);

            Events = new List<UIModel2>();

            foreach (var i in Window.Party.Country.Events.FindAll(x => x.money != 0))
            {
                var Box = Instantiate(Model2, EventDirectory, false);
                Box.Image.sprite = UI.Sprite(16, 1);
                Box.Name.text = Language.Events[i.ID].Name;
                // The text drops the sign, so -40 and 40 both read 40; the signed amount is passed
                // to _Icon.Money to pick the icon.
                Box.Value.text = Mathf.Abs(i.money).ToString();
                Box.Icon.sprite = _Icon.Money(i.money);
                // Each new box is moved to index 2, which pushes earlier boxes down, so the boxes
                // appear in reverse event order: events A then B leave B at index 2 and A at index
                // 3.
                Box.transform.SetSiblingIndex(2);
                Events.Add(Box);
            }

            // Refreshes the values as normal.
            Refresh();
        }

        /// <summary>
        /// Refresh the money element values.
        /// </summary>
        internal override void Refresh()
        {
            // Values
            if (Window.Party.MoneyLawmakers == 0)
            {
                // A zero amount blanks the row's value and hides its image; any other amount is
                // shown as its absolute value, so a MoneyLawmakers of -15 reads 15.
                ActivistsValue.text = string.Empty;
                ActivistsImage.enabled = false;
            }

            else
            {
                ActivistsValue.text = Mathf.Abs(Window.Party.MoneyLawmakers).ToString();
                ActivistsImage.enabled = true;
            }

            if (Window.Party.MoneyLaws == 0)
            {
                LawsValue.text = string.Empty;
                LawsImage.enabled = false;
            }

            else
            {
                LawsValue.text = Mathf.Abs(Window.Party.MoneyLaws).ToString();
                LawsImage.enabled = true;
            }

            if (Window.Party.MoneyCredit == 0)
            {
                LoansValue.text = string.Empty;
                LoansImage.enabled = false;
            }

            else
            {
                LoansValue.text = Mathf.Abs(Window.Party.MoneyCredit).ToString();
                LoansImage.enabled = true;
            }

            // Bank elements
            foreach (var i in Banks) i.Refresh();

            foreach (var i in Instance.Country.Banks.Where(x => x.Type == _BankData._Type.Party))
            {
                // Party banks added to the country after RefreshStart are picked up here, because
                // no element with a matching Bank.ID exists for them yet.
                if (!Banks.Any(x => x.Bank.ID == i.ID))
                    Add(new _Bank(i));
            }
        }

        /// <summary>
        /// Sets the language.
        /// </summary>
        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Money;
            Name.font = Language.Bold;

            ActivistsDescription.text = Language.System.Lawmakers;
            LawsDescription.text = Language.System.Laws;
            LoansDescription.text = Language.System.Loans;

            // Banks stays null until RefreshStart has run, so this check lets the language be set
            // before the tab is first focused.
            if (Banks != null)
            {
                foreach (var i in Banks)
                    i.RefreshLanguage();
            }
        }

        /// <summary>
        /// Creates a bank element.
        /// </summary>
        internal void Add(_Bank bank)
        {
            var Bank = Instantiate(Lib.Prefab.BankElement, BankDirectory, false).GetComponent<UIBankElement>();
            Bank.Mode = 0;
            Bank.Bank = bank;
            Bank.RefreshStart();
            Banks.Add(Bank);
        }

        /// <summary>
        /// Focus the element.
        /// </summary>
        internal override void Focus()
        {
            Window.SetHelp(22);

            Button.rectTransform.sizeDelta = new Vector3(95, 0, 0);

            Button.sprite = Window.Selected;

            if (!RefreshStarted) RefreshStart();

            else Refresh();
        }

        /// <summary>
        /// Unfocus the element.
        /// </summary>
        internal override void Unfocus()
        {
            Button.rectTransform.sizeDelta = new Vector3(80, 0, 0);

            Button.sprite = Window.Normal;
        }
    }
}
