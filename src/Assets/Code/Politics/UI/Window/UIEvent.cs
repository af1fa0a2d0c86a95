/*
 * A window that describes one event by its localized name and the prevention sprite from its data.
 * Closing removes the window from Lib.UI.Game.Windows before the base close runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Politics
{
    public class UIEvent : UIWindow
    {
        [NonSerialized]
        internal _Event Event;
        public Text Name;
        public Text PreventionName;
        public Image PreventionIcon;

        internal override void RefreshStart()
        {
            Name.text = Language.Events[Event.ID].Name;
            PreventionName.text = Language.System.Prevention;
            PreventionIcon.sprite = Event.Data.Prevention.Sprite;
        }

        public override void Close()
        {
            Lib.UI.Game.Windows.Remove(this);

            base.Close();
        }
    }
}
