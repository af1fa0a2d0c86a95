/*
 * Shows one person's details in a window and offers the actions the player may take on them.
 * RefreshStart fills the editable name once. RefreshAlways first hides every conditional action
 * button, then calls Refresh, which shows only the buttons that fit the person's state and sets
 * whether each can be pressed. Each Button handler calls the matching action on the person and
 * refreshes the window; some also refresh the focused party view, and Fire and Assassinate close
 * the window afterwards. Ok writes the edited name back and auto-saves.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
 public class UIPerson : UIWindow
 {
 // PROPERTIES
 [NonSerialized]
 internal _Person Person;

 public Image Background;
 public Image Icon;
 public InputField InputName;
 public Text Party;
 public GameObject LeaderIcon;
 public Text Age;
 public Text AgeName;
 public Text Popularity;
 public Text PopularityName;
 public Text Experience;
 public Text ExperienceName;
 public Text Loyalty;
 public Text LoyaltyName;
 public Button Leader;
 public Text LeaderName;
 public Button Bonus;
 public Text BonusValue;
 public Button Fire;
 public Text FireName;
 public Button Buy;
 public Text BuyValue;
 public Text BuyName;
 public Button BuyVote;
 public Text BuyVoteValue;
 public Text BuyVoteName;
 public Button BuyPartyVote;
 public Text BuyPartyVoteValue;
 public Text BuyPartyVoteName;
 public Button Assassinate;
 public Text AssassinateValue;
 public Text AssassinateName;
 public GameObject AssassinateLock;
 public GameObject Absence;
 public Text AbsenceName;
 public Text AbsenceValue;
 public GameObject Scandal;
 public Text ScandalName;
 public Text ScandalValue;
 public Button Commemorate;
 public Text CommemorateName;
 public Text CommemorateValue;
 public GameObject CommemorateLock;
 public Image Busy;
 public Button Research;
 public Text ResearchName;
 public Text ResearchCost;
 public Button Steal;
 public Text StealName;
 public Text StealCost;
 public Button Veto;
 public Text VetoName;
 public Text VetoCost;
 public Button Mission;
 public Text MissionValue;
 public Button Hire;
 public Text HireMoney;

 public Sprite WomanBackground;
 public Sprite ManBackground;

 internal override void RefreshStart()
 {
  InputName.text = Person.Name;
  Refresh();
 }

 /// <summary>
 /// Writes the stats and decides which buttons appear. The branch depends on status and party: dead
 /// people get Commemorate, people without a party get Hire, members of the player's party get
 /// leader and degree actions, and members of any other party get Buy, Assassinate and vote buying.
 /// </summary>
 public void Refresh()
 {
  Age.text = Person.Age.ToString();

  // The party name is written only for these four degrees; other degrees leave the text as it was.
  switch (Person.Degree)
  {
   case _Person._Degree.Activist:
   case _Person._Degree.Lawmaker:
   case _Person._Degree.Minister:
   case _Person._Degree.President:
   Party.text = Person.Party.Fullname;
   break;
  }

  Icon.sprite = Person.Sprite;

  // A size of zero or less keeps the icon's current scale; a size of 1.5 scales it by 1.5 on every
  // axis.
  if (Person.Size > 0)
  Icon.rectTransform.localScale = new Vector3(1, 1, 1) * Person.Size;

  switch (Person.Sex)
  {
   case _Person._Sex.Man:
   Background.sprite = ManBackground;
   break;

   case _Person._Sex.Woman:
   Background.sprite = WomanBackground;
   break;
  }

  Popularity.text = Person.Popularity.Value.ToString();
  Experience.text = Person.Experience.Value.ToString();
  Loyalty.text = Person.Loyalty.Value.ToString();

  if (Person.Absence > 0)
  {
   Absence.SetActive(true);
   AbsenceValue.text = Person.Absence.ToString();
  }

  if (Person.Scandals > 0)
  {
   Scandal.SetActive(true);
   ScandalValue.text = Person.Scandals.ToString();
  }

  // While the parliament has a running routine, routine becomes false and every action button
  // below becomes non-pressable.
  bool routine = true;

  if (Instance.Country.Parliament.currentRoutine != null)
  routine = false;

  if (Person.Leader)
  LeaderIcon.SetActive(true);
  else
  LeaderIcon.SetActive(false);

  if (Person.Busy > 0)
  {
   Busy.gameObject.SetActive(true);
   Busy.sprite = Person.BusySprite;
  }

  if (Person.Status == _Person._Status.Dead)
  {
   Commemorate.gameObject.SetActive(true);
   CommemorateValue.text = Person.CostCommemorate.ToString();
   Commemorate.interactable = Instance.Party.Money >= Person.CostCommemorate && !Person.Commemorated && routine ? true : false;
  }
  else
  {
   if (Person.Party == null)
   {
    Hire.gameObject.SetActive(true);
    HireMoney.text = Person.CostHire.ToString();
    Hire.interactable = Instance.Party.Money >= Person.CostHire && routine ? true : false;
   }
   else if (Instance.Party == Person.Party)
   {
    if (!Person.Leader)
    Leader.gameObject.SetActive(true);

    switch (Person.Degree)
    {
     case _Person._Degree.Activist:
     case _Person._Degree.Lawmaker:
     Mission.gameObject.SetActive(true);
     MissionValue.text = Person.CostMission.ToString();

     // Bonus appears only while loyalty is below its maximum: 4 of 5 shows it, and 5 of 5 does
     // not.
     if (Person.Loyalty.Value < Person.Loyalty.Max)
     {
      Bonus.gameObject.SetActive(true);
      BonusValue.text = Person.CostBonus.ToString();
     }

     // Fire is offered only when the party has more than one member and the person is not the
     // leader.
     if (Instance.Party.Members.Count > 1 && !Person.Leader)
     {
      Fire.gameObject.SetActive(true);
      Fire.interactable = Person.Busy == 0 && routine ? true : false;
     }
     break;

     case _Person._Degree.President:
     Research.gameObject.SetActive(true);
     ResearchCost.text = Person.CostResearch.ToString();

     Steal.gameObject.SetActive(true);
     StealCost.text = Person.CostSteal.ToString();

     Veto.gameObject.SetActive(true);

     // The veto cost is known only when this week's element is a law vote; otherwise the label is
     // cleared.
     if (Instance.Country.Calendar.Week.Element is _VoteLaw)
     VetoCost.text = ((_VoteLaw)Instance.Country.Calendar.Week.Element).CostVeto.ToString();
     else
     VetoCost.text = string.Empty;
     break;
    }

    // These flags are set for every member of the player's party, whatever the degree; the
    // visibility set above decides which buttons are seen. Research, Steal and Veto are paid from
    // the country budget, and Bonus and Mission from party money.
    Bonus.interactable = Instance.Party.Money >= Person.CostBonus && Person.Loyalty.Value < Person.Loyalty.Max && routine ? true : false;

    Research.interactable = Instance.Party.Country.ResearchCurrent != null && Person.Busy == 0 && Instance.Country.Budget >= Person.CostResearch && routine ? true : false;

    Steal.interactable = Instance.Country.Budget >= Person.CostSteal && Person.Busy == 0 && routine ? true : false;

    Veto.interactable = Instance.Country.Calendar.Week.Element is _VoteLaw && !Instance.Country.Calendar.Week.Element.Checked && Instance.Country.Budget >= ((_VoteLaw)Instance.Country.Calendar.Week.Element).CostVeto && Person.Busy == 0 && routine ? true : false;

    Mission.interactable = Instance.Party.Money >= Person.CostMission && Person.Busy == 0 && routine ? true : false;
   }
   else
   {
    Buy.gameObject.SetActive(true);
    BuyValue.text = Person.CostBuy.ToString();

    Assassinate.gameObject.SetActive(true);
    AssassinateValue.text = Person.CostAssassinate.ToString();

    // Vote buying is never offered for a president, and only while this week's element is an
    // unchecked vote and the player's party has at least one lawmaker.
    if (Person.Degree != _Person._Degree.President)
    {
     if (Instance.Country.Calendar.Week.Element is _Vote && !Instance.Country.Calendar.Week.Element.Checked && Instance.Party.Lawmakers.Count > 0)
     {
      // A leader whose party has more than one lawmaker sells the whole party's vote; any other
      // person sells a single vote.
      if (Person.Leader && Person.Party.Lawmakers.Count > 1)
      {
       BuyPartyVote.gameObject.SetActive(true);
       BuyPartyVoteValue.text = Person.CostPartyVote.ToString();
      }
      else
      {
       BuyVote.gameObject.SetActive(true);
       BuyVoteValue.text = Person.CostVote.ToString();
      }
     }
    }

    // These purchases are paid from black money and need loyalty of 3 or less. With Black 50, cost
    // 40 and loyalty 3, Buy is enabled; with loyalty 4 it is disabled. Both vote purchases also
    // need nextVotePartyID to be 0.
    Buy.interactable = Instance.Party.Black >= Person.CostBuy && Person.Loyalty.Value <= 3 && Person.Busy == 0 && Person.Locked == 0 && routine ? true : false;
    BuyVote.interactable = Person.nextVotePartyID == 0 && Instance.Party.Lawmakers.Count > 0 && Instance.Party.Black >= Person.CostVote && Person.Loyalty.Value <= 3 && Person.Busy == 0 && routine ? true : false;
    BuyPartyVote.interactable = Person.nextVotePartyID == 0 && Instance.Party.Lawmakers.Count > 0 && Instance.Party.Black >= Person.CostPartyVote && Person.Loyalty.Value <= 3 && Person.Busy == 0 && routine ? true : false;
    Assassinate.interactable = Instance.Party.Black >= Person.CostAssassinate && Person.Busy == 0 && Person.Locked == 0 && routine ? true : false;
   }
  }
 }

 /// <summary>
 /// Hides every conditional action button before Refresh shows the ones that apply, so buttons from
 /// an earlier state do not remain after an action changes the person.
 /// </summary>
 internal override void RefreshAlways()
 {
  Buy.gameObject.SetActive(false);
  BuyVote.gameObject.SetActive(false);
  BuyPartyVote.gameObject.SetActive(false);
  Assassinate.gameObject.SetActive(false);
  Leader.gameObject.SetActive(false);
  Bonus.gameObject.SetActive(false);
  Mission.gameObject.SetActive(false);
  Fire.gameObject.SetActive(false);
  Research.gameObject.SetActive(false);
  Steal.gameObject.SetActive(false);
  Veto.gameObject.SetActive(false);
  Hire.gameObject.SetActive(false);
  Bonus.gameObject.SetActive(false);

  Refresh();
 }

 public void ButtonLeader()
 {
  Person.SetLeader();
  RefreshAlways();
  Instance.Game.Party.RefreshFocused();
 }

 public void ButtonBonus()
 {
  Person.Bonus();
  RefreshAlways();
  Instance.Game.Party.RefreshFocused();
 }

 /// <summary>
 /// Refreshes the party list and closes this window instead of refreshing it.
 /// </summary>
 public void ButtonFire()
 {
  Person.Fire();
  Instance.Game.Party.RefreshFocused();
  Close();
 }

 public void ButtonBuy()
 {
  Person.Buy(Instance.Party);
  RefreshAlways();
 }

 public void ButtonBuyVote()
 {
  Person.BuyVote(Instance.Party);
  RefreshAlways();
 }

 public void ButtonBuyPartyVote()
 {
  Person.BuyPartyVote(Instance.Party);
  RefreshAlways();
 }

 public void ButtonResearch()
 {
  Person.Research();
  RefreshAlways();
 }

 public void ButtonSteal()
 {
  Person.Steal();
  RefreshAlways();
 }

 public void ButtonVeto()
 {
  Person.Veto();
  RefreshAlways();
 }

 public void ButtonHire()
 {
  Person.Hire();
  Instance.Game.Party.RefreshFocused();
  RefreshAlways();
 }

 public void ButtonMission()
 {
  Person.StartMission();
  RefreshAlways();
 }

 public void ButtonAssassinate()
 {
  Person.Assassinate();
  RefreshAlways();
  Close();
 }

 public void ButtonCommemorate()
 {
  Person.Commemorate();
  RefreshAlways();
 }

 internal override void RefreshLanguage()
 {
  AgeName.text = Language.System.Age;
  AgeName.font = Language.Bold;
  PopularityName.text = Language.System.Popularity;
  PopularityName.font = Language.Bold;
  ExperienceName.text = Language.System.Experience;
  ExperienceName.font = Language.Bold;
  LoyaltyName.text = Language.System.Loyalty;
  LoyaltyName.font = Language.Bold;
  InputName.textComponent.font = Language.Bold;
  Party.font = Language.Bold;

  AbsenceName.text = Language.System.Absences;
  ScandalName.text = Language.System.Scandals;

  BuyName.text = Language.System.Buy;
  BuyVoteName.text = Language.System.BuyVote;
  BuyPartyVoteName.text = Language.System.BuyPartyVote;
  AssassinateName.text = Language.System.Assassinate;
  CommemorateName.text = Language.System.Commemorate;
  ResearchName.text = Language.System.Research;
  StealName.text = Language.System.Steal;
  VetoName.text = Language.System.Veto;

  LeaderName.text = Language.System.Leader;
  FireName.text = Language.System.Fire;
 }

 /// <summary>
 /// Copies the edited name onto the person, refreshes the focused party view so it shows the new
 /// name, and auto-saves.
 /// </summary>
 public void Ok()
 {
  Person.Name = InputName.text;
  Instance.Game.Party.RefreshFocused();
  Instance.Save(Instance._Type.Auto);
 }

 public void Help()
 {
 }

 /// <summary>
 /// Removes this window from the game's window list before the base close.
 /// </summary>
 public override void Close()
 {
  Instance.Game.Windows.Remove(this);
  base.Close();
 }
 }
}
