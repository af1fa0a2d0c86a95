/*
 * A colour swatch button. Pressing it sets the custom party's ColorID and refreshes that window,
 * unless the swatch's Lock object is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Politics
{
    public class UIColor : MonoBehaviour
    {
        public _ColorData Data;
        public Image Image;
        public Button Button;
        public GameObject Lock;

        public void SelectColor(_ColorData data)
        {
            if (!Lock.activeSelf)
            {
                Lib.UI.CustomParty.Party.ColorID = data.ID;
                Lib.UI.CustomParty.Refresh();
            }
        }
    }
}
