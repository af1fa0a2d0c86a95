/*
 * Drives the page shown for one calendar week. Open reads the week's element, picks a page prefab
 * and a numeric state for it, builds the page under Offest, and then starts the open animation
 * either immediately or through Calendar.Simple. The Prepare methods fill an empty week: each one
 * builds a page for a new item and registers that page's Confirm and Requirements on Calendar as
 * the current selection. Back, Close and Remove undo or finish that work. Back clears the
 * selection and reopens the week. Close also resets the parliament view. Remove deletes the week's
 * element and autosaves. Almost every path ends with Calendar.Game.RefreshTurn so the turn
 * controls match the new selection.
 */
namespace Politics
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class UICalendarWindow : UIWindow
    {
        /// <summary>
        /// Set by the owning calendar rather than by the inspector; every Prepare, Back, Close and
        /// OpenCalendar call goes through it.
        /// </summary>
        [NonSerialized]
        internal UICalendar Calendar;
        [NonSerialized]
        internal _Week Week;
        public Text WeekValue;
        public Text Year;
        public Image Background;
        public GameObject BackObject;
        public GameObject HelpObject;
        public RectTransform Offest;
        public UICalendarMenu Menu;
        public GameObject[] Prefabs;
        /// <summary>
        /// The page built most recently, either by Open or by a Prepare method.
        /// </summary>
        internal UICalendarPage currentPage;
        /// <summary>
        /// Help topic stored by SetTutorial and opened later by Help.
        /// </summary>
        int tutorialID;
    
        internal override void RefreshStart()
        {
            WeekValue.text = Week.ID.ToString();
            Year.text = Week.Year.Date.ToString();
            Menu.RefreshStart();
        }

        /// <summary>
        /// Shows the given week. Prefab 0 means the week has no element; it shows the menu and
        /// destroys the existing page. Any other prefab builds that page.
        /// </summary>
        public void Open(_Week week, bool immediate)
        {
            Week = week;
            if (week.isPast)
            {
                // Only past weeks get this fixed background colour; the colour is not set anywhere
                // else in this method.
                Background.color = _Color.ToColor("E5E5E5FF");
            }
            // Prefab indexes Prefabs and also selects the switch case below. ID is the page state
            // passed to both the page and the element.
            int Prefab = 0;
            int ID = 0;
            if (Week.Element != null)
            {
                Prefab = Week.Element.uiID;
                // The state depends on two things: whether this week's element is also the element
                // of the country calendar's own week, and whether it is Checked. The same element
                // and unchecked gives 2, any element that is checked gives 4, and a different
                // element that is unchecked gives 3.
                if (Week.Element == Instance.Country.Calendar.Week.Element)
                {
                    if (Week.Element.Checked)
                    {
                        ID = 4;
                    }
                    else
                    {
                        ID = 2;
                    }
                }
                else if (Week.Element.Checked)
                {
                    ID = 4;
                }
                else 
                { 
                    ID = 3; 
                }
            }
            // Opening a week directly never shows the Back button; only the Prepare methods turn
            // it on.
            BackObject.SetActive(false);
            // Resets the animation's end position to 0 before each opening.
            SetPosition(0);
            if (Prefab == 0)
            {
                Menu.gameObject.SetActive(true);
                if (currentPage != null)
                {
                    Destroy(currentPage.gameObject);
                }
            }
            else
            {
                Menu.gameObject.SetActive(false);
                // The prefab comes from the element's uiID, so uiID must be a valid index into
                // Prefabs. Instantiating with false keeps the prefab's local layout under Offest.
                currentPage = Instantiate(Prefabs[Prefab], Offest, false).GetComponent<UICalendarPage>();
                currentPage.Window = this;
                currentPage.ID = ID;
                Week.Element.Open(ID);

                // Each case casts Week.Element to the type that matches its page. If uiID and the
                // element's actual type do not agree, the cast throws.
                switch (Prefab)
                {
                    case 1:
                        currentPage.GetComponent<UICalendarElection>().Initialize((_Election)Week.Element);
                        break;
                    case 2:
                        currentPage.GetComponent<UICalendarEvent>().Initialize((_Event)Week.Element);
                        break;
                    case 3:
                        currentPage.GetComponent<UICalendarLaw>().Initialize((_VoteLaw)Week.Element);
                        break;
                    case 4:
                        currentPage.GetComponent<UICalendarPerson>().Initialize((_VotePerson)Week.Element);
                        break;
                    case 5:
                        currentPage.GetComponent<UICalendarResearch>().Initialize((_VoteResearch)Week.Element);
                        break;
                    case 6:
                        currentPage.GetComponent<UICalendarInterview>().Initialize((_Interview)Week.Element);
                        break;
                    case 7:
                        currentPage.GetComponent<UICalendarPoll>().Initialize((_Poll)Week.Element);
                        break;
                    case 8:
                        currentPage.GetComponent<UICalendarReferendum>().Initialize((_Referendum)Week.Element);
                        break;
                    case 9:
                        currentPage.GetComponent<UICalendarFundraise>().Initialize((_Fundraise)Week.Element);
                        break;
                }
            }
            // The animation moves Offest, which is the parent of the page that was just built.
            TransformAnimation = Offest;
            if (immediate)
            {
                // Immediate mode skips the animated opening; Back uses it to redraw the page in
                // place.
                Open(UIWindow._OpenMode.Immediate);
            }
            else
            {
                base.Open(Calendar.Simple);
            }
            Calendar.Game.RefreshTurn();
        }

        /// <summary>
        /// Stores pos in the inherited yEnd field.
        /// </summary>
        internal void SetPosition(int pos)
        {
            yEnd = pos;
        }

        /// <summary>
        /// Builds an event page on an empty week. This method and the four below follow the same
        /// order: hide the menu, show Back, build the page, register its Confirm and Requirements
        /// with Calendar, and only then call Initialize and RefreshTurn. That way the turn refresh
        /// sees the new selection.
        /// </summary>
        public void PrepareEvent()
        {
            Menu.gameObject.SetActive(false);
            BackObject.SetActive(true);
            currentPage = Instantiate(Prefabs[2], Offest, false).GetComponent<UICalendarEvent>();
            currentPage.Window = this;
            Calendar.SelectedConfirm = currentPage.GetComponent<UICalendarEvent>().Confirm;
            Calendar.SelectedRequirements = currentPage.GetComponent<UICalendarEvent>().Requirements;
            // Uses the week's current element, cast to _Event.
            currentPage.GetComponent<UICalendarEvent>().Initialize((_Event)Week.Element);
            Calendar.Game.RefreshTurn();
        }

        public void PrepareInterview()
        {
            Menu.gameObject.SetActive(false);
            BackObject.SetActive(true);
            currentPage = Instantiate(Prefabs[6], Offest, false).GetComponent<UICalendarInterview>();
            currentPage.Window = this;
            Calendar.SelectedConfirm = currentPage.GetComponent<UICalendarInterview>().Confirm;
            Calendar.SelectedRequirements = currentPage.GetComponent<UICalendarInterview>().Requirements;
            currentPage.GetComponent<UICalendarInterview>().Initialize((_Interview)Week.Element);
            Calendar.Game.RefreshTurn();
        }

        public void PreparePoll()
        {
            Menu.gameObject.SetActive(false);
            BackObject.SetActive(true);
            currentPage = Instantiate(Prefabs[7], Offest, false).GetComponent<UICalendarPoll>();
            currentPage.Window = this;
            Calendar.SelectedConfirm = currentPage.GetComponent<UICalendarPoll>().Confirm;
            Calendar.SelectedRequirements = currentPage.GetComponent<UICalendarPoll>().Requirements;
            currentPage.GetComponent<UICalendarPoll>().Initialize((_Poll)Week.Element);
            Calendar.Game.RefreshTurn();
        }

        public void PrepareLaw(int mode)
        {
            Menu.gameObject.SetActive(false);
            BackObject.SetActive(true);
            currentPage = Instantiate(Prefabs[3], Offest, false).GetComponent<UICalendarLaw>();
            currentPage.Window = this;
            Calendar.SelectedConfirm = currentPage.GetComponent<UICalendarLaw>().Confirm;
            Calendar.SelectedRequirements = currentPage.GetComponent<UICalendarLaw>().Requirements;
            // Unlike the event, interview and poll pages, this page gets a newly built vote. The
            // law type is taken from mode, the law is made from Lib.Laws[1], and the third
            // argument is null.
            currentPage.GetComponent<UICalendarLaw>().Initialize(new _VoteLaw((_Law._Mode)mode, new _Law(Lib.Laws[1]), null));
            Calendar.Game.RefreshTurn();
        }

        public void PrepareReferendum(int mode)
        {
            Menu.gameObject.SetActive(false);
            BackObject.SetActive(true);
            currentPage = Instantiate(Prefabs[8], Offest, false).GetComponent<UICalendarReferendum>();
            currentPage.Window = this;
            Calendar.SelectedConfirm = currentPage.GetComponent<UICalendarReferendum>().Confirm;
            Calendar.SelectedRequirements = currentPage.GetComponent<UICalendarReferendum>().Requirements;
            // Builds a new referendum from mode, with no law and the player party's leader.
            currentPage.GetComponent<UICalendarReferendum>().Initialize(new _Referendum((_Law._Mode)mode, null, Instance.Party.Leader));
            Calendar.Game.RefreshTurn();
        }

        /// <summary>
        /// Closes child windows and rebuilds the week's page immediately, then drops the selection
        /// a Prepare method registered, so Confirm and Requirements no longer point at the
        /// discarded page.
        /// </summary>
        public void Back()
        {
            CloseWindows();
            Open(Week, true);
            Calendar.SelectedConfirm = null;
            Calendar.SelectedRequirements = null;
            Calendar.Game.RefreshTurn();
        }

        /// <summary>
        /// Close runs first, so it clears Calendar.currentWindow before Calendar.Open gets this
        /// window.
        /// </summary>
        public void OpenCalendar()
        {
            Close();
            Calendar.Open(this);
            Calendar.Simple.Close();
        }

        /// <summary>
        /// Clears every piece of calendar state this window may have set and resets the parliament.
        /// It then refreshes the turn before the base close runs.
        /// </summary>
        public override void Close()
        {
            Calendar.currentWindow = null;
            Calendar.SelectedConfirm = null;
            Calendar.SelectedRequirements = null;
            Instance.Country.Parliament.Reset();
            Calendar.Game.RefreshTurn();
            base.Close();
        }

        /// <summary>
        /// Deleting the element turns the week back into an empty week. Calendar.Simple redraws
        /// just this week's ID before the window closes and the game autosaves.
        /// </summary>
        public void Remove()
        {
            Week.Element = null;
            Calendar.Simple.Refresh(Week.ID);
            Close();
            Instance.Save(Instance._Type.Auto);
        }
        
        internal void SetTutorial(int id)
        {
            tutorialID = id;
            HelpObject.SetActive(true);
        }

        public void Help()
        {
            _Tutorial.Open(tutorialID, _Tutorial._Type.Information, _Tutorial._Option.Normal);
        }

    }
}
