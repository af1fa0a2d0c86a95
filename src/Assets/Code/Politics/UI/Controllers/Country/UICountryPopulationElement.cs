/*
 * Holds the name, icon, count, percentage and demand icons of one ideology row, which
 * UICountryPopulation fills.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Politics
{
    public class UICountryPopulationElement : UIElement
    {
        public Text Name;
        public Image Icon;
        public GameObject ValueObject;
        public Text Value;
        public Text Percentage;

        public Image[] DemandsIcon;
    }
}
