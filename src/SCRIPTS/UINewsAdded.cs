/*
 * Holds the single text label that UINews fills for added, changed and fixed lines.
 */
using UnityEngine.UI;

namespace Politics
{
    public class UINewsAdded : UIElement
    {
        public Text Text;
    }
}
