/*
 * Holds version and date labels; UINews fills both for version lines and only Version for $t
 * lines.
 */
using UnityEngine.UI;

namespace Politics
{
    public class UINewsDate : UIElement
    {
        public Text Version;
        public Text Date;
    }
}
