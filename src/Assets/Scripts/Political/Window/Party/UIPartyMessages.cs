using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    /// <summary>
    /// Party tab that lists the party's messages as boxes, rebuilt on every focus.
    /// </summary>
    public class UIPartyMessages : UIElement
    {
        public UIParty Window;
        public Text Name;
        public Button Button;
        public Transform Vertical;

        /// <summary>
        /// Keeps track of all message boxes initialized into the party window.
        /// </summary>
        [NonSerialized]
        List<UIMessageBox> Messages;

        /// <summary>
        /// There is no one-time setup here; first focus just builds the list.
        /// </summary>
        internal override void RefreshStart() { Refresh(); }

        /// <summary>
        /// Destroys, clears and reinitializes all message elements.
        /// </summary>
        internal override void Refresh()
        {
            if (Messages != null)
                foreach (var i in Messages)
                    Destroy(i.gameObject);

            Messages = new List<UIMessageBox>();

            // Newest turn first. Within one turn, sorting on a bool puts false first, so red
            // messages come after the others.
            foreach (var i in Window.Party.Messages.OrderByDescending(x => x.Turn).ThenBy(x => x.Red))
            {
                var Box = Instantiate(Lib.Prefab.MessageBox, Vertical, false);
                Box.Message = i;
                Box.Initialize(Window);

                Messages.Add(Box);
            }
        }

        /// <summary>
        /// Sets the language.
        /// </summary>
        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Messages;
            Name.font = Language.Bold;
        }

        /// <summary>
        /// Removes a specified message from the window.
        /// </summary>
        /// <param name="message">The message to remove.</param>
        internal void Remove(_Message message)
        {
            // Does nothing if the tab was never built or the message has no box. Only the first
            // box for that message is removed.
            if (Messages != null && Messages.Any(x => x.Message == message))
            {
                var Element = Messages.Find(x => x.Message == message);
                Messages.Remove(Element);
                Destroy(Element.gameObject);
            }
        }

        /// <summary>
        /// Focus the element.
        /// </summary>
        internal override void Focus()
        {
            Window.SetHelp(27);

            // Sets the tab transform's size.
            Button.image.rectTransform.sizeDelta = new Vector3(95, 0, 0);

            Button.image.sprite = Window.Selected;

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
            Button.image.rectTransform.sizeDelta = new Vector3(80, 0, 0);

            Button.image.sprite = Window.Normal;
        }
    }
}
