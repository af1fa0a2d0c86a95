/*
 * Builds the party picker for a new game. RefreshCountryParties clears the old rows, then takes
 * the parties of the country stored in the settings for the current Newgame mode. It sorts them by
 * size and adds the custom parties after them. Each row is a UIPartiesElement that receives its
 * party before RefreshParent, and Add creates a custom party, rebuilds the list and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

namespace Politics
{
    public class UIParties : UIWindow
    {
        public Text Description;
        public UIPartiesElement Party;
        public RectTransform Directory;

        /// <summary>
        /// Rows in display order; for the country rows, index i matches Parties[i], which the loops
        /// below rely on.
        /// </summary>
        internal List<UIPartiesElement> Elements;

        public Button AddButton;
        public GameObject AddLock;

        /// <summary>
        /// Country parties sorted largest first; UIPartiesElement.Remove falls back to index 0, so
        /// it needs at least one entry when that fallback runs.
        /// </summary>
        internal List<_Party> Parties;

        internal void Initialize()
        {
            Parties = new List<_Party>();
        }

        internal void RefreshCustomParties()
        {
        }

        internal void RefreshCountryParties()
        {
            if (Elements != null)
            {
                foreach (UIPartiesElement element in Elements)
                {
                    Destroy(element.gameObject);
                }
            }

            Elements = new List<UIPartiesElement>();

            // Any mode other than Standard uses the advanced country setting.
            if (Lib.UI.Newgame.Mode == Lib.UI.Standard)
            {
                Parties = Politics.Parties.Data.Parties.FindAll(x => x.Data.Country.ID == Settings.Data.Standard.CountryID).OrderByDescending(x => x.Data.Size).ToList();
            }
            else
            {
                Parties = Politics.Parties.Data.Parties.FindAll(x => x.Data.Country.ID == Settings.Data.Advanced.CountryID).OrderByDescending(x => x.Data.Size).ToList();
            }

            // Mathf.RoundToInt rounds halves to even: 5 parties give 2.5, so 2, and 7 give 3.5, so
            // 4.
            int half = Mathf.RoundToInt(Parties.Count / 2f);

            for (int i = 0; i < half; i++)
            {
                Elements.Add(Instantiate(Party, Directory, false));
                Elements[i].Party = Parties[i];
                Elements[i].RefreshParent();
            }

            // Rows from half onward get their Lock hidden; the larger parties before them keep the
            // prefab's Lock state.
            for (int i = half; i < Parties.Count; i++)
            {
                Elements.Add(Instantiate(Party, Directory, false));
                Elements[i].Party = Parties[i];
                Elements[i].RefreshParent();
                Elements[i].Lock.SetActive(false);
            }

            // Custom parties come last and keep the prefab's Lock state.
            for (int i = 0; i < Politics.Parties.Data.Custom.Count; i++)
            {
                UIPartiesElement element = Instantiate(Party, Directory, false);
                element.Party = Politics.Parties.Data.Custom[i];
                element.RefreshParent();
                Elements.Add(element);
            }
        }

        internal override void RefreshLanguage()
        {
            Description.text = Language.Description.SelectParty;

            if (loadedScript != Language.Current.Script.ID)
            {
                Description.font = Language.Bold;

                loadedScript = Language.Current.Script.ID;
            }
        }

        public void Add()
        {
            Politics.Parties.Data.Custom.Add(_Party.Generate(_Party._Type.Custom));
            RefreshCountryParties();
            Politics.Parties.Save();
        }
    }
}
