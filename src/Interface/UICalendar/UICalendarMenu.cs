/*
 * Enables the law menu buttons from the player's lawmaker count: writing and removing need at
 * least one lawmaker, and the constitution button needs a sixth of the plenary seats (120 seats
 * need 20).
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UICalendarMenu : UIElement
    {
        public Button ConstitutionButton;

        public GameObject ConstitutionLock;
		
        public Button WriteButton;
		
        public Button RemoveButton;

        public Button Propositive;
        
        public Button Abrogative;

        internal override void RefreshStart()
        {
            this.ConstitutionButton.interactable = Instance.Party.Lawmakers.Count >= Instance.Country.Parliament.Plenary.SeatNumber / 6 ? true : false;
            this.ConstitutionLock.SetActive(false);
            this.WriteButton.interactable = this.RemoveButton.interactable = Instance.Party.Lawmakers.Count > 0 ? true : false;
        }
    }
}
