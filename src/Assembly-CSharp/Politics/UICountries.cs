/*
 * Builds and relabels the country list. Initialize must run before RefreshLanguage, because it
 * creates Elements. It adds one copy of the Country template under Directory for each library
 * country, gives each its data and wires it through RefreshParent. RefreshLanguage then
 * retranslates the heading and every element.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
    public class UICountries : UIWindow
    {
        public Text Description;
        public GameObject Country;
        public RectTransform Directory;
        // list
        internal List<UICountriesElement> Elements;

        internal void Initialize()
        {
            Elements = new List<UICountriesElement>();

            // Sorted by the data's Name rather than the translated label, and built only once, so
            // the order does not change when the language does.
            foreach (_CountryData data in Lib.Countries.Values.OrderBy(x => x.Name))
            {
                GameObject country = Instantiate(this.Country, Directory, false);
                UICountriesElement element = country.GetComponent<UICountriesElement>();
                element.Data = data;
                Elements.Add(element);
                element.RefreshParent();
            }
        }

        internal override void RefreshLanguage()
        {
            Description.text = Language.Description.SelectCountry;

            foreach (UICountriesElement element in Elements)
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
