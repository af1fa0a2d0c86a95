/*
 * One row in the country list. It shows a flag and a translated name, and a click picks its
 * country for a new game unless its Lock object is active. Picking moves back to the standard or
 * advanced setup window, depending on the new-game mode. In the move's callback it writes the
 * country to both setting blocks, replaces a non-custom party, refreshes the parties window and
 * saves.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Politics
{
    public class UICountriesElement : UIElement
    {
        [NonSerialized]
        internal _CountryData Data;
        public Button Button;
        public Image Flag;
        public Text Text;
        public GameObject Lock;

        /// <summary>
        /// Each call adds another click listener, so the row is set up once, when the list is
        /// built.
        /// </summary>
        internal void RefreshParent()
        {
            Flag.sprite = Data.Flag;
            Button.onClick.AddListener(delegate
            {
                SelectCountry(Data);
            });
            RefreshLanguage();
        }

        internal override void RefreshLanguage()
        {
            Text.text = Language.Countries[Data.ID];
            // The bold font is set on every language refresh; this row does not use the script
            // check the windows use.
            Text.font = Language.Bold;
        }

        public void Info()
        {
            // Sets the detail window's Data in the move callback; that window's RefreshAlways
            // reads it.
            UI.Navigation.Move(Lib.UI.Countries, UI.Direction.FORWARD, Lib.UI.CountryInfo, () => {
                Lib.UI.CountryInfo.Data = Data;
            });
        }

        public void SelectCountry(_CountryData data)
        {
            if (!Lock.activeSelf)
            {
                UIWindow target;

                if (Lib.UI.Newgame.Mode == Lib.UI.Standard)
                {
                    target = Lib.UI.Standard;
                }
                else
                {
                    target = Lib.UI.Advanced;
                }

                UI.Navigation.Move(Lib.UI.Countries, UI.Direction.BACK, target, () => {
                    Settings.Data.Standard.CountryID = data.ID;
                    Settings.Data.Advanced.CountryID = data.ID;

                    // Party
                    if (!Parties.Data.Custom.Any(x => x.ID == Settings.Data.Standard.PartyID))
                    {
                        // Reached only when the stored standard party is not a custom one; both
                        // setting blocks then take the first library party belonging to the chosen
                        // country.
                        Settings.Data.Standard.PartyID = Lib.Parties.First(x => x.Country.ID == data.ID).ID;
                        Settings.Data.Advanced.PartyID = Lib.Parties.First(x => x.Country.ID == data.ID).ID;
                    }

                    Lib.UI.Parties.RefreshCountryParties();
                    Settings.Save();
                });
            }
        }
    }
}
