/*
 * Lists one mission with an icon and formatted text. RefreshStart wires Select to Open, which
 * shows the mission in a window, removes it from alerts and autosaves. Mode 1 shows the remaining
 * turns for any mission with turns left; other modes show them only for active missions.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Politics
{
	public class UIMissionElement : UIElement
	{
		[NonSerialized]
		internal _Mission Mission;

		[NonSerialized]
		internal int Mode;

		[NonSerialized]
		internal System.Action Action;

		public Button Button;

		public Image Icon;

		public UIFormat Format;

		public GameObject Time;

		public Text TimeValue;

		override internal void RefreshStart()
		{
			// Action stays null until RefreshStart runs, so calling Select before it throws a
			// NullReferenceException.
			Action = Open;

			if (Mission.Status == _Mission._Status.Active && Mission.Turns > 0) {
				Time.SetActive (true);
				TimeValue.text = Mission.Turns.ToString ();
				Format.GetComponent<RectTransform> ().sizeDelta = new Vector2 (400, 0);
			}

			switch (Mode)
			{
			case 1:
				if (Mission.Turns > 0)
				{
					Time.SetActive (true);
					TimeValue.text = Mission.Turns.ToString ();
					(Format.transform as RectTransform).sizeDelta = new Vector2 (400, 0);
				}

				Format.Set (Language.Missions [Mission.ID].Elements [0]);
				break;
			default:

				switch (Mission.ID)
				{
				// Missions 3 and 4 use their second text entry, filled with the settings value.
				case 3:
				case 4:
					Format.Set (Language.Missions [Mission.ID].Elements [1], Mission.Settings.Value.ToString ());
					break;
				default:
					Format.Set (Language.Missions [Mission.ID].Elements [0]);
					break;
				}
				break;
			}



			Icon.sprite = UIMission.Sprite (Mission);
		}



		internal void Open()
		{
			// Ignores the click while another window is open.
			if (Window.Windows.Count > 0)
			{
				return;
			}

			UIMission w = Instantiate (Lib.Prefab.Mission, Window.Transform, false);
			Window.Windows.Add (w);
			w.Mission = Mission;
			w.Open (Window);
			Instance.Game.Alerts.Remove (Mission);
			Instance.Save (Instance._Type.Auto);
		}

		public void Select()
		{
			Action ();
		}
	}
}
