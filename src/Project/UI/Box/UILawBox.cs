/*
 * Shows one law as a clickable tile with an icon for its type, its localized name, up to
 * Sprites.Length change icons, an amendment marker and, depending on Mode, a turn counter or a
 * dimmed button. RefreshStart fills all of this once and sets Action to Open. Select then runs
 * Action, so by default it opens a law window, but only when the owning window has no child
 * windows open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics {
	public class UILawBox: UIElement {
		[NonSerialized]
		internal _Law Law;
		[NonSerialized]
		internal int Mode;
		[NonSerialized]
		internal Action Action;

		#region Variables (private)
		#endregion

		#region Variables (public)
		public Button Button;
		public Image Icon;
		public Text Name;
		public GameObject Amendment;
		public GameObject Time;
		public Text TimeValue;
		public Image[] Sprites;
		#endregion

		#region Functions (private)
		internal override void RefreshStart() {
			Action = Open;
			switch(Law.Data.Type) {
				case _Law._Type.CONSTITUTIONAL: Icon.sprite = UI.Sprite(8, 5); break;
				case _Law._Type.SERVICE: Icon.sprite = UI.Sprite(8, 1); break;
				case _Law._Type.TAX: Icon.sprite = UI.Sprite(8, 6); break;
			}
			// Mode 1 dims the button and shows the remaining turns while Law.Time is positive.
			// Mode 2 dims it if the law is on vote cooldown or already queued in NextVotes. Any
			// other mode leaves the button as it is.
			switch(Mode) {
				case 1:
					if(Law.Time > 0) {
						Button.targetGraphic.color = UI.DisabledColor;
						Time.SetActive(true);
						TimeValue.text = Law.Time.ToString();
					}
					break;
				case 2: if(Instance.Country.VotesCooldown.Any(x => x[0] == Law.ID) || Instance.Country.NextVotes.Any(x => x.ID == Law.ID)) Button.targetGraphic.color = UI.DisabledColor; break;
			}
			var changes = UILaw.Changes(Law);
			// Ordering by a bool puts false before true, so non-negative changes come first and
			// negative ones last. OrderBy is stable, so each group keeps its order. For example,
			// the values 2, -1, 3 become 2, 3, -1.
			changes = changes.OrderBy(x => x.value < 0).ToList();
			// Changes beyond the number of sprite slots are not shown.
			for(var i = 0; i < Mathf.Min(changes.Count, Sprites.Length); i++) {
				Sprites[i].sprite = changes[i].sprite;
				Sprites[i].gameObject.SetActive(true);
			}
			if(Law.Amendments.Count > 0) {
				Amendment.SetActive(true);
			}
			RefreshLanguage();
		}
		internal override void RefreshLanguage() {
			Name.text = Language.Laws[Law.ID].Name;
		}
		#endregion

		#region Functions (internal)
		internal void Open() {
			if(Window.Windows.Count > 0) return;
			var window = Instantiate(Lib.Prefab.Law, Window.Transform, false);
			Window.Windows.Add(window);
			window.Law = Law;
			window.Open(Window);
		}
		#endregion

		public void Select() => Action();
	}
}
