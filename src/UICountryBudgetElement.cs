/*
 * Holds the name, icon, and positive and negative value widgets for one budget part row.
 */
namespace Politics
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UICountryBudgetElement : MonoBehaviour
    {
        public Text Name;
        public Image Icon;
        public GameObject Positive;
        public GameObject Negative;
        public Image BudgetIcon;
        public Text BudgetValue;
        public Image BudgetNegativeIcon;
        public Text BudgetNegativeValue;
    }
}
