/*
 * Shows the thanks text and a back button. Back returns to the About window when the navigator
 * reports About as the last window; for any other previous window it returns to Pause.
 */
using UnityEngine.UI;

namespace Politics
{
    public class UIContributors : UIWindow
    {
        public Text Thanks;
        public Text BackName;

        internal override void RefreshLanguage()
        {
            Thanks.text = Language.Description.Thanks;
            BackName.text = Language.System.Back.ToUpper();
            if (loadedScript != Language.Current.Script.ID)
            {
                BackName.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }

        public void Back()
        {
            if (UI.Navigation.Last == Lib.UI.About)
            {
                UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.About);
            }
            else
            {
                UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Pause);
            }
        }
    }
}
