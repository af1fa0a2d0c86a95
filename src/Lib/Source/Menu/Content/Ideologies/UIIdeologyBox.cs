/*
 * Shows an ideology's first localized name entry and its data sprite, refreshed on start and on
 * language change; pressing the box runs Action, an empty delegate unless assigned.
 */
using UnityEngine.UI;
using System;


namespace Politics
{
    public class UIIdeologyBox : UIElement
    {
        [NonSerialized]
        internal Action Action = delegate { };
        [NonSerialized]
        internal _Ideology Ideology;
        public Text Name;
        public Image Icon;
        public Button Button;

        internal override void RefreshStart()
        {
            RefreshLanguage();
        }
        internal override void RefreshLanguage()
        {
            Name.text = Language.Ideologies[this.Ideology.ID].Elements[0];
            this.Icon.sprite = this.Ideology.Data.Sprite;
        }
        public void Select()
        {
            Action();
        }
    }
}
