/*
 * Shows a hint's localized text through Format on refresh; closing passes the hint data to
 * _Hint.Close and drops the window from the game's window list.
 */
using UnityEngine.UI;
using System;


namespace Politics
{    
    public class UIHint : UIWindow
    {
        [NonSerialized]
        public _Hint Hint;
        public UIFormat Format;

        internal override void RefreshStart() 
        {
            Format.Set(Language.Hints[this.Hint.ID]);
        }
        public override void Close()
        {
            _Hint.Close(Hint.Data);
            Lib.UI.Game.Windows.Remove(this);
            base.Close();
        }
    }
}
