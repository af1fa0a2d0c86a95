/*
 * Language picker that, in Start, clones one element per available language into Directory, in
 * alphabetical order by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace Politics
{
    public class UILanguages : UIWindow
    {
        public Text Description;

        /// <summary>
        /// This field's name hides the Language class, which is why the methods below write
        /// Politics.Language in full.
        /// </summary>
        public UILanguagesElement Language;
        public RectTransform Directory;
        internal UILanguagesElement[] Elements;

        internal void Start()
        {
            int i = 0;
            Elements = new UILanguagesElement[Lib.Languages.Length];
            // Elements is sized to the language count and filled in name order, so its index
            // matches the on-screen order.
            foreach (var element in Lib.Languages.OrderBy(x => x.Name))
            {
                Elements[i] = Instantiate(Language, Directory, false);
                Elements[i].Data = element;
                Elements[i].RefreshParent();
                i++;
            }
            RefreshAlways();
        }
        internal override void RefreshLanguage()
        {
            Description.text = Politics.Language.Description.SelectLanguage;

            if(loadedScript != Politics.Language.Current.Script.ID)
            {
                Description.font = Politics.Language.Current.Script.Bold;
                loadedScript = Politics.Language.Current.Script.ID;
            }
        }
    }
}
