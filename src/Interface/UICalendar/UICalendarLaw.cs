/*
 * Drives a calendar page for a law vote. Depending on ID, Initialize shows either the Prepare
 * panel, where the player picks a lawmaker, a law and, in Change mode, an amendment, or the View
 * panel with the law box plus vote buttons or a withdraw button. The Open methods build list
 * windows whose picked entry is moved into PersonBox, LawBox or AmendmentBox and stored in a
 * prepare field, after which Refresh reveals the next step and its costs. Requirements checks
 * those picks, and Confirm turns them into a new _VoteLaw, charges its price and adds it to the
 * calendar.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UICalendarLaw : UICalendarPage
    {
        #region Components
        /// <summary>
        /// The vote this page shows; Initialize sets it, and Confirm replaces it with a newly built
        /// vote.
        /// </summary>
        [NonSerialized]
        public _VoteLaw VoteLaw;
        
        /// <summary>
        /// The prepare fields hold the picks made in the Prepare panel; each stays null until its
        /// list entry is chosen, and Requirements checks them before Confirm uses them.
        /// </summary>
        [NonSerialized]
        internal _Law prepareLaw;
        
        [NonSerialized]
        internal _Person preparePerson;
        
        [NonSerialized]
        internal _Amendment prepareAmendment;
        
        public GameObject Prepare;
        
        public GameObject View;

        /// <summary>
        /// The most recent list window opened by an Open method; the selection actions close it.
        /// </summary>
        [NonSerialized]
        private UIList uiList;

        /// <summary>
        /// Detail window for a law opened from the law list; a new one is created only while this
        /// field is null.
        /// </summary>
        [NonSerialized]
        private UILaw uiLaw;

        public Image Image;

        public Text Title;

        public Text PersonName;
        
        public Transform PersonBox;
        
        public Text LawName;
        
        public Transform LawBox;
        
        public Text AmendmentName;
        
        public Transform AmendmentBox;
        
        public GameObject LawObject;
        
        public GameObject Cost;
        
        public GameObject Amendment;
        
        public Text CostName;
        
        public Text CostMoney;
        
        public Text CostBudget;
        
        public Text CostTime;
        
        public GameObject CostMoneyObject;
        
        public GameObject CostBudgetObject;
        
        public GameObject CostTimeObject;
        
        public GameObject VoteObject;
        
        public Button Withdraw;

        public Text WithdrawName;

        public Text WithdrawValue;

        public Text NoDescription;

        public Text YesDescription;

        public Transform Vertical;
        #endregion
        
        /// <summary>
        /// Law box shown in the View panel, instantiated on first use and reused on later
        /// Initialize calls.
        /// </summary>
        [NonSerialized]
        internal UILawBox Law;
        
        /// <summary>
        /// Vote button slots; Initialize and Refresh write to indices 0 to 2.
        /// </summary>
        public UIVote[] Votes;

        /// <summary>
        /// Stores the vote, places the window, then sets up panels by ID: 1 shows Prepare with a
        /// tutorial chosen by mode, 2 and 4 show View with the vote buttons, and 3 shows View
        /// without them. Refresh and RefreshLanguage run last so the texts match the chosen layout.
        /// </summary>
        internal void Initialize(_VoteLaw votelaw)
        {
            this.VoteLaw = votelaw;
            this.Window.SetPosition(-470);
            switch(this.ID)
            {
                case 1: this.View.SetActive(false);
                        this.Prepare.SetActive(true);
                        switch (this.VoteLaw.Mode)
                        {
                            case _Law._Mode.Write: this.Window.SetTutorial(_Tutorial.Code.Parliament1); break; 
                            case _Law._Mode.Remove: this.Window.SetTutorial(_Tutorial.Code.Parliament2); break;
                            case _Law._Mode.Change: this.Window.SetTutorial(_Tutorial.Code.Revolution3); break;
                        }
                        break;
                case 2:
                case 4: this.Window.SetTutorial(_Tutorial.Code.Parliament3);
                        this.View.SetActive(true);
                        this.Prepare.SetActive(false);
                        this.VoteObject.SetActive(true);
                        // Creating the law box only when it is missing keeps repeated Initialize
                        // calls from stacking boxes under Vertical.
                        if (this.Law == null) this.Law = Instantiate(Lib.Prefab.LawBox, this.Vertical, false);
                        this.Law.Law = this.VoteLaw.Law;
                        this.Law.Initialize(this.Window);
                        // When the vote has already been run, the first three Data entries give
                        // the lawmaker counts, and each slot's icon is swapped for its count.
                        if (this.VoteLaw.Checked && this.VoteLaw.Data.Count > 0)
                            for (int i = 0; i < 3; ++i)
                            {
                                this.Votes[i].Count.text = this.VoteLaw.Data[i].Lawmakers.Count.ToString();
                                this.Votes[i].Icon.gameObject.SetActive(false);
                                this.Votes[i].Count.gameObject.SetActive(true);
                            }
                        break;
                case 3: this.View.SetActive(true);
                        this.Prepare.SetActive(false);
                        this.VoteObject.SetActive(false);
                        if (this.Law == null) this.Law = Instantiate(Lib.Prefab.LawBox, this.Vertical, false); 
                        this.Law.Law = this.VoteLaw.Law;
                        this.Law.Initialize(this.Window);
                        // Withdraw is offered only when the proposer has a party and it differs
                        // from the player's; Vertical is moved down to make room for the button.
                        if (this.VoteLaw.Person.Party != null && this.VoteLaw.Person.Party != Instance.Party)
                        {
                            this.Vertical.localPosition = new Vector3(0, -310);
                            this.Withdraw.gameObject.SetActive(true);
                        }
                        break;
            }
            this.Refresh();
            this.RefreshLanguage();
        }

        /// <summary>
        /// Each step of the Prepare panel appears only once the step before it is filled: a
        /// lawmaker reveals the law row, and a law reveals either the amendment row (Change) or the
        /// costs. Every case ends by refreshing the game's turn display.
        /// </summary>
        internal override void Refresh()
        {
            this.Image.sprite = this.VoteLaw.Icon.Sprite;
            switch(this.ID)
            {
                case 1: if (this.preparePerson != null) this.LawObject.SetActive(true);
                        if (this.prepareLaw != null)
                        {
                            if (this.VoteLaw.Mode == _Law._Mode.Change)
                            {
                                this.Amendment.SetActive(true);
                                if (this.prepareAmendment != null)
                                {
                                    this.Cost.SetActive(true);
                                    this.CostBudget.text = this.prepareLaw.CostBudget.ToString();
                                    this.CostBudgetObject.SetActive(true);
                                }
                            }
                            else
                            {
                                this.Cost.SetActive(true);
                                // The money cost comes from _VoteLaw.Price for this law, lawmaker
                                // and the week's turn, the same call that Requirements and Confirm
                                // make.
                                this.CostMoney.text = _VoteLaw.Price(this.prepareLaw, this.preparePerson, this.Window.Week.Turn).ToString();
                                this.CostBudget.text = this.prepareLaw.CostBudget.ToString();
                                this.CostMoneyObject.SetActive(true);
                                this.CostBudgetObject.SetActive(true);
                                switch (this.VoteLaw.Mode)
                                {
                                    // A turn cost of zero or less is shown as a dash: CostTurns 3
                                    // shows 3, while 0 shows -.
                                    case _Law._Mode.Write: this.CostTimeObject.SetActive(true); this.CostTime.text = this.prepareLaw.CostTurns > 0 ? this.prepareLaw.CostTurns.ToString() : "-"; break;
                                    case _Law._Mode.Remove: break;
                                }
                            }
                        }
                        break;
                // Case 2 shows the running displayValues, while case 4 shows final lawmaker counts
                // from Data.
                case 2: if (this.VoteLaw.displayValues != null)
                            for (int i = 0; i < 3; ++i)
                                this.Votes[i].Count.text = this.VoteLaw.displayValues[i].ToString();        
                        break;
                case 4: if (this.VoteLaw.Data.Count > 0)
                            for (int i = 0; i < 3; ++i)
                                this.Votes[i].Count.text = this.VoteLaw.Data[i].Lawmakers.Count.ToString();
                        break;
                case 3: this.WithdrawValue.text = this.VoteLaw.CostWithdraw.ToString();
                        // Withdraw is enabled only if the player's Black funds cover the cost:
                        // with Black 50, a cost of 40 enables it and a cost of 60 disables it.
                        this.Withdraw.interactable = Instance.Party.Black >= this.VoteLaw.CostWithdraw ? true : false;
                        break;
            }
            this.Window.Calendar.Game.RefreshTurn();
        }

        internal override void RefreshLanguage()
        {
            this.PersonName.text = Language.System.Lawmaker;
            this.LawName.text = Language.System.Law;
            this.CostName.text = Language.System.Cost;
            this.WithdrawName.text = Language.System.Withdraw;
            switch(this.VoteLaw.Mode)
            {
                case _Law._Mode.Write: this.Title.text = Language.System.NewLaw;
                                       this.NoDescription.text = Language.System.Decline;
                                       this.YesDescription.text = Language.System.Approve;
                                       break;
                case _Law._Mode.Remove: this.Title.text = Language.System.RemoveLaw;
                                        this.NoDescription.text = Language.System.Keep;
                                        this.YesDescription.text = Language.System.Abolish;
                                        break;
                case _Law._Mode.Change: this.Title.text = Language.System.ChangeLaw;
                                        this.NoDescription.text = Language.System.Cancel;
                                        this.YesDescription.text = Language.System.Change;
                                        this.AmendmentName.text = Language.System.Amendment;
                                        break;
            }
        }
        
        /// <summary>
        /// Lists the player's party lawmakers; those with Busy above zero are greyed and not
        /// clickable. Picking one destroys the previous choice in PersonBox, moves the clicked
        /// element there, turns off its raycast so it no longer reacts as a button, stores the
        /// person, refreshes and closes the list.
        /// </summary>
        public void OpenPersons()
        {
            this.uiList = Instantiate(Lib.Prefab.List, this.Window.Transform, false);
            this.Window.Windows.Add(this.uiList);
            this.uiList.Open(this.Window);
            foreach (_Person person in Instance.Party.Lawmakers)
            {
                UIPersonElement person_element = Instantiate(Lib.Prefab.PersonBox, this.uiList.Directory, false);
                person_element.Person = person;
                person_element.RefreshStart();
                if (person_element.Person.Busy > 0)
                {
                    person_element.Button.targetGraphic.color = UI.DisabledColor;
                    person_element.Button.interactable = false;
                }
                else
                {
                    person_element.Action = () =>
                    {
                        if (this.preparePerson != null)
                        {
                            // PersonBox holds only the chosen element, so child 0 is the previous
                            // selection.
                            Destroy(this.PersonBox.GetChild(0).gameObject);
                        }
                        this.preparePerson = person_element.Person;
                        person_element.transform.SetParent(this.PersonBox, false);
                        person_element.Button.targetGraphic.raycastTarget = false;
                        this.Refresh();
                        this.uiList.Close();
                    };
                }
            }
        }

        /// <summary>
        /// Lists the laws available for the vote's mode, sorted by name. Clicking a law opens its
        /// detail window with the chosen lawmaker attached, and confirming there selects the law
        /// the same way persons are selected.
        /// </summary>
        public void OpenLaws()
        {
            this.uiList = Instantiate(Lib.Prefab.List, this.Window.Transform, false);
            this.Window.Windows.Add(this.uiList);
            this.uiList.Open(this.Window);

            List<_Law> _laws = null;
            switch(this.VoteLaw.Mode)
            {
                case _Law._Mode.Write: _laws = Instance.Country.AvailableLawsWriteUI.OrderBy(x => x.Data.Name).ToList(); break;
                case _Law._Mode.Remove: _laws = Instance.Country.AvailableLawsRemoveUI.OrderBy(x => x.Data.Name).ToList(); break;
                case _Law._Mode.Change: _laws = Instance.Country.AvailableLawsChangeUI.OrderBy(x => x.Data.Name).ToList(); break;
            }

            foreach (_Law law in _laws)
            {
                UILawBox law_box = Instantiate(Lib.Prefab.LawBox, this.uiList.Directory, false);
                law_box.Mode = 2;
                law_box.Law = law;
                law_box.RefreshStart();
                law_box.Action = () =>
                        {
                            if (this.uiLaw == null)
                            {
                                this.uiLaw = Instantiate(Lib.Prefab.Law, this.uiList.Transform, false);
                                this.uiList.Windows.Add(this.uiLaw);
                                this.uiLaw.Law = law;
                                this.uiLaw.Law.Lawmaker = this.preparePerson;
                                // A confirm action is attached only if no VotesCooldown entry has
                                // this law's ID at element 0, or if the law is already among
                                // NextVotes; otherwise the detail window opens without one.
                                if (Instance.Country.VotesCooldown.Any(x => x[0] == law.ID) == false
                                || Instance.Country.NextVotes.Any(x => x.ID == law.ID)) this.uiLaw.ConfirmAction = () =>
                                {
                                    if (this.prepareLaw != null)
                                    {
                                        Destroy(this.LawBox.GetChild(0).gameObject);
                                        // Picking a different law drops any amendment chosen for
                                        // the old one, since the amendment list depends on the
                                        // law.
                                        if (this.prepareLaw != law_box.Law && this.prepareAmendment != null)
                                        {
                                            Destroy(this.AmendmentBox.GetChild(0).gameObject);
                                            this.prepareAmendment = null;
                                        }
                                    }
                                    this.prepareLaw = law_box.Law;
                                    law_box.transform.SetParent(this.LawBox, false);
                                    law_box.Button.targetGraphic.raycastTarget = false;
                                    this.Refresh();
                                    this.uiList.Close();
                                };
                                this.uiLaw.Open(this.uiList);
                            }
                        };
            }
        }

        /// <summary>
        /// Lists the amendments available for the chosen law, ordered by OrderID; it reads
        /// prepareLaw, so a law must be selected first. The amendment matching index 0 of the law's
        /// list is disabled, in line with the Requirements rule that the new amendment must differ
        /// from it.
        /// </summary>
        public void OpenAmendments()
        {
            this.uiList = Instantiate(Lib.Prefab.List, this.Window.Transform, false);
            this.Window.Windows.Add(this.uiList);
            this.uiList.Open(this.Window);
            List<_Amendment> _amendments = Instance.Country.AvailableAmendments(this.prepareLaw).OrderBy(x=> x.Data.OrderID).ToList();
            foreach (_Amendment amendment in _amendments)
            {
                UIAmendmentBox amendment_box = Instantiate(Lib.Prefab.AmendmentBox, this.uiList.Directory, false);
                amendment_box.Amendment = amendment;
                amendment_box.RefreshStart();
                if (amendment_box.Amendment.ID == this.prepareLaw.Amendments[0].ID)
                {
                    amendment_box.Button.targetGraphic.color = UI.DisabledColor;
                    amendment_box.Button.interactable = false;
                }
                else
                {
                    amendment_box.Action = () =>
                    {
                        if (this.prepareAmendment != null)
                        {
                            Destroy(this.AmendmentBox.GetChild(0).gameObject);
                        }
                        this.prepareAmendment = amendment_box.Amendment;
                        amendment_box.transform.SetParent(this.AmendmentBox, false);
                        amendment_box.Button.targetGraphic.raycastTarget = false;
                        this.Refresh();
                        this.uiList.Close();
                    };
                }
            }
               
        }
        
        /// <summary>
        /// Ignored while any game window is open. The vote starts only while Checked is false,
        /// after which every slot's icon is hidden and its count shown.
        /// </summary>
        public override void Vote(int n)
        {
            if (Instance.Game.Windows.Count > 0) return;

            if (this.VoteLaw.Checked == false)
            {
                this.VoteLaw.vote_begin(n);
                foreach (UIVote vote in this.Votes)
                {
                    vote.Icon.gameObject.SetActive(false);
                    vote.Count.gameObject.SetActive(true);
                }
            }
        }
        
        /// <summary>
        /// Withdraws the vote, then removes the page from its week.
        /// </summary>
        public void ButtonWithdraw()
        {
            this.VoteLaw.Withdraw();
            this.Remove();
        }

        /// <summary>
        /// The week's element is cleared before that week is refreshed in the simple calendar, so
        /// the refresh sees an empty week; the window then closes and the game autosaves.
        /// </summary>
        internal void Remove()
        {
            this.Window.Week.Element = null;
            this.Window.Calendar.Simple.Refresh(this.Window.Week.ID);
            this.Window.Close();
            Instance.Save(Instance._Type.Auto);
        }

        /// <summary>
        /// Write and Remove need a lawmaker, a law and party money of at least the price. Change
        /// needs a lawmaker, a law with at least one amendment, and a chosen amendment whose ID
        /// differs from the law's first one; it does not check funds.
        /// </summary>
        internal bool Requirements()
        {
            switch(this.VoteLaw.Mode)
            {
                case _Law._Mode.Write:
                case _Law._Mode.Remove: 
                        if (   this.preparePerson != null
                            && this.prepareLaw != null
                            && Instance.Party.Money >= _VoteLaw.Price(this.prepareLaw, this.preparePerson, this.Window.Week.Turn)
                           ) return true;
                        break;
                case _Law._Mode.Change: 
                        if (  this.preparePerson != null
                           && this.prepareLaw != null
                           && this.prepareAmendment != null
                           && this.prepareLaw.Amendments.Count > 0
                           && this.prepareLaw.Amendments[0].ID != this.prepareAmendment.ID
                           ) return true;
                        break;
            }
            return false;
        }

        /// <summary>
        /// Builds the scheduled vote from the picks and applies its effects in order: charge the
        /// price, set the lawmaker, mark the lawmaker busy, update ideology statistics, then add
        /// the vote to the calendar, close, autosave and refresh the parliament panel.
        /// </summary>
        internal void Confirm()
        {
            switch(this.VoteLaw.Mode)
            {
                case _Law._Mode.Write: 
                // The new vote must exist before Expenditure is set on it; Write and Remove pay
                // from party money.
                case _Law._Mode.Remove: this.VoteLaw = new _VoteLaw(this.VoteLaw.Mode, this.prepareLaw, this.preparePerson);
                                        this.VoteLaw.Expenditure = _VoteLaw.Price(this.VoteLaw.Law, this.preparePerson, this.Window.Week.Turn);
                                        Instance.Party.RemoveMoney(this.VoteLaw.Expenditure);
                                        break;
                // Change builds a fresh law from the chosen law's data, pays from the country
                // budget, and makes the chosen amendment the law's only one.
                case _Law._Mode.Change: this.VoteLaw = new _VoteLaw(this.VoteLaw.Mode, new _Law(this.prepareLaw.Data), this.preparePerson);
                                        this.VoteLaw.Expenditure = _VoteLaw.Price(this.VoteLaw.Law, this.preparePerson, this.Window.Week.Turn);
                                        Instance.Country.RemoveBudget(this.VoteLaw.Expenditure);
                                        this.VoteLaw.Law.Amendments.Clear();
                                        this.VoteLaw.Law.Amendments.Add(this.prepareAmendment);
                                        break;
            }
            switch(this.VoteLaw.Mode)
            {
                case _Law._Mode.Write:
                case _Law._Mode.Change: this.VoteLaw.Law.Lawmaker = this.preparePerson; break;
                case _Law._Mode.Remove: break;
            }
            switch(this.VoteLaw.Mode)
            {
                // Busy keeps the lawmaker out of the person list: 2 for Write and Change, 3 for
                // Remove. Writing a TAX law also removes party voters by a random amount from 0.5
                // to 1.2.
                case _Law._Mode.Write: this.preparePerson.Busy = 2; 
                                       if (this.VoteLaw.Law.Data.Type == _Law._Type.TAX) Instance.Party.RemoveVoters(_Random.Range(0.5f, 1.2f)); 
                                       break;
                case _Law._Mode.Remove: this.preparePerson.Busy = 3; break;
                case _Law._Mode.Change: this.preparePerson.Busy = 2; break;
            }
            switch(this.VoteLaw.Mode)
            {
                // The law's ideology with the highest Number gains one point in the
                // favourite-ideology statistics on Write and loses one on Remove.
                case _Law._Mode.Write: int id = this.VoteLaw.Law.Data.Ideologies.OrderByDescending(x => x.Number).FirstOrDefault().ID;
                                       Statistics.Data.FavouriteIdeology.Add(id, 1);
                                       break;
                case _Law._Mode.Remove: id = this.VoteLaw.Law.Data.Ideologies.OrderByDescending(x => x.Number).FirstOrDefault().ID;
                                       Statistics.Data.FavouriteIdeology.Remove(id, 1);
                                       break;
            }
            // Replace mode puts the vote into this week's turn on the country calendar.
            Instance.Country.Calendar.Add(this.VoteLaw, this.Window.Week.Turn, _Calendar.Mode.Replace);
            this.Window.Close();
            Instance.Save(Instance._Type.Auto);
            Instance.Country.Parliament.RefreshPanel();
        }
    }
}
