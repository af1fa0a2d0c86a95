/*
 * Shows the country's research state: the laws and happiness research values, every active event
 * with a research effect, the research in progress and the completed researches, newest first.
 * Each Refresh rebuilds both generated lists, destroying the previous instances before creating
 * new ones. RefreshStart also scrolls the list back to the top. Focus selects help entry 11,
 * highlights the tab button and refreshes; Unfocus restores the button.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Politics
{
    public class UICountryResearch : UIElement
    {
        public UICountry Window;
        public Image Button;
        public Image Icon;
        public Text Name;
        
        public UICountryResearchElement Laws;
        public UICountryResearchElement Happiness;

        /// <summary>
        /// Research boxes from the last Refresh; null until then, and destroyed on each rebuild.
        /// </summary>
        [NonSerialized]
        List<UIResearchElement> Researches;
        public RectTransform Vertical;

        public UIModel2 Model2;
        public RectTransform EventDirectory;

        /// <summary>
        /// Event rows from the last Refresh, handled the same way as Researches.
        /// </summary>
        [NonSerialized]
        List<UIModel2> Events;

        internal override void RefreshStart()
        {
            Vertical.anchoredPosition = Vector3.zero;
            Refresh();
        }

        internal override void Refresh()
        {
            // Parameters

            if (Window.Country.ResearchLaws == 0)
            {
                // A zero value hides the research icon and blanks the number rather than showing
                // 0.
                Laws.ResearchIcon.enabled = false;
                Laws.Value.text = string.Empty;
            }
            else
            {
                Laws.ResearchIcon.enabled = true;
                Laws.Value.text = Window.Country.ResearchLaws.ToString();
            }

            if (Window.Country.ResearchHappiness == 0)
            {
                Happiness.ResearchIcon.enabled = false;
                Happiness.Value.text = string.Empty;
            }
            else
            {
                Happiness.ResearchIcon.enabled = true;
                Happiness.Value.text = Window.Country.ResearchHappiness.ToString();
            }

            // Events

            if (Events != null)
            {
                foreach (UIModel2 i in Events)
                {
                    Destroy(i.gameObject);
                }
            }

            Events = new List<UIModel2>();

            // Only events with a nonzero research effect are listed. The number shows its size, so
            // -4 reads 4, and _Icon.Research receives the signed value to pick the icon.
            foreach (_Event i in Window.Country.Events.FindAll(x => x.research != 0))
            {
                UIModel2 instance = Instantiate(Model2, EventDirectory, false);
                instance.Image.sprite = UI.Sprite(16, 1);
                instance.Name.text = Language.Events[i.ID].Name;
                instance.Value.text = Mathf.Abs(i.research).ToString();
                instance.Icon.sprite = _Icon.Research(i.research);

                Events.Add(instance);
            }

            // Research

            if (Researches != null)
            {
                foreach (UIResearchElement i in Researches)
                {
                    Destroy(i.gameObject);
                }
            }

            Researches = new List<UIResearchElement>();

            // The research in progress comes first, in Mode 2, and only when one exists with an ID
            // above 0.
            if (Window.Country.ResearchCurrent != null && Window.Country.ResearchCurrent.ID > 0)
            {
                UIResearchElement instance = Instantiate(Lib.Prefab.ResearchBox, Vertical, false);
                instance.Mode = 2;
                instance.Research = Window.Country.ResearchCurrent;
                instance.Initialize(Window);

                Researches.Add(instance);
            }

            // Researches with an ID above 1 follow, sorted by TurnResearched descending so the
            // latest completion is on top; these boxes keep their default Mode.
            foreach (_Research i in Window.Country.Researches.FindAll(x => x.ID > 1).OrderByDescending(x => x.TurnResearched))
            {
                UIResearchElement instance = Instantiate(Lib.Prefab.ResearchBox, Vertical, false);
                instance.Research = i;
                instance.Initialize(Window);

                Researches.Add(instance);
            }
        }
        internal override void RefreshLanguage()
        {
            Name.text = Language.System.Research;
            Name.font = Language.Bold;

            Laws.Name.text = Language.System.Laws;
            // Only the captions change with the language; the numbers are written in Refresh.
            Happiness.Name.text = Language.System.Happiness;
        }
        internal override void Focus()
        {
            Window.SetHelp(11);
            Button.rectTransform.sizeDelta = new Vector3(95, 0, 0);
            Button.sprite = Window.Selected;

            if (!RefreshStarted) { RefreshStart(); }
            else { Refresh(); }
        }
        internal override void Unfocus()
        {
            Button.rectTransform.sizeDelta = new Vector3(80, 0, 0);
            Button.sprite = Window.Normal;
        }
    }
}
