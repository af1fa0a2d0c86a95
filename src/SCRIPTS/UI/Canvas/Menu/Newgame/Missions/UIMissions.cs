/*
 * Victory-condition picker: Initialize clones one UIMissionsElement per Victory-type mission from
 * Lib.Missions, ordered by Order. RefreshLanguage updates the heading and every element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UIMissions : UIWindow
    {
        public Text Description;

        public RectTransform Directory;
        /// <summary>
        /// This template is a GameObject, so each clone is asked for its UIMissionsElement
        /// component.
        /// </summary>
        public GameObject Mission;
        [NonSerialized]
        internal List<UIMissionsElement> Elements;

        internal void Initialize()
        {
            Elements = new List<UIMissionsElement>();
            UIMissionsElement element;
            foreach (var mission in Lib.Missions.Values.Where(x => x.Type == _Mission._Type.Victory).OrderBy(x => x.Order))
            {
                element = Instantiate(Mission, Directory, false).GetComponent<UIMissionsElement>();
                element.Data = mission;
                element.RefreshParent();
                Elements.Add(element);
            }
        }
        internal override void RefreshLanguage()
        {
            Description.text = Language.Description.SelectVictoryCondition;
            // Elements is created in Initialize, so Initialize must run before the first language
            // refresh.
            foreach (var element in Elements)
            {
                element.RefreshLanguage();
            }

            if (loadedScript != Language.Current.Script.ID)
            {
                Description.font = Language.Bold;
                loadedScript = Language.Current.Script.ID;
            }
        }
    }
}
