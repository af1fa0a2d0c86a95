/*
 * References to the caption, icon, value text and research icon of one research parameter row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Politics
{
    public class UICountryResearchElement : MonoBehaviour
    {
        public Text Name;
        public Image Icon;
        public Text Value;
        public Image ResearchIcon;
    }
}
