/*
 * List entry for one message: its subject, week date and a status icon chosen by the Red flag.
 * Open sets Red before opening the message window, clears the message's alert, updates the icon
 * and autosaves, so the change is kept.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Politics {
	public class UIMessageBox: UIElement {
		[NonSerialized]
		internal _Message Message;

		#region Variables (private)
		#endregion

		#region Variables (public)
		public Image Icon;
		public Text Name;
		public UIFormat Format;
		public Text Date;
		#endregion

		#region Functions (private)
		internal override void RefreshStart() {
			Name.text = Language.Messages[Message.ID].Elements[0];
			var week = Instance.Country.Calendar.GetWeek(Message.Turn);
			// Uses the same week-dot-year date format as the message window.
			Date.text = week.ID + "." + week.Year.Date;
			Refresh();
		}
		internal override void Refresh() {
			if(Message.Red) {
				Icon.sprite = UI.Sprite(3, 2);
			} else {
				Icon.sprite = UI.Sprite(3, 1);
			}
		}
		#endregion

		#region Functions (internal)
		public void Open() {
			if(Window.Windows.Count > 0) return;
			// Red is set before Refresh further down, so the icon switches to sprite (3, 2)
			// straight away.
			Message.Red = true;
			var window = Instantiate(Lib.Prefab.Message, Window.Transform, false);
			Window.Windows.Add(window);
			window.Message = Message;
			window.Open(Window);
			Instance.Game.Alerts.Remove(Message);
			Refresh();
			Instance.Save(Instance._Type.Auto);
		}
		#endregion
	}
}
