using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    /// <summary>
    /// Party tab that lists missions as boxes, rebuilt on every focus.
    /// </summary>
    public class UIPartyMissions : UIElement
    {
        public UIParty Window;
        public Text Name;
        public Image Button;
        public Transform Vertical;

        /// <summary>
        /// Keeps track of all mission boxes initialized into the party window.
        /// </summary>
        [NonSerialized]
        List<UIMissionBox> Missions;

        /// <summary>
        /// There is no one-time setup here; first focus just builds the list.
        /// </summary>
        internal override void RefreshStart() { Refresh(); }

        /// <summary>
        /// Destroys, clears and reinitializes all mission elements.
        /// </summary>
        internal override void Refresh()
        {
            if (Missions != null)
                foreach (var i in Missions)
                    Destroy(i.gameObject);

            Missions = new List<UIMissionBox>();

            // Proposals are left out. Descending on a bool puts true first: victory missions lead,
            // then active ones, then the most recent start turn.
            foreach (var i in Window.Party.Missions
                .Where(x => x.Status != _Mission._Status.Proposal)
                .OrderByDescending(x => x.Data.Type == _Mission._Type.Victory)
                .ThenByDescending(x => x.Status == _Mission._Status.Active)
                .ThenByDescending(x => x.turnStarted))
            {
                var Box = Instantiate(Lib.Prefab.MissionBox, Vertical, false);
                Box.Mission = i;
                Box.Initialize(Window);

                Missions.Add(Box);
            }
        }

        /// <summary>
        /// Sets the language.
        /// </summary>
        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Missions;
        }

        /// <summary>
        /// Focus the element.
        /// </summary>
        internal override void Focus()
        {
            Window.SetHelp(25);

            // Sets the tab transform's size.
            Button.rectTransform.sizeDelta = new Vector3(95, 0, 0);

            Button.sprite = Window.Selected;

            // Initialize if not initialized.
            if (!RefreshStarted) RefreshStart();

            // Refreshes otherwise.
            else Refresh();
        }

        /// <summary>
        /// Unfocus the element.
        /// </summary>
        internal override void Unfocus()
        {
            Button.rectTransform.sizeDelta = new Vector3(80, 0, 0);

            Button.sprite = Window.Normal;
        }
    }
}
