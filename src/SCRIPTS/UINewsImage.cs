/*
 * Changelog image whose Open follows Link only when UINews made it a raycast target, which it does
 * when the line carries a link.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UINewsImage : UIElement
    {
        public Image Image;
        internal string Link;

        public void Open()
        {
            if (Image.raycastTarget)
            {
                Application.OpenURL(Link);
            }
        }
    }
}
