/*
 * Shows the country's happiness breakdown. It lists a row for each active parameter with its
 * supply, demand and signed value, a row for each event that changes happiness, and the happiness
 * totals from laws and from difficulty. Refresh destroys every generated row and builds them again
 * from the current country data. Focus sets help topic 12 and starts or refreshes the tab.
 */
namespace Politics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class UICountryHappiness : UIElement
    {
        public UICountry Window;
        public Image Button;
        public Image Icon;
        public Text Name;
        public Text LawsName;
        public Text LawsValue;
        public Image LawsIcon;
        public Text DifficultyName;
        public Text DifficultyValue;
        public Image DifficultyIcon;
        public UICountryHappinessElement Element;
        public Transform ElementDirectory;
        [NonSerialized]
        List<UICountryHappinessElement> Elements;
        public UIModel2 Model2;
        public Transform EventDirectory;
        [NonSerialized]
        List<UIModel2> Events;

        internal override void RefreshStart()
        {
            Refresh();
        }

        internal override void Refresh()
        {
            Icon.sprite = _Icon.Happiness(Window.Country.Happiness);
            if (Elements != null)
            {
                foreach (var o in Elements)
                {
                    Destroy(o.gameObject);
                }
            }
            // Copies the active parameters into a list before sorting, so the sort works on a
            // fixed snapshot.
            List<_Parameter> Parameters = new List<_Parameter>();
            foreach (var parameter in Window.Country.ParametersActive)
            {
                Parameters.Add(parameter);
            }
            Elements = new List<UICountryHappinessElement>();
            // Rows are sorted by demand, highest first. Ties are broken by the position of the
            // parameter's research in Country.Researches. FindIndex returns -1 when that research
            // is missing, so such parameters sort ahead of others with the same demand.
            foreach (var parameter in from x in Parameters orderby x.Demand descending, Window.Country.Researches.FindIndex(y => y.ID == x.Data.Research.ID) select x)
            {
                var window = Instantiate(Element, ElementDirectory, false);
                window.Name.text = Language.Parameters[parameter.ID];
                window.HappinessIcon.sprite = parameter.Data.Sprite;
                window.HappinessSupply.text = parameter.Supply.ToString();
                // The row reads as supply then "/ demand", for example "3" and "/ 5".
                window.HappinessDemand.text = "/ " + parameter.Demand.ToString();
                // The icon carries the sign, so the text shows only the magnitude. A value of -2
                // shows the negative icon with "2", and a value of 0 shows no number.
                window.Icon.sprite = _Icon.Happiness(parameter.Value);
                if (parameter.Value != 0)
                {
                    window.Value.text = Mathf.Abs(parameter.Value).ToString();
                }
                else
                {
                    window.Value.text = string.Empty;
                }
                Elements.Add(window);
            }
            if (Events != null)
            {
                foreach (var o in Events)
                {
                    Destroy(o.gameObject);
                }
            }
            Events = new List<UIModel2>();
            // Only events whose happiness effect is not zero get a row.
            foreach (var data in Window.Country.Events.FindAll(x => x.happiness != 0))
            {
                var window = Instantiate(Model2, EventDirectory, false);
                window.Image.sprite = UI.Sprite(16, 1);
                window.Name.text = Language.Events[data.ID].Name;
                window.Value.text = Mathf.Abs(data.happiness).ToString();
                window.Icon.sprite = _Icon.Happiness(data.happiness);
                Events.Add(window);
            }
            LawsIcon.sprite = _Icon.Happiness(Window.Country.HappinessLaws);
            // The laws and difficulty totals use the same layout: the sign goes to the icon, the
            // magnitude to the text, and the text is blank at zero.
            if (Window.Country.HappinessLaws != 0)
            {
                LawsValue.text = Mathf.Abs(Window.Country.HappinessLaws).ToString();
            }
            else
            {
                LawsValue.text = string.Empty;
            }
            DifficultyIcon.sprite = _Icon.Happiness(Window.Country.HappinessDifficulty);
            if (Window.Country.HappinessDifficulty != 0)
            {
                DifficultyValue.text = Mathf.Abs(Window.Country.HappinessDifficulty).ToString();
            }
            else
            {
                DifficultyValue.text = string.Empty;
            }
        }

        /// <summary>
        /// The generated parameter and event rows are not retranslated here; Refresh sets their
        /// names when it builds them.
        /// </summary>
        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Happiness;
            Name.font = Language.Bold;
            LawsName.text = Language.System.Laws;
            DifficultyName.text = Language.System.Difficulty;
        }

        internal override void Focus()
        {
            Window.SetHelp(12);
            Button.rectTransform.sizeDelta = new Vector3(95, 0);
            Button.sprite = Window.Selected;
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
            Button.rectTransform.sizeDelta = new Vector3(80, 0);
            Button.sprite = Window.Normal;
        }
    }
}
