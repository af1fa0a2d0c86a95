/*
 * Drives a calendar page for a person vote, whose layout depends on the result of
 * CheckAmendment(65) and on the page ID. Initialize builds one UICalendarPersonElement per
 * candidate into PersonEntries, either with a colored vote button (default case) or with a result
 * bar and turnout (cases 16 and 28); ID 3 lists party leaders instead. Refresh writes vote numbers
 * into those entries by index, so PersonEntries must line up with Element.Candidates, and Vote
 * starts the count once.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Politics
{
    public class UICalendarPerson : UICalendarPage
    {
        [NonSerialized]
        public _VotePerson Element;

        public GameObject Vertical;

        public RectTransform Panel;
        
        public RectTransform PersonsDirectory;
        
        public UICalendarPersonElement PersonElement;

        /// <summary>
        /// Rows built by Initialize, indexed like Element.Candidates, or like the parties list for
        /// ID 3.
        /// </summary>
        internal List<UICalendarPersonElement> PersonEntries;

        public GameObject Turnout;

        public Text TurnoutName;
        
        public Text TurnoutValue;
        
        public Text TurnoutPercentage;

        /// <summary>
        /// Row currently being built; after Initialize it holds the last row created.
        /// </summary>
        private UICalendarPersonElement personEntry;

        internal void Initialize(_VotePerson element)
        {
            this.Element = element;
            // Cases 16 and 28 pick the window position by candidate count: 3 to 5 candidates give
            // -180 and any other count gives -300, so 4 gives -180 and 6 gives -300. Every other
            // result, 15 included, uses -470 and moves the panel up by 50.
            switch(Instance.Country.CheckAmendment(65)) // regime_system
            {
                case 15:
                default: this.Window.SetTutorial(_Tutorial.Code.Elections3); 
                         this.Window.SetPosition(-470); 
                         this.Panel.anchoredPosition = new Vector2(this.Panel.anchoredPosition.x, this.Panel.anchoredPosition.y + 50);
                         break;
                case 16: this.Window.SetTutorial(_Tutorial.Code.Presidential1);
                         switch(this.Element.Candidates.Count)
                         {
                            case 1:
                            case 2:
                            default: this.Window.SetPosition(-300); 
                                    break;
                            case 3:
                            case 4:
                            case 5: this.Window.SetPosition(-180); 
                                    break;
                         }
                         break; // Presidential
                case 28: this.Window.SetTutorial(_Tutorial.Code.Presidential1);
                         switch(this.Element.Candidates.Count)
                         {
                            case 1:
                            case 2:
                            default: this.Window.SetPosition(-300); 
                                    break;
                            case 3:
                            case 4:
                            case 5: this.Window.SetPosition(-180); 
                                    break;
                         }
                         break; // Monarchy
            }
            switch(this.ID)
            {
                case 1:
                    break;
                case 2: 
                case 4: this.Vertical.SetActive(true);
                        // Old rows are destroyed before rebuilding so repeated Initialize calls do
                        // not leave duplicates under Vertical.
                        if (this.PersonEntries != null) foreach (UICalendarPersonElement person_entry in this.PersonEntries)
                        {
                            Destroy(person_entry.gameObject);
                        }
                        this.PersonEntries = new List<UICalendarPersonElement>();
                        switch(Instance.Country.CheckAmendment(65)) // regime_system
                        {
                            default: for (int i = 0; i < this.Element.Candidates.Count; ++i)
                                     {
                                        this.personEntry = Instantiate(this.PersonElement, this.Vertical.transform, false);
                                        this.personEntry.gameObject.SetActive(true);
                                        this.personEntry.Bar.gameObject.SetActive(false);
                                        this.personEntry.Vote.Button.image.color = this.Element.Candidates[i].Party.ColorData.Color;
                                        // A copy of i is captured because the lambda would
                                        // otherwise share the loop variable and every button would
                                        // vote with its final value.
                                        int j = i;
                                        this.personEntry.Vote.Button.onClick.AddListener(() => this.Vote(j));
                                        // With Invert set, the icon and count take the party color
                                        // darkened 20% toward black; otherwise they are white
                                        // tinted 20% toward the party color.
                                        if (this.Element.Candidates[i].Party.ColorData.Invert)
                                        {
                                            this.personEntry.Vote.Icon.color = Color.Lerp(this.Element.Candidates[i].Party.ColorData.Color, Color.black, 0.2f);
                                            this.personEntry.Vote.Count.color = Color.Lerp(this.Element.Candidates[i].Party.ColorData.Color, Color.black, 0.2f);
                                        }
                                        else
                                        {
                                            this.personEntry.Vote.Icon.color = Color.Lerp(Color.white, this.Element.Candidates[i].Party.ColorData.Color, 0.2f);
                                            this.personEntry.Vote.Count.color = Color.Lerp(Color.white, this.Element.Candidates[i].Party.ColorData.Color, 0.2f);
                                        } 
                                        this.personEntry.Person.Person = this.Element.Candidates[i];
                                        this.personEntry.Person.Initialize(this.Window);
                                        this.PersonEntries.Add(this.personEntry);
                                     }
                                     // For a vote already run, each Data entry's lawmaker count is
                                     // written to the row with the same index.
                                     if (this.Element.Checked)
                                     for (int i = 0; i < this.Element.Data.Count; ++i)
                                     {
                                        this.PersonEntries[i].Vote.Count.text = this.Element.Data[i].Lawmakers.Count.ToString();
                                        this.PersonEntries[i].Vote.Icon.gameObject.SetActive(false);
                                        this.PersonEntries[i].Vote.Count.gameObject.SetActive(true);
                                     }
                                     break;
                            case 16: 
                            case 28: this.Turnout.SetActive(true);
                                     for (int i = 0; i < this.Element.Candidates.Count; ++i)
                                     {
                                        this.personEntry = Instantiate(this.PersonElement, this.Vertical.transform, false);
                                        this.personEntry.gameObject.SetActive(true);
                                        this.personEntry.Vote.gameObject.SetActive(false);
                                        this.personEntry.Bar.Image.color = this.Element.Candidates[i].Party.ColorData.Color;
                                        this.personEntry.Person.Person = this.Element.Candidates[i];
                                        this.personEntry.Person.Initialize(this.Window);
                                        this.PersonEntries.Add(this.personEntry);
                                     }
                                     // ID 4 goes straight to the final figures by setting
                                     // displayStatus to 1 before refreshing.
                                     if (this.ID == 4)
                                     {
                                        this.Element.displayStatus = 1;
                                        this.Refresh();
                                     }
                                     break;
                        }
                        break;
                case 3: this.Vertical.SetActive(true); 
                        if (this.PersonEntries != null) foreach (UICalendarPersonElement person_entry in this.PersonEntries)
                        {
                            Destroy(person_entry.gameObject);
                        }  
                        // Leader rows are built only when the plenary has lawmakers; with result
                        // 28 every active party is listed by voters, otherwise only the two with
                        // the most voters.
                        if (Instance.Country.Parliament.Plenary.Lawmakers.Count > 0)
                        {
                            this.PersonEntries = new List<UICalendarPersonElement>();
                            List<_Party> parties = Instance.Country.CheckAmendment(65) == 28 ? Instance.Country.PartiesActive.OrderByDescending(x => x.Voters).ToList() : Instance.Country.PartiesActive.OrderByDescending(x => x.Voters).Take(2).ToList(); // Monarchy
                            for (int i = 0; i < parties.Count; ++i)
                            {
                                this.personEntry = Instantiate(this.PersonElement, this.Vertical.transform, false);
                                this.personEntry.gameObject.SetActive(true);
                                this.personEntry.Bar.gameObject.SetActive(false);
                                this.personEntry.Vote.gameObject.SetActive(false);
                                this.personEntry.Person.Person = parties[i].Leader;
                                this.personEntry.Person.Initialize(this.Window);
                                this.PersonEntries.Add(this.personEntry);
                            }
                        }
                        break;
            }
        }
        
        internal override void Refresh()
        {
            // The default case copies displayValues per candidate. Cases 16 and 28 scale bars so
            // the leader reaches 380 units: with votes 300 and 100, total is 400 and max 300, so
            // the bars are 380 and about 127 long and read 75.0% and 25.0%.
            switch(Instance.Country.CheckAmendment(65)) // regime_system
            {
                default: for (int i = 0; i < this.Element.Candidates.Count; ++i)
                            this.PersonEntries[i].Vote.Count.text = this.Element.displayValues[i].ToString();
                         break;
                case 16:
                case 28: 
                         int total = this.Element.Data.Sum(x => x.Votes);
                         int max = this.Element.Data.OrderByDescending(x => x.Votes).FirstOrDefault().Votes;
                         int maxsize = 380;
                         // Status 0 shows the running displayTurnout and displayValues; status 1
                         // shows the final Turnout and Data votes with percentages, so Turnout 600
                         // of Suffrage 1000 reads | 60.0%.
                         switch(this.Element.displayStatus)
                         {
                             case 0: this.TurnoutValue.text = this.Element.displayTurnout.ToString("F0");
                                     for (int i = 0; i < this.Element.Candidates.Count; ++i)
                                     {
                                        this.PersonEntries[i].Bar.Value.text = this.Element.displayValues[i].ToString("F0");
                                        this.PersonEntries[i].Bar.Set(this.Element.displayValues[i] / max * maxsize);
                                     }
                                     break;
                             case 1: this.TurnoutValue.text = this.Element.Turnout.ToString("F0");
                                     this.TurnoutPercentage.gameObject.SetActive(true);
                                     this.TurnoutPercentage.text = "| " + (((float)this.Element.Turnout / (float)this.Element.Suffrage) * 100).ToString("F1") + "%";
                                     for (int i = 0; i < this.Element.Candidates.Count; ++i)
                                     {
                                        this.PersonEntries[i].Bar.Value.text = this.Element.Data[i].Votes.ToString();
                                        this.PersonEntries[i].Bar.Percentage.gameObject.SetActive(true);
                                        this.PersonEntries[i].Bar.Percentage.text = "| " + (((float)this.Element.Data[i].Votes / (float)total) * 100).ToString("F1") + "%";
                                        this.PersonEntries[i].Bar.Set(((float)this.Element.Data[i].Votes / (float)max) * maxsize);
                                     }
                                     break;
                         }
                         break; //Presidential
            }
        }
        
        /// <summary>
        /// Starts the vote only while Checked is false, then swaps every row's icon for its count.
        /// </summary>
        public override void Vote(int n)
        {
            if (this.Element.Checked == false)
            {
                this.Element.vote_begin(n);
                foreach (UICalendarPersonElement person_entry in this.PersonEntries)
                {
                    person_entry.Vote.Icon.gameObject.SetActive(false);
                    person_entry.Vote.Count.gameObject.SetActive(true);
                }
            }
        }
    }
}
