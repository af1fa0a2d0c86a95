/*
 * Lists one message. Open shows it in a window, sets Red, drops it from the game's alerts,
 * refreshes the icon and autosaves.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Politics
{
	public class UIMessageElement : UIElement
	{
		[NonSerialized]
		internal _Message Message;

		public Image Icon;

		public Text Name;

		public UIFormat Format;

		override internal void RefreshStart()
		{
			Name.text = Language.Messages [Message.ID].Elements [0];

			Refresh ();
		}

		override internal void Refresh()
		{
			if (Message.Red) {
				Icon.sprite = UI.Sprite (3, 2);
			} else {
				Icon.sprite = UI.Sprite (3, 1);
			}
		}

		public void Open()
		{
			// Only one window at a time: the click is ignored while any window is open.
			if (Window.Windows.Count > 0)
			{
				return;
			}

			Message.Red = true;
			UIMessage w = Instantiate (Lib.Prefab.Message, Window.Transform, false);
			Window.Windows.Add (w);
			w.Message = Message;
			w.Open (Window);
			Instance.Game.Alerts.Remove (Message);
			// Red was just set, so this switches the icon to sprite (3, 2).
			Refresh ();

			Instance.Save (Instance._Type.Auto);
		}
	}
}
