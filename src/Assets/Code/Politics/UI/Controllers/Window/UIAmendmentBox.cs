/*
 * A button showing one amendment's localized name; Select runs whatever Action its creator
 * assigned.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Politics
{
    public class UIAmendmentBox : UIElement
    {
        [NonSerialized]
        internal _Amendment Amendment;
        [NonSerialized]
        internal Action Action;
        public Button Button;
        public Text Text;

        internal override void RefreshStart()
        {
            RefreshLanguage();
        }

        internal override void RefreshLanguage()
        {
            Text.text = Language.Amendments[Amendment.ID];
        }

        /// <summary>
        /// Action has no default here, so calling Select before it is assigned throws a
        /// NullReferenceException.
        /// </summary>
        public void Select()
        {
            Action();
        }
    }
}
