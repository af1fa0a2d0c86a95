/*
 * Shows one week cell of the calendar grid and opens that week's page when clicked. Refresh reads
 * the week: a week that holds an element shows its icon and optional mark, and any other week
 * shows its number. Weeks before the current turn are tinted with the calendar's past color.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UICalendarElement : MonoBehaviour
    {
        internal _Week Week;
        public LayoutElement Layout;
        public Image Background;
        public Text Number;
        public Image Icon;
        public Image Mark;

        internal void Initialize()
        {
            Refresh();
        }

        internal void Refresh()
        {
            if (Week.Element != null)
            {
                Number.enabled = false;

                Icon.sprite = Week.Element.Icon.Sprite;
                Icon.enabled = true;

                if (Week.Element.Mark != null)
                {
                    Mark.sprite = Week.Element.Mark.Sprite;
                    Mark.enabled = true;
                }
                else
                    Mark.enabled = false;

                GetComponent<Button>().interactable = true;

                if (Week.Turn < Instance.Turn)
                    Background.color = Instance.Game.Calendar.PastColor;
                else
                    Background.color = Color.white;
            }
            else
            {
                // An empty past week cannot be opened, while a past week that holds an element
                // stays clickable so its page can still be viewed.
                if (Week.Turn < Instance.Turn)
                {
                    GetComponent<Button>().interactable = false;
                    Background.color = Instance.Game.Calendar.PastColor;
                }
                else
                {
                    GetComponent<Button>().interactable = true;
                    Background.color = Color.white;
                }

                Icon.enabled = false;
                Mark.enabled = false;

                Number.text = Week.ID.ToString();
                Number.enabled = true;
            }
        }

        public void Open()
        {
            Lib.UI.Game.Calendar.Open(Week);
        }

        /// <summary>
        /// Setting the minimum and preferred sizes to the same value keeps the cell square at that
        /// size.
        /// </summary>
        internal void Size(float size)
        {
            Layout.preferredHeight = size;
            Layout.preferredWidth = size;
            Layout.minHeight = size;
            Layout.minWidth = size;
        }
    }
}
