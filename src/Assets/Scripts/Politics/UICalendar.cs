/*
 * A full-screen calendar window that shows one year's weeks. Its back and forward arrows only
 * reach years from the first year up to the country's current year. Open(week) puts a
 * UICalendarWindow for the chosen week in place of any earlier one. Opening the calendar closes
 * the compact Simple calendar and enlarges the windows area; Close restores the game view and the
 * offset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UICalendar : UIWindow
    {
        public UIGame Game;
        public UICalendarSimple Simple;
        public UICalendarElement[] Elements;

        public Text YearValue;
        public GameObject BackObject, ForwardObject;

        /// <summary>
        /// Set a task to execute during confirm phase.
        /// </summary>
        internal System.Action SelectedConfirm;

        /// <summary>
        /// Set a requirement to execute task during confirm phase.
        /// </summary>
        internal System.Func<bool> SelectedRequirements;

        /// <summary>
        /// Set a window selected on this calendar.
        /// </summary>
        internal UICalendarWindow currentWindow;

        internal _Week SelectedWeek;

        internal _Year SelectedYear;

        internal Color PastColor = new Color32(200, 200, 200, 255);

        internal void Initialize()
        {
            Simple.Initialize();
            SelectedYear = Instance.Country.Calendar.Year;
        }

        internal override void RefreshStart()
        {
        }

        internal override void RefreshAlways()
        {
            // IDs start at 1, so year ID 1 with a start year of 2000 shows 2000.
            YearValue.text = (Instance.Data.startYear + SelectedYear.ID - 1).ToString();

            for (int i = 0; i < Elements.Length; i++)
            {
                // This assumes SelectedYear holds at least as many weeks as there are Elements.
                Elements[i].Week = SelectedYear.Weeks[i];
                Elements[i].Initialize();
            }

            if (SelectedYear.ID > 1)
            {
                BackObject.SetActive(true);
            }
            else
            {
                BackObject.SetActive(false);
            }

            if (Instance.Country.Calendar.Year.ID > SelectedYear.ID)
            {
                ForwardObject.SetActive(true);
            }
            else
            {
                ForwardObject.SetActive(false);
            }
        }

        internal void Open(_Week week)
        {
            bool reopen = false;

            // Open(week) closes the calendar itself first, and passes reopen to the new window
            // when the calendar or an earlier week window was closed.
            if (isOpen == true)
            {
                reopen = true;
                Close();
            }

            if (currentWindow != null)
            {
                // Picking the week that is already shown keeps its window; nothing new is created.
                if (currentWindow.Week.ID == week.ID)
                {
                    return;
                }

                currentWindow.Close();
                reopen = true;
            }

            SelectedYear = week.Year;
            SelectedWeek = week;

            currentWindow = Instantiate(Lib.Prefab.CalendarWindow, Game.InstantiateDown, false);
            currentWindow.Calendar = this;
            currentWindow.Parent = Simple;
            Simple.Windows.Add(currentWindow);

            currentWindow.Open(SelectedWeek, reopen);
        }

        public void Forward()
        {
            // Relies on Years holding year ID n at index n-1. Index ID is then the next year, and
            // ID-2 in Back is the previous one: from ID 3, Forward gives ID 4 and Back gives ID 2.
            SelectedYear = Instance.Country.Calendar.Years[SelectedYear.ID];
            RefreshAlways();
        }

        public void Back()
        {
            SelectedYear = Instance.Country.Calendar.Years[SelectedYear.ID - 2];
            RefreshAlways();
        }

        internal override void Open(UIWindow parent)
        {
            // The parent argument is ignored; the game view always acts as the parent.
            base.Open(Instance.Game);
            Instance.Game.Calendar.Simple.Close();

            // The bottom offset is 110 while the calendar is open; Close sets it back to 130.
            Instance.Game.WindowsDirectory.offsetMin = new Vector2(0, 110);
        }

        public override void Close()
        {
            base.Close();

            Instance.Game.Default();
            Instance.Game.WindowsDirectory.offsetMin = new Vector2(0, 130);
        }
    }
}
