/*
 * Lists saved games from Instance.Saves, one UISavegame per save, newest first. Initialize must
 * run before any refresh because it creates Elements. Elements are only ever added, keyed by save
 * ID, and RefreshElement pushes changed save data into an existing element.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

namespace Politics
{
    public class UILoadgame : UIWindow
    {
        public UISavegame Savegame;
        public RectTransform Directory;
        public Text LoadgameName;
        public Text LoadgameValue;
        public Text BackName;
        [System.NonSerialized]
        internal List<UISavegame> Elements;

        internal void Initialize()
        {
            Elements = new List<UISavegame>();
        }
        internal override void RefreshStart()
        {
            // Creates entries only for saves whose ID has no element yet, so reopening the window
            // does not duplicate rows.
            for (int i = 0; i < Instance.Saves.Count; i++)
            {
                if(!Elements.Any(x => x.Data.ID == Instance.Saves[i].ID))
                {
                    Create(Instance.Saves[i]);
                }
            }
        }
        internal override void RefreshAlways()
        {
            // Scrolls the list back to the top on every refresh.
            Directory.localPosition = Vector3.zero;
            Directory.anchoredPosition = Vector3.zero;
            // Shows the save count in brackets, e.g. (3).
            LoadgameValue.text = "(" + Instance.Saves.Count + ")";
            Order();
        }
        internal override void RefreshLanguage()
        {
            LoadgameName.text = Language.System.LoadGame;
            BackName.text = Language.System.Back.ToUpper();

            foreach (var element in Elements)
            {
                element.RefreshLanguage();
            }
            if (loadedScript != Language.Current.Script.ID)
            {
                BackName.font = Language.Bold;
                LoadgameName.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }
        internal void Create(Instance._Data data)
        {
            var element = Instantiate(Savegame, Directory, false);
            element.Data = data;
            Elements.Add(element);
            element.RefreshParent();
        }
        /// <summary>
        /// Does nothing if no element has the given save's ID.
        /// </summary>
        internal void RefreshElement(Instance._Data d)
        {
            if (Elements.Any(x => x.Data.ID == d.ID))
            {
                var element = Elements.Find(x => x.Data.ID == d.ID);
                element.Data = d;
                element.RefreshParent();                
            }
        }
        private void Order()
        {
            // Sorts by last save time, newest first, then moves each object to that sibling index
            // so the layout order matches the list.
            Elements = Elements.OrderByDescending(x => x.Data.LastDateTime).ToList();
            for (int i = 0; i < Elements.Count; i++)
            {
                Elements[i].transform.SetSiblingIndex(i);
                Elements[i].RefreshParent();
            }
        }
        public void Back()
        {
            UI.Navigation.Move(this, UI.Direction.BACK, Lib.UI.Main);
        }
    }
}
