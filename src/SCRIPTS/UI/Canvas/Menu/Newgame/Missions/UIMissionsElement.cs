/*
 * One victory-condition entry whose text is the localized mission name. Select stores the mission
 * and returns to whichever setup window is in use.
 */
using System;
using UnityEngine;

namespace Politics
{
    public class UIMissionsElement : UIElement
    {
        [NonSerialized]
        internal _MissionData Data;
        public RectTransform Directory;
        public UIFormat Format;

        internal void RefreshParent()
        {
            RefreshLanguage();
        }
        internal override void RefreshLanguage()
        {
            Format.Set(Language.Missions[Data.ID].Elements[0]);
            Format.SetFont();
        }
        public void Select()
        {
            UIWindow parent;
            if(Lib.UI.Newgame.Mode == Lib.UI.Standard)
            {
                parent = Lib.UI.Standard;
            }
            else
            {
                parent = Lib.UI.Advanced;
            }
            // The mission ID is written to slot 0 of Advanced.Missions and saved, whether the
            // parent is Standard or Advanced.
            UI.Navigation.Move(Lib.UI.Missions, UI.Direction.BACK, parent, () =>
            {
                Settings.Data.Advanced.Missions[0] = Data.ID;
                Settings.Save();
            });
        }
    }
}
