/*
 * Changelog link whose Open passes the Link set by UINews to Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UINewsLink : UIElement
    {
        public Text Text;
        internal string Link;

        public void Open()
        {
            Application.OpenURL(Link);
        }
    }
}
