/*
 * Draws one party's row in an election result. Set derives the bar width as 1 + value * 2, so a
 * value of 0 still leaves a 1 unit bar, and SetArrow compares the current share with the past one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UICalendarElectionElement : UIElement
    {
        public Image PartyIcon;
        public Text Acronym;
        public Image Bar;
        public LayoutElement BarLayout;
        public Image Arrow;
        public Text Percentage;
        public Text Lawmakers;
        public Image LawmakerIcon;

        internal void Set(float percent)
        {
            float percentual = 1;

            float size = percentual + percent * 2;

            BarLayout.preferredWidth = size;
        }

        internal void SetArrow(float percent, float pastPercent)
        {
            // A past share of zero counts as no earlier result, so the arrow is not turned on.
            if (pastPercent != 0)
            {
                Arrow.gameObject.SetActive(true);

                if (percent == pastPercent)
                    Arrow.sprite = Instance.Game.Constant;
                else if (percent > pastPercent)
                    Arrow.sprite = Instance.Game.Up;
                else
                    Arrow.sprite = Instance.Game.Down;
            }
        }
    }
}
