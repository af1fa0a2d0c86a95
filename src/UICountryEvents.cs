/*
 * Lists every current country event as an event box in mode 2. Each Refresh destroys the boxes and
 * builds them again. Focus sets help topic 10 and resizes this tab's button, which is a Button, so
 * its image is changed rather than the button itself.
 */
namespace Politics
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class UICountryEvents : UIElement
    {
        public UICountry Window;
        public Button Button;
        public Image Icon;
        public Text Name;
        public Transform EventDirectory;
        [NonSerialized]
        List<UIEventBox> Events;

        internal override void RefreshStart()
        {
            Refresh();
        }

        internal override void Refresh()
        {
            // Events stays null until the first refresh.
            if(Events != null)
            {
                foreach (var item in Events)
                {
                    Destroy(item.gameObject);
                }
            }
            Events = new List<UIEventBox>();
            // Unlike the budget and happiness tabs, this list is not filtered, so it includes
            // events with no budget or happiness effect.
            foreach (var _event in Instance.Country.Events)
            {
                var window = Instantiate(Lib.Prefab.EventBox, EventDirectory, false);
                window.Mode = 2;
                window.Event = _event;
                window.Initialize(Window);
                Events.Add(window);
            }
        }

        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Events;
            Name.font = Language.Bold;
            // Only boxes that already exist are retranslated; boxes built later get their text
            // when they are made.
            if (Events != null)
            {
                foreach (var item in Events)
                {
                    item.RefreshLanguage();
                }
            }
        }

        internal override void Focus()
        {
            Window.SetHelp(10);
            Button.image.rectTransform.sizeDelta = new Vector3(95, 0);
            Button.image.sprite = Window.Selected;
            if (!RefreshStarted)
            {
                RefreshStart();
            }
            else
            {
                Refresh();
            }
        }

        internal override void Unfocus()
        {
            Button.image.rectTransform.sizeDelta = new Vector3(80, 0);
            Button.image.sprite = Window.Normal;       
        }
    }
}
