/*
 * Shows one party's fundraising row. SetArrow marks whether the value rose, fell or held against
 * the past value, and leaves the arrow off when the past value is 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UICalendarFundraiseElement : UIElement
    {
        public Image PartyIcon;
        public Text Acronym;
        public Text Value;
        public Image Arrow;

        internal void SetArrow(int value, int valuePast)
        {
            if (valuePast != 0)
            {
                Arrow.gameObject.SetActive(true);

                if (value == valuePast)
                    Arrow.sprite = Instance.Game.Constant;
                else if (value > valuePast)
                    Arrow.sprite = Instance.Game.Up;
                else
                    Arrow.sprite = Instance.Game.Down;
            }
        }
    }
}
