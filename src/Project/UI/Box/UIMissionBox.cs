/*
 * Shows one mission as a tile with an icon, a description and an optional turns counter.
 * RefreshStart picks the text from Mode and the mission ID, then sets Action to Open. Opening the
 * tile shows the mission window, clears the mission's alert and autosaves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Politics {
	public class UIMissionBox: UIElement {
		[NonSerialized]
		internal _Mission Mission;
		[NonSerialized]
		internal int Mode;
		[NonSerialized]
		internal Action Action;

		#region Variables (private)
		#endregion

		#region Variables (public)
		public Button Button;
		public Image Icon;
		public UIFormat Format;
		public GameObject Time;
		public Text TimeValue;
		#endregion

		#region Functions (private)
		internal override void RefreshStart() {
			Action = Open;
			// Active missions with turns left show the counter and set the text's size delta to
			// 400 by 0.
			if(Mission.Status == _Mission._Status.Active && Mission.Turns > 0) {
				Time.SetActive(true);
				TimeValue.text = Mission.Turns.ToString();
				Format.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 0);
			}
			// In mode 1 the counter appears for any positive Turns, whatever the status, and the
			// first text element is always used.
			if(Mode == 1) {
				if(Mission.Turns > 0) {
					Time.SetActive(true);
					TimeValue.text = Mission.Turns.ToString();
					Format.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 0);
				}
				Format.Set(Language.Missions[Mission.ID].Elements[0]);
			} else {
				// Missions 3 and 4 use their second text element with Settings.Value filled in.
				// Every other ID uses the first element.
				switch(Mission.ID) {
					case 3:
					case 4: Format.Set(Language.Missions[Mission.ID].Elements[1], Mission.Settings.Value.ToString()); break;
					default: Format.Set(Language.Missions[Mission.ID].Elements[0]); break;
				}
			}
			Icon.sprite = UIMission.Sprite(Mission);
		}
		#endregion

		#region Functions (internal)
		internal void Open() {
			if(Window.Windows.Count > 0) return;
			var window = Instantiate(Lib.Prefab.Mission, Window.Transform, false);
			Window.Windows.Add(window);
			window.Mission = Mission;
			window.Open(Window);
			// The alert is cleared before the autosave so that the saved game no longer holds it.
			Instance.Game.Alerts.Remove(Mission);
			Instance.Save(Instance._Type.Auto);
		}
		#endregion

		public void Select() => Action();
	}
}
