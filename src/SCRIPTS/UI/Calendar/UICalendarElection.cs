/*
 * Fills one calendar page about an election in the layout picked by the page ID. Initialize keeps
 * the election, builds rows for that layout and then applies the localized labels. Refresh draws
 * the rows from the election's data, either the in-progress display values or the final results,
 * depending on displayStatus. Rows in Elements match Election.Data by index, so the data must not
 * be reordered between Initialize and Refresh. BuyButton spends black money on the election's
 * voters option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UICalendarElection : UICalendarPage
    {
        [NonSerialized] public _Election Election;
        public Text Name;
        public GameObject Turnout;
        public Text TurnoutName;
        public Text TurnoutValue;
        public Text TurnoutPercentage;
        public GameObject Threshold;
        public Text ThresholdName;
        public Text ThresholdValue;
        public Button Buy;
        public Text BuyName;
        public Text BuyCost;
        public Transform PartiesDirectory;
        /// <summary>
        /// Party rows of the ID 3 layout; they are destroyed and rebuilt on each Initialize, so
        /// repeated calls do not stack rows.
        /// </summary>
        internal List<UIModel1> Parties;
        public UICalendarElectionElement ElementPrefab;
        /// <summary>
        /// Result rows of the ID 2 and 4 layouts, one per entry of Election.Data and in the same
        /// order.
        /// </summary>
        internal List<UICalendarElectionElement> Elements;
        public Transform PartiesResultDirectory;

        internal void Initialize(_Election election)
        {
            Election = election;

            // ID 1 adds no content. IDs 2 and 4 build result rows, and 4 also shows the final
            // results at once. ID 3 shows the purchase option and the party list.
            switch (ID)
            {
                case 1:
                    break;
                case 2:
                case 4:
                    if (Instance.Country.Parliament.Plenary.Threshold > 0)
                    {
                        Threshold.SetActive(true);
                        ThresholdValue.text = Instance.Country.Parliament.Plenary.Threshold.ToString("F0");
                    }

                    Turnout.SetActive(true);

                    if (Elements != null)
                        foreach (UICalendarElectionElement element in Elements)
                            Destroy(element.gameObject);
                    Elements = new List<UICalendarElectionElement>();

                    // Data is sorted in place before rows are created, so Elements[i] and Data[i]
                    // describe the same party: by past share for ID 2 and by current share for ID
                    // 4, with ties broken by party name.
                    switch (ID)
                    {
                        case 2:
                            Election.Data = Election.Data.OrderByDescending(x => x.PercentPast).ThenBy(x => x.Party.Name).ToList();
                            break;
                        case 4:
                            Election.Data = Election.Data.OrderByDescending(x => x.Percent).ThenBy(x => x.Party.Name).ToList();
                            break;
                    }

                    for (int i = 0; i < Election.Data.Count; i++)
                    {
                        UICalendarElectionElement element = Instantiate(ElementPrefab, PartiesResultDirectory, false);
                        element.PartyIcon.sprite = Election.Data[i].Party.ColorData.Party;
                        element.Acronym.text = Election.Data[i].Party.Acronym;
                        element.Bar.color = Election.Data[i].Party.ColorData.Color;
                        element.Set(0);
                        Elements.Add(element);
                    }

                    // Only ID 4 switches straight to the results display and draws it.
                    if (ID == 4)
                    {
                        Election.displayStatus = _Election.DisplayStatus.Results;
                        Refresh();
                    }
                    break;
                case 3:
                    Buy.transform.parent.gameObject.SetActive(true);
                    BuyCost.text = Election.votersCost.ToString();
                    // The button is turned on only when the party has enough black money and the
                    // option has not been paid yet.
                    if (Instance.Party.Black >= Election.votersCost & !Election.votersPaid)
                        Buy.interactable = true;

                    if (Instance.Country.Parliament.Plenary.Threshold > 0)
                    {
                        Threshold.SetActive(true);
                        ThresholdValue.text = Instance.Country.Parliament.Plenary.Threshold.ToString("F0");
                    }

                    Turnout.SetActive(false);

                    if (Parties != null)
                        foreach (UIModel1 element in Parties)
                            Destroy(element.gameObject);
                    Parties = new List<UIModel1>();

                    // Parties are listed by VotersElection from highest to lowest, and
                    // alphabetically on ties.
                    foreach (_Party party in Instance.Country.Parties.OrderByDescending(x => x.VotersElection).ThenBy(x => x.Name))
                    {
                        UIModel1 element = Instantiate(Lib.Prefab.Model1, PartiesDirectory, false);
                        element.Icon.sprite = party.ColorData.Party;
                        element.Text.text = party.Fullname;
                        Parties.Add(element);
                    }
                    break;
            }

            RefreshLanguage();
        }

        internal override void Refresh()
        {
            // The largest current share becomes the full bar length, so each bar is scaled against
            // the leader rather than against 100 percent.
            float max = Election.Data.OrderByDescending(x => x.Percent).FirstOrDefault().Percent;
            int barParts = 94;

            switch (Election.displayStatus)
            {
                case _Election.DisplayStatus.Drawing:
                    for (int i = 0; i < Election.Data.Count; i++)
                    {
                        // With barParts 94 and a leader at 40 percent, a party showing 20 gets 20
                        // / 40 * 94 = 47, which Set turns into a preferred width of 1 + 47 * 2 =
                        // 95.
                        Elements[i].Set(Election.displayVotes[i] / max * barParts);
                        Elements[i].Percentage.text = Election.displayVotes[i].ToString("F2") + "%";
                        TurnoutValue.text = Election.displayTurnout.ToString("F0");
                    }
                    break;
                case _Election.DisplayStatus.Results:
                    TurnoutValue.text = Election.displayTurnout.ToString("F0");
                    TurnoutPercentage.gameObject.SetActive(true);
                    // Turnout as a share of the electorate: 6000 voters out of a Suffrage of 8000
                    // gives 75 and the text "| 75.0%".
                    TurnoutPercentage.text = "| " + (Election.displayTurnout / Election.Suffrage * 100).ToString("F1") + "%";
                    for (int i = 0; i < Election.Data.Count; i++)
                    {
                        Elements[i].Set(Election.Data[i].Percent / max * barParts);
                        // The arrow compares this result with the previous one and is not turned
                        // on when the previous share is zero.
                        Elements[i].SetArrow(Election.Data[i].Percent, Election.Data[i].PercentPast);
                        Elements[i].Percentage.text = Election.Data[i].Percent.ToString("F2") + "%";
                        Elements[i].LawmakerIcon.gameObject.SetActive(true);
                        Elements[i].LawmakerIcon.sprite = Election.Data[i].Party.ColorData.ManLawmaker;
                        Elements[i].Lawmakers.gameObject.SetActive(true);
                        if (Election.Data[i].Lawmakers > 0)
                            Elements[i].Lawmakers.text = Election.Data[i].Lawmakers.ToString();
                        else
                            Elements[i].Lawmakers.text = "-";
                    }
                    break;
            }
        }

        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Elections;
            ThresholdName.text = Language.System.Threshold;
            TurnoutName.text = Language.System.Turnout;
            BuyName.text = Language.System.Buy;
        }

        /// <summary>
        /// Pays votersCost out of black money, marks the option as paid, adds 4 corruption,
        /// disables the button and autosaves; nothing happens when the party cannot afford it.
        /// </summary>
        public void BuyButton()
        {
            if (Instance.Party.Black >= Election.votersCost)
            {
                Instance.Party.RemoveBlack(Election.votersCost);
                Election.votersPaid = true;
                Instance.Country.AddCorruption(4);
                Buy.interactable = false;
                Instance.Save(Instance._Type.Auto);
            }
        }
    }
}
