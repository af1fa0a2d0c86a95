/*
 * A box for one year in the yearbook list. It shows the year and, when that year's points change
 * is positive, a points badge with the number. Open does nothing while the parent window lists any
 * child window. Otherwise it creates, registers and opens a yearbook for this year, then removes
 * the year's alert and autosaves.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIYearbookBox : UIElement
    {
        [NonSerialized]
        internal _Yearbook Yearbook;

        public Text Year;
        public Text PointsNumber;
        public GameObject Points;

        internal override void RefreshStart()
        {
            Year.text = Yearbook.Year.Date.ToString();
            if (Instance.Country.YearbookPointsChange(Yearbook.Year) > 0)
            {
                Points.SetActive(true);
                PointsNumber.text = Instance.Country.YearbookPointsChange(Yearbook.Year).ToString();
            }
            Refresh();
        }
       
        public void Open()
        {
            if (Window.Windows.Count > 0) return;
            UIYearbook yr = UnityEngine.Object.Instantiate(Lib.Prefab.Yearbook, Window.Transform, false);
            Window.Windows.Add(yr);
            yr.Yearbook = Yearbook;
            yr.Open(Window);

            // Refresh
            Instance.Game.Alerts.Remove(Yearbook);
            Refresh();
            Instance.Save(Instance._Type.Auto);
        }
    }
}
