using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIGraph : MonoBehaviour
    {
        public Image Background, Overground;
        public Text BackgroundName, OvergroundName;
        public Text BackgroundValue, OvergroundValue;

        /// <summary>
        /// Takes the background share in percent. Set(30) shows "30.0%" and "70.0%" and fills the
        /// overground image to 0.7; the decimal separator follows the current culture.
        /// </summary>
        internal void Set(float backgroundValue)
        {
            BackgroundValue.text = backgroundValue.ToString("F1") + '%';
            OvergroundValue.text = ((100f - backgroundValue).ToString("F1")) + '%';
            Overground.fillAmount = (100 - backgroundValue) * 0.01f;
        }
    }
}
