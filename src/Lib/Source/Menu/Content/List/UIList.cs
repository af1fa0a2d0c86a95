/*
 * A window with a Directory transform that leaves the game's window list on Close.
 */
using UnityEngine;


namespace Politics
{
    public class UIList : UIWindow
    {
        public Transform Directory;
	    public override void Close()
		    {
			    Lib.UI.Game.Windows.Remove(this);
			    base.Close();
		    }
    }
}
