/*
 * Feedback window that builds an email from the player's text plus version, device, screen,
 * language and turn details, and opens it in the default mail client. Back returns to About or to
 * Pause, depending on where the window was opened from.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Politics
{
    public class UIFeedback : UIWindow
    {
        public Text Description;

        public Text InputDescription;

        public Text SendName;

        public Text InputText;
        public Text BackName;

        internal override void RefreshLanguage()
        {
            SendName.text = Language.System.Send.ToUpper();
            Description.text = Language.Description.Feedback;
            InputDescription.text = Language.System.EnterText;
            BackName.text = Language.System.Back.ToUpper();

            if (loadedScript != Language.Current.Script.ID)
            {
                SendName.font = Language.Bold;
                BackName.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }
        public void ButtonSend()
        {
            // Each piece is percent-escaped separately with EscapeDataString, so spaces and
            // newlines become %20 and %0A and the joined body stays valid inside the mailto URL.
            string body = Uri.EscapeDataString("Laws of Civilization " + Main.Version + "\n");
            body += Uri.EscapeDataString(SystemInfo.deviceModel + " " + SystemInfo.operatingSystem + " " + Screen.width + "x" + Screen.height + "  " + Language.Current.Name + "\n");
            body += Uri.EscapeDataString("Turns: " + Statistics.Data.Turns + "\n\n");
            body += Uri.EscapeDataString(InputText.text);
            Application.OpenURL("mailto:support@studio.example?subject=Feedback&body=" + body);
        }
        public void Back()
        {
            // Any previous window other than About sends the player to Pause.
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
