/*
 * One row of the party editor's ideology list: it shows the ideology's icon and the weight of the
 * bound _Ideology. Plus and Minus step that weight by one and keep it within -3 to 3, so at 3 Plus
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIIdeology : MonoBehaviour
    {
        internal _IdeologyData Data;
        internal _Ideology Ideology;

        public Image Image;
        public Text Value;

        internal void Initialize()
        {
            Image.sprite = Data.Sprite;
        }
        internal void Insert()
        {
            Value.text = Ideology.Number.ToString();
        }
        public void Plus()
        {
            if (Ideology.Number < 3)
            {
                Ideology.Number += 1;
                Value.text = Ideology.Number.ToString();
            }
        }
        public void Minus()
        {
            if (Ideology.Number > -3)
            {
                Ideology.Number -= 1;
                Value.text = Ideology.Number.ToString();
            }
        }
    }
}
