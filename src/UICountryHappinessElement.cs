/*
 * Holds the widgets for one parameter row that UICountryHappiness fills in on each refresh.
 */
namespace Politics
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UICountryHappinessElement : MonoBehaviour
    {
        public Text Name;
        public Image Icon;
        public Text Value;
        public Image HappinessIcon;
        public Text HappinessSupply;
        public Text HappinessDemand;
    }
}
