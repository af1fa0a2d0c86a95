/*
 * Drives the calendar page for an event, either to choose a new one (ID 1) or to view a scheduled
 * one. To choose, OpenEvents lists the available events, and picking one puts its box on the page
 * with a duration of 2 to 8 turns. RefreshSlider keeps the duration and price in step with the
 * slider, and Confirm, once Requirements passes, books the event in the week and charges for it.
 * The view layout shows the event's effects, and Refresh offers the donation actions that Donate,
 * Fix and Steal carry out.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UICalendarEvent : UICalendarPage
    {
        [NonSerialized] public _Event Event;
        public Text NewEventName;
        public Text EventName;
        public GameObject Prepare;

        public GameObject PrepareSecond;
        public GameObject Cost;
        public Text CostName;
        public Text CostValue;

        public GameObject View;
        public Text Name;

        public Text DurationName;
        public Text DurationValue;
        public Slider DurationSlider;
        public Transform Box;

        public Text ChangesName;
        public Text DurationName2;
        public Text DurationValue2;

        public GameObject Party;
        public Image PartyIcon;
        public Text PartyName;

        public Text[] Values;
        public Image[] Sprites;

        public Button DonateButton;
        public Text DonateName;
        public Text DonateValue;
        public Button FixButton;
        public Text FixName;
        public Text FixValue;
        public Button StealButton;
        public Text StealName;
        public Text StealValue, StealValue2;

        internal void Initialize(_Event e)
        {
            Event = e;

            Window.SetTutorial(29);
            Window.SetPosition(-250);

            switch (ID)
            {
                case 1:
                    View.SetActive(false);
                    Prepare.SetActive(true);
                    break;
                default:
                    View.SetActive(true);
                    Prepare.SetActive(false);

                    var changes = UILaw.Changes(Event);
                    // OrderBy on a bool puts false first, so changes with a value of zero or more
                    // are listed before negative ones, keeping their order within each group.
                    changes = changes.OrderBy(x => x.value < 0).ToList();

                    // Only as many changes as there are icon slots are shown, and values are
                    // written without their sign.
                    for (int i = 0; i < Math.Min(changes.Count, Sprites.Length); i++)
                    {
                        Sprites[i].sprite = changes[i].sprite;
                        Sprites[i].gameObject.SetActive(true);
                        Values[i].text = Math.Abs(changes[i].value).ToString();
                        Values[i].gameObject.SetActive(true);
                    }

                    if (Event.Data.Type == _Event._Type.Party)
                    {
                        Party.SetActive(true);
                        PartyIcon.sprite = Event.Person.Party.ColorData.Party;
                        PartyName.text = Event.Person.Party.Name;
                    }
                    break;
            }

            Refresh();

            RefreshLanguage();
        }

        internal override void Refresh()
        {
            // Event stays null in the choose layout until one is picked, so cost and duration stay
            // hidden until then.
            if (Event != null)
            {
                PrepareSecond.SetActive(true);
                Cost.SetActive(true);
                DurationValue2.text = Event.Turns.ToString();

                if (Event.Data.Donation)
                {
                    // A party with a president gets Fix and Steal; any other party gets Donate.
                    if (Instance.Party.President != null)
                    {
                        FixButton.gameObject.SetActive(true);
                        FixValue.text = Event.CostDonate.ToString();
                        StealButton.gameObject.SetActive(true);
                        StealValue.text = Event.CostDonate.ToString();
                        // Steal's gain is half the cost rounded up, so a cost of 15 shows 8.
                        StealValue2.text = _Math.RoundUp(Event.CostDonate * 0.5f).ToString();
                    }
                    else
                    {
                        DonateButton.gameObject.SetActive(true);
                        DonateValue.text = Event.CostDonate.ToString();
                    }

                    // Each donation action can be used only once per event, and only while the
                    // page's week is the current turn; Donate also needs enough money.
                    DonateButton.interactable = Instance.Party.Money >= Event.CostDonate && !Event.donated && Window.Week.Turn == Instance.Turn ? true : false;
                    FixButton.interactable = !Event.donated && Window.Week.Turn == Instance.Turn ? true : false;
                    StealButton.interactable = !Event.donated && Window.Week.Turn == Instance.Turn ? true : false;
                }
            }
            else
            {
                PrepareSecond.SetActive(false);
                Cost.SetActive(false);
            }
        }

        internal override void RefreshLanguage()
        {
            NewEventName.text = Language.Description.NewEvent;
            EventName.text = Language.System.Event;
            CostName.text = Language.System.Cost;
            if (Event != null)
                Name.text = Language.Events[Event.ID].Name;
            ChangesName.text = Language.System.Changes;
            DurationName.text = Language.System.Duration;
            DurationName2.text = Language.System.Duration;
            DonateName.text = Language.System.Donate;
            FixName.text = Language.System.Fix;
            StealName.text = Language.System.Steal;
        }

        public void OpenEvents()
        {
            UIList list = Instantiate(Lib.Prefab.List, Window.Transform, false);
            Window.Windows.Add(list);
            list.Open(Window);

            foreach (_EventData data in _Event.GetAvailable())
            {
                UIEventBox element = Instantiate(Lib.Prefab.EventBox, list.Directory, false);
                element.Event = new _Event(data, 0);
                element.Mode = 1;
                element.RefreshStart();

                // Events that are not listed, or whose requirements fail, still appear but are
                // greyed out and cannot be picked.
                if (!element.Event.Listed())
                {
                    element.Button.targetGraphic.color = UI.DisabledColor;
                    element.Button.interactable = false;
                    continue;
                }

                if (!_Event.Requirements(element.Event.Data))
                {
                    element.Button.targetGraphic.color = UI.DisabledColor;
                    element.Button.interactable = false;
                    continue;
                }

                element.Action = () =>
                {
                    // Box holds only the picked event's box, so an earlier pick is destroyed
                    // before the new one is moved in.
                    if (Event != null)
                        Destroy(Box.GetChild(0).gameObject);
                    element.transform.SetParent(Box, false);

                    // The moved box no longer takes clicks, so it cannot be picked again from the
                    // page.
                    element.Button.targetGraphic.raycastTarget = false;
                    Event = element.Event;

                    Event.Settings = new _ElementSettings();
                    Event.Settings.Icon = new _Icon(20, 0);
                    Event.Settings.Offset = 0;
                    Event.Settings.Step = 1;
                    // With Offset 0 the duration runs from 2 to 8 turns in steps of 1.
                    Event.Settings.Min = Event.Settings.Offset + 2;
                    Event.Settings.Max = Event.Settings.Offset + 8;

                    DurationSlider.minValue = Event.Settings.Min;
                    DurationSlider.maxValue = Event.Settings.Max;

                    DurationSlider.value = DurationSlider.minValue;
                    Event.Turns = Event.Settings.Value;

                    Event.personID = Instance.Party.Leader.ID;

                    Refresh();
                    RefreshSlider();
                    Window.Calendar.Game.RefreshTurn();
                    list.Close();
                };
            }
        }

        /// <summary>
        /// Reads the slider through _Math.Round and snaps the value down to a multiple of Step: a
        /// rounded 7 with a Step of 2 becomes 7 - 7 % 2 = 6. The result becomes the event's turns,
        /// and its price is shown.
        /// </summary>
        public void RefreshSlider()
        {
            Event.Settings.Value = _Math.Round(DurationSlider.value);
            Event.Settings.Value -= Event.Settings.Value % Event.Settings.Step;
            DurationValue.text = Event.Settings.Value.ToString();

            Event.Turns = Event.Settings.Value;

            CostValue.text = Event.Price().ToString();

            Window.Calendar.Game.RefreshTurn();
        }

        /// <summary>
        /// The donation effects are handed to RemoveMoney as a callback and take place only when
        /// that call runs it: the event is marked donated, voters rise by a random 0.5 to 1.3 and
        /// corruption drops by a random amount from the 2 to 3 range.
        /// </summary>
        public void Donate()
        {
            Instance.Party.RemoveMoney(Event.CostDonate, () =>
            {
                Event.donated = true;
                Instance.Party.AddVoters(_Random.Range(0.5f, 1.3f));
                Instance.Country.RemoveCorruption(_Random.Range(2, 3));
                Refresh();
            });
        }

        /// <summary>
        /// Pays the donation cost from the country budget rather than the party, gains voters and
        /// cuts the remaining turns to 70 percent rounded up, so 5 turns become 4.
        /// </summary>
        public void Fix()
        {
            Instance.Country.RemoveBudget(Event.CostDonate);
            Instance.Party.AddVoters(_Random.Range(0.5f, 1.3f));
            Event.donated = true;
            Event.TurnsLeft = _Math.RoundUp(Event.TurnsLeft * 0.7f);
            Event.Turns = Event.TurnsLeft;
            Refresh();
            Instance.Game.RefreshCountry();
        }

        /// <summary>
        /// Takes the cost from the country budget, gives the party half of it rounded up as black
        /// money, adds 3 corruption and marks the event donated.
        /// </summary>
        public void Steal()
        {
            Instance.Country.RemoveBudget(Event.CostDonate);
            Instance.Party.AddBlack(_Math.RoundUp(Event.CostDonate * 0.5f));
            Event.donated = true;
            Instance.Country.AddCorruption(3);
            Refresh();
            Instance.Game.RefreshCountry();
            Instance.Game.RefreshMoney();
        }

        /// <summary>
        /// True only when an event has been picked and set up, its requirements hold and the party
        /// can pay its price.
        /// </summary>
        internal bool Requirements()
        {
            if (Event != null && Event.Settings != null && _Event.Requirements(Event.Data) && Instance.Party.Money >= Event.Price())
                return true;

            return false;
        }

        internal void Confirm()
        {
            // Expenditure is recorded from Price() before the money is taken, and the event
            // replaces whatever the week held.
            Event.TurnsLeft = Event.Settings.Value;
            Instance.Country.Calendar.Add(Event, Window.Week.Turn, _Calendar.Mode.Replace);
            Event.Expenditure = Event.Price();
            Instance.Party.RemoveMoney(Event.Expenditure);
            Window.Close();
            Instance.Save(Instance._Type.Auto);
        }
    }
}
