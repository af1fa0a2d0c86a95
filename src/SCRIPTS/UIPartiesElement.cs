/*
 * One row of the party picker. RefreshParent fills it from Party and wires its button to
 * SelectParty, and Edit and SelectParty act only while Lock is hidden. Selecting writes the party
 * ID into both the standard and advanced settings, and removing a custom party resets any setting
 * that pointed at it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIPartiesElement : UIElement
    {
        [NonSerialized]
        internal _Party Party;

        public Button Button;
        public Image Icon;
        public Text Text;
        public Toggle Include;
        public Button EditButton;
        public Button RemoveButton;

        public GameObject Lock;

        internal void RefreshParent()
        {
            Icon.sprite = Party.ColorData.Party;
            Text.text = Party.Fullname;

            // RefreshParent is called once per new row, so each button gets one listener.
            Button.onClick.AddListener(() => SelectParty(Party));

            switch (Party.Type)
            {
                case _Party._Type.Real:

                    break;

                case _Party._Type.Custom:
                    // Only custom parties show the remove button.
                    RemoveButton.gameObject.SetActive(true);
                    break;
            }

            if (Lib.UI.Newgame.Mode == Lib.UI.Advanced)
            {
            }
        }

        public void Edit()
        {
            if (!Lock.activeSelf)
                UI.Navigation.Move(Lib.UI.Parties, UI.Direction.FORWARD, Lib.UI.CustomParty, () =>
                {
                    Lib.UI.CustomParty.Party = Party;
                });
        }

        public void Remove()
        {
            Parties.Data.Custom.Remove(Party);

            if (Settings.Data.Standard.PartyID == Party.ID)
            {
                // Falls back to the first, largest country party; this needs UIParties.Parties to
                // be non-empty.
                Settings.Data.Standard.PartyID = Lib.UI.Parties.Parties[0].ID;
            }

            if (Settings.Data.Advanced.PartyID == Party.ID)
            {
                Settings.Data.Advanced.PartyID = Lib.UI.Parties.Parties[0].ID;
            }

            // Rebuilding destroys this row, so the list reflects the removal before both stores
            // are saved.
            Lib.UI.Parties.RefreshCountryParties();
            Settings.Save();
            Politics.Parties.Save();
        }

        public void IncludeSwitch(Toggle t)
        {
            if (Parties.All.Count(x => x.Include) > 2)
            {

            }

            // The toggle's state is stored and saved right away.
            Party.Include = t.isOn;
            Parties.Save();
        }

        public void SelectParty(_Party party)
        {
            if (!Lock.activeSelf)
            {
                UIWindow lastSelection;

                if (Lib.UI.Newgame.Mode == Lib.UI.Standard)
                {
                    lastSelection = Lib.UI.Standard;
                }
                else
                {
                    lastSelection = Lib.UI.Advanced;
                }

                UI.Navigation.Move(Lib.UI.Parties, UI.Direction.BACK, lastSelection, () =>
                {
                    // Both settings get the ID whichever Mode is active.
                    Settings.Data.Standard.PartyID = party.ID;
                    Settings.Data.Advanced.PartyID = party.ID;
                    Settings.Save();
                });
            }
        }
    }
}
