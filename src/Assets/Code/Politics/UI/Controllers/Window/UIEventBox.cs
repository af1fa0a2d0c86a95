/*
 * A button for one event. RefreshStart shows the icons of the event's changes with gains first,
 * then marks the event forbidden or shows its remaining turns, depending on Mode. It also makes
 * Select open an event window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Politics
{
    public class UIEventBox : UIElement
    {
        [NonSerialized]
        internal _Event Event;
        [NonSerialized]
        internal int Mode;
        [NonSerialized]
        internal Action Action = new Action(() => { });
        public Text Name;
        public Button Button;

        public GameObject TurnObject;
        public Text TurnValue;
        public GameObject Forbidden;

        public Image[] Sprites;

        internal override void RefreshStart()
        {
            // Until RefreshStart runs, Action is a no-op, so Select does nothing.
            Action = Open;

            List<UILaw._Element> data = UILaw.Changes(Event);

            // False sorts before true, so gains come first and losses after, each keeping the
            // order from UILaw.Changes.
            data = data.OrderBy(x => x.value < 0).ToList();

            for (int j = 0; j < Mathf.Min(data.Count, Sprites.Length); j++)
            {
                Sprites[j].sprite = data[j].sprite;
                Sprites[j].gameObject.SetActive(true);
            }

            switch (Mode)
            {
                // Mode 1 marks the event Forbidden when its requirements fail, and Mode 2 shows
                // the turns counter; any other mode shows neither.
                case 1: { if (!_Event.Requirements(Event.Data)) { Forbidden.SetActive(true); } break; }
                case 2: { TurnObject.SetActive(true); break; }
            }

            Refresh();
            RefreshLanguage();
        }

        internal override void Refresh()
        {
            TurnValue.text = Event.TurnsLeft.ToString();
        }

        internal override void RefreshLanguage()
        {
            Name.text = Language.Events[Event.ID].Name;
        }

        internal void Open()
        {
            // Returns without opening while Window.Windows holds any window.
            if (Window.Windows.Count > 0) { return; }

            UIEvent window = Instantiate(Lib.Prefab.Event, Window.Transform, false);
            Window.Windows.Add(window);

            window.Event = Event;

            window.Open(Window);
        }
        public void Select()
        {
            Action();
        }
    }
}
