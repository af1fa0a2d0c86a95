/*
 * Holds the person card, vote button and result bar that make up one candidate row.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UICalendarPersonElement : UIElement
    {
        public UIPersonElement Person;
        
        public UIVote Vote;
        
        public UIBar Bar;
    }
}
