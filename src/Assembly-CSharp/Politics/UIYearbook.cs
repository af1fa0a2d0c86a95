/*
 * Popup summarising one year's changes for the player's country and party. UIYearbookBox sets
 * Yearbook before opening it. RefreshStart asks Instance.Country and Instance.Party for each
 * change in that year and shows an arrow from its sign next to its size. Closing also removes the
 * window from Lib.UI.Game.Windows before the base close runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIYearbook : UIWindow
    {
        /// <summary>
        /// Set by UIYearbookBox.Open before the window opens; RefreshStart reads its Year for every
        /// row.
        /// </summary>
        [NonSerialized]
        internal _Yearbook Yearbook;
        public Text Year;
        public Text PopulationName;
        public Image PopulationArrow;
        public Text Population;
        public Text BudgetName;
        public Image BudgetArrow;
        public Text Budget;
        public Text CorruptionName;
        public Image CorruptionArrow;
        public Text Corruption;
        public Text VotersName;
        public Image VotersArrow;
        public Text Voters;
        public Text MoneyName;
        public Image MoneyArrow;
        public Text Money;
        public Text BlackName;
        public Image BlackArrow;
        public Text Black;
        public Text PointsName;
        public Image PointsArrow;
        public Text Points;

        internal override void RefreshStart()
        {
            Year.text = Yearbook.Year.Date.ToString();
            Year.font = Language.Bold;
            // Each change is fetched twice, once for the arrow and once for the text.
            PopulationArrow.sprite = Sprite(Instance.Country.YearbookPopulationChange(Yearbook.Year));
            // The absolute value is shown because the arrow carries the sign: a change of -1500
            // shows a down arrow and "1500".
            Population.text = System.Math.Abs(Instance.Country.YearbookPopulationChange(Yearbook.Year)).ToString();
            BudgetArrow.sprite = Sprite(Instance.Country.YearbookBudgetChange(Yearbook.Year));
            Budget.text = System.Math.Abs(Instance.Country.YearbookBudgetChange(Yearbook.Year)).ToString();
            CorruptionArrow.sprite = Sprite(Instance.Country.YearbookCorruptionChange(Yearbook.Year));
            // Formats differ between rows: corruption rounds to a whole number, voters keep two
            // decimals, and the others use default formatting.
            Corruption.text = System.Math.Abs(Instance.Country.YearbookCorruptionChange(Yearbook.Year)).ToString("F0");
            PointsArrow.sprite = Sprite(Instance.Country.YearbookPointsChange(Yearbook.Year));
            // Points are shown with their sign, unlike the other rows.
            Points.text = Instance.Country.YearbookPointsChange(Yearbook.Year).ToString();
            VotersArrow.sprite = Sprite(Instance.Party.YearbookVotersChange(Yearbook.Year));
            Voters.text = System.Math.Abs(Instance.Party.YearbookVotersChange(Yearbook.Year)).ToString("F2");
            MoneyArrow.sprite = Sprite(Instance.Party.YearbookMoneyChange(Yearbook.Year));
            Money.text = System.Math.Abs(Instance.Party.YearbookMoneyChange(Yearbook.Year)).ToString();
            BlackArrow.sprite = Sprite(Instance.Party.YearbookBlackChange(Yearbook.Year));
            Black.text = System.Math.Abs(Instance.Party.YearbookBlackChange(Yearbook.Year)).ToString();
        }

        internal override void RefreshLanguage()
        {
            PopulationName.text = Language.System.Population;
            BudgetName.text = Language.System.Budget;
            CorruptionName.text = Language.System.Corruption;
            VotersName.text = Language.System.Voters;
            MoneyName.text = Language.System.Money;
            BlackName.text = Language.System.Black;
            PointsName.text = Language.System.Points;
        }

        /// <summary>
        /// Maps a change to the game's arrow sprites: 0 gives Constant, positive gives Up and
        /// negative gives Down, so 0.5 gives Up.
        /// </summary>
        private Sprite Sprite(float value)
        {
            if (value == 0) return Instance.Game.Constant;
            return value > 0 ? Instance.Game.Up : Instance.Game.Down;
        }

        public void Help()
        {
            _Tutorial.Open(28, _Tutorial._Type.Information, _Tutorial._Option.Normal);
        }

        /// <summary>
        /// Removes itself from the game window's list before the base close, so the list holds only
        /// open windows.
        /// </summary>
        public override void Close()
        {
            Lib.UI.Game.Windows.Remove(this);
            base.Close();
        }
    }
}
