/*
 * Fills a calendar page about a fundraise in the layout picked by the page ID. Initialize keeps
 * the fundraise and builds rows: IDs 2 and 4 get one row per entry of Fundraise.Data, and ID 3
 * gets the wash option plus an alphabetical party list. Refresh then shows either the in-progress
 * money amounts or, once results are displayed, the comparison arrows, reading Elements[i]
 * alongside Data[i] by index. WashButton spends black money on the wash option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UICalendarFundraise : UICalendarPage
    {
        [NonSerialized] public _Fundraise Fundraise;
        public Text Name;
        public Button Wash;
        public Text WashName;
        public Text WashCost;
        public GameObject WashLock;
        public UICalendarFundraiseElement ElementPrefab;
        /// <summary>
        /// Rows for IDs 2 and 4, rebuilt on every Initialize and aligned by index with
        /// Fundraise.Data.
        /// </summary>
        internal List<UICalendarFundraiseElement> Elements;
        internal List<UIModel1> ElementsParties;
        public Transform ElementsDirectory;

        internal void Initialize(_Fundraise fundraise)
        {
            Fundraise = fundraise;

            switch (ID)
            {
                case 1:
                    break;
                case 2:
                case 4:
                    if (Elements != null)
                        foreach (UICalendarFundraiseElement element in Elements)
                            Destroy(element.gameObject);
                    Elements = new List<UICalendarFundraiseElement>();

                    // Only ID 4 sorts the data before rows are created: by raised value from
                    // highest to lowest, and by party name on ties. Row order follows the sorted
                    // list.
                    if (ID == 4)
                        Fundraise.Data = Fundraise.Data.OrderByDescending(x => x.Value).ThenBy(x => x.Party.Name).ToList();

                    for (int i = 0; i < Fundraise.Data.Count; i++)
                    {
                        UICalendarFundraiseElement element = Instantiate(ElementPrefab, ElementsDirectory, false);
                        element.PartyIcon.sprite = Fundraise.Data[i].Party.ColorData.Party;
                        element.Acronym.text = Fundraise.Data[i].Party.Acronym;
                        // Each row starts with the final value, and the drawing display overwrites
                        // it with the running amount.
                        element.Value.text = Fundraise.Data[i].Value.ToString();
                        Elements.Add(element);
                    }

                    if (ID == 4)
                    {
                        Fundraise.displayStatus = _Fundraise.DisplayStatus.Results;
                        Refresh();
                    }
                    break;
                case 3:
                    Wash.transform.parent.gameObject.SetActive(true);
                    WashCost.text = Fundraise.washCost.ToString();
                    if (Instance.Party.Black >= Fundraise.washCost && !Fundraise.washPaid)
                        Wash.interactable = true;

                    if (ElementsParties != null)
                        foreach (UIModel1 element in ElementsParties)
                            Destroy(element.gameObject);
                    ElementsParties = new List<UIModel1>();

                    // Parties go into the same ElementsDirectory as the result rows, ordered by
                    // name.
                    foreach (_Party party in Instance.Country.Parties.OrderBy(x => x.Name))
                    {
                        UIModel1 element = Instantiate(Lib.Prefab.Model1, ElementsDirectory, false);
                        element.Icon.sprite = party.ColorData.Party;
                        element.Text.text = party.Fullname;
                        ElementsParties.Add(element);
                    }
                    break;
            }

            RefreshLanguage();
        }

        internal override void Refresh()
        {
            switch (Fundraise.displayStatus)
            {
                case _Fundraise.DisplayStatus.Drawing:
                    for (int i = 0; i < Fundraise.Data.Count; i++)
                        Elements[i].Value.text = Fundraise.displayMoney[i].ToString("F0");
                    break;
                case _Fundraise.DisplayStatus.Results:
                    // The results display leaves the value text as Initialize set it and only adds
                    // the arrows.
                    for (int i = 0; i < Fundraise.Data.Count; i++)
                        Elements[i].SetArrow(Fundraise.Data[i].Value, Fundraise.Data[i].ValuePast);
                    break;
            }

        }

        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Fundraise;
            WashName.text = Language.System.Wash;
        }

        /// <summary>
        /// Pays washCost out of black money, marks the wash as paid, adds 2 corruption and takes
        /// away a random share of voters between 0.05 and 0.3, then disables the button and
        /// autosaves. Nothing happens without enough black money.
        /// </summary>
        public void WashButton()
        {
            if (Instance.Party.Black >= Fundraise.washCost)
            {
                Instance.Party.RemoveBlack(Fundraise.washCost);
                Fundraise.washPaid = true;
                Instance.Country.AddCorruption(2);
                Instance.Party.RemoveVoters(_Random.Range(0.05f, 0.3f));
                Wash.interactable = false;
                Instance.Save(Instance._Type.Auto);
            }
        }
    }
}
