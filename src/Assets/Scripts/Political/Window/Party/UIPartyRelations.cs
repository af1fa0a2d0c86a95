/*
 * Lists the party's competitors in the relations tab, with one element per competitor cloned from
 * the Element template and sorted by name. Focus runs RefreshStart on the first focus and Refresh
 * afterwards; both paths rebuild the list, first destroying the elements from the previous pass.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIPartyRelations : UIElement
    {
        public UIParty Window;
        public Text Name;
        public Image Button;
        public UIRelationElement Element;
        public Transform RelationDirectory;

        /// <summary>
        /// Keeps track of all relation elements in the political relations window.
        /// </summary>
        [NonSerialized]
        UIRelationElement[] Elements;

        internal override void RefreshStart() { Refresh(); }

        internal override void Refresh()
        {
            if (Elements != null)
            {
                foreach (var i in Elements)
                    Destroy(i.gameObject);
            }

            var Iterator = 0;

            // The array is sized to the competitor count and filled in name order through
            // Iterator, so slot 0 holds the party whose Name sorts first; an empty Competitors
            // array gives an empty array and no elements.
            Elements = new UIRelationElement[Window.Party.Competitors.Length];

            foreach (var i in Window.Party.Competitors.OrderBy(x => x.Name))
            {
                Elements[Iterator] = Instantiate(Element, RelationDirectory, false);
                Elements[Iterator].Party = i;
                Elements[Iterator].RefreshStart();
                Iterator += 1;
            }
        }

        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Relations;
            Name.font = Language.Bold;
        }

        /// <summary>
        /// Focus the element.
        /// </summary>
        internal override void Focus()
        {
            Window.SetHelp(23);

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
            // Restores the narrow width and normal sprite that Focus replaced.
            Button.rectTransform.sizeDelta = new Vector3(80, 0, 0);

            Button.sprite = Window.Normal;
        }
    }
}
