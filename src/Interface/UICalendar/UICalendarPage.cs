/*
 * Base calendar page holding its window, a page ID starting at 1, and an empty Vote hook.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public abstract class UICalendarPage : UIElement
    {
        internal UICalendarWindow Window;
        internal int ID = 1;

        public virtual void Vote(int n) {}
    }
}
