/*
 * Fills the party window's members tab with person boxes for the party's president, lawmakers and
 * activists, and for the country's available citizens, each group under its own container. Focus
 * widens the tab button and swaps its sprite. It then runs RefreshStart on the first focus and
 * Refresh afterwards, and Unfocus restores the narrow size and normal sprite. Every Refresh
 * destroys the boxes recorded in Elements on the previous pass and rebuilds them from current
 * data, so stale entries never pile up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIPartyMembers : UIElement
    {
        /// <summary>
        /// Parent window; it supplies the shown Party, the help call and the selected and normal
        /// tab sprites.
        /// </summary>
        public UIParty Window;
        public Image Button;
        public Text Name;

        public Image Icon;
        /// <summary>
        /// Containers for the person boxes; Refresh deactivates each one whose group is empty, so
        /// no empty section is shown.
        /// </summary>
        public Transform Activists;
        public Transform Lawmakers;
        public Transform President;
        public Transform Available;

        /// <summary>
        /// Keeps track of all persons initialized into the party window.
        /// </summary>
        [NonSerialized]
        List<UIPersonElement> Elements;

        /// <summary>
        /// Sets the icon and initializes all person elements.
        /// </summary>
        internal override void RefreshStart()
        {
            // The icon is set only here, on the first focus, from the party's colour data; later
            // focuses go straight to Refresh and do not set it again.
            Icon.sprite = Window.Party.ColorData.Man;

            Refresh();
        }

        /// <summary>
        /// Destroys, clears and reinitializes all person elements.
        /// </summary>
        internal override void Refresh()
        {
            // Destroys previous persons.
            if (Elements != null) foreach (var i in Elements) Destroy(i.gameObject);

            // Clears and creates new ones.
            Elements = new List<UIPersonElement>();

            // Initializes the president
            President.gameObject.SetActive(Window.Party.President != null ? true : false);

            if (Window.Party.President != null)
            {
                President.gameObject.SetActive(true);

                var Element = Instantiate(Lib.Prefab.PersonBox, President, false);
                Element.Person = Window.Party.President;
                Element.Initialize(Window);

                Elements.Add(Element);
            }
            else President.gameObject.SetActive(false);

            // Initializes lawmakers

            Lawmakers.gameObject.SetActive(Window.Party.Lawmakers.Count > 0 ? true : false);

            // OrderBy is stable, so the second sort puts the party leader first while keeping
            // everyone else in descending experience: lawmakers with experience 3, 7 (leader) and
            // 5 end up as 7, 5, 3, and with 3, 7 and 5 (leader) they end up as 5, 7, 3.
            foreach (var Person in Window.Party.Lawmakers.OrderByDescending(x => x.Experience.Value).OrderByDescending(x => x == x.Party.Leader))
            {
                var Element = Instantiate(Lib.Prefab.PersonBox, Lawmakers, false);
                Element.Person = Person;
                Element.Initialize(Window);

                Elements.Add(Element);
            }

            // Initializes activists
            Activists.gameObject.SetActive(Window.Party.Activists.Count > 0 ? true : false);

            foreach (var Person in Window.Party.Activists.OrderByDescending(x => x.Experience.Value).OrderByDescending(x => x == x.Party.Leader))
            {
                var Element = Instantiate(Lib.Prefab.PersonBox, Activists, false);
                Element.Person = Person;
                Element.Initialize(Window);

                Elements.Add(Element);
            }

            // Initializes available
            Available.gameObject.SetActive(Instance.Country.AvailableCitizens.Count > 0 ? true : false);

            // Available citizens come from the country rather than the party, and they are shown
            // unsorted, in collection order.
            foreach (var Person in Instance.Country.AvailableCitizens)
            {
                var Element = Instantiate(Lib.Prefab.PersonBox, Available, false);
                Element.Person = Person;
                Element.Initialize(Window);

                Elements.Add(Element);
            }
        }

        /// <summary>
        /// Sets the language.
        /// </summary>
        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Members;
            Name.font = Language.Bold;
        }

        /// <summary>
        /// Focus the element.
        /// </summary>
        internal override void Focus()
        {
            Window.SetHelp(24);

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
