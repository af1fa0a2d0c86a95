/*
 * Shows one event as a list entry. RefreshStart fills the change icons and mode-specific markers
 * once, then calls Refresh for the turn count and RefreshLanguage for the name. Select runs
 * whatever Action the owner assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using System.Linq;

namespace Politics
{
	public class UIEventElement : UIElement
	{
		[NonSerialized]
		internal System.Action Action = delegate { };

		[NonSerialized]
		internal _Event Event;

		[NonSerialized]
		internal int Mode;

		public Text Name;

		public Button Button;

		public GameObject TurnObject;

		public Text TurnValue;

		public GameObject Forbidden;

		public Image[] Sprites;

		override internal void RefreshStart()
		{
			List<UILaw._Element> Elements = UILaw.Changes (Event);
			// OrderBy on a bool puts false first, so non-negative changes come before negative
			// ones; the ordering is stable, so equal keys keep their list order.
			Elements = Elements.OrderBy (x => x.value < 0).ToList ();
			// Changes beyond the number of sprite slots are dropped, and unused slots are left
			// untouched.
			for (int i = 0; i < Mathf.Min (Elements.Count, Sprites.Length); i++)
			{
				Sprites [i].sprite = Elements [i].sprite;
				Sprites [i].gameObject.SetActive (true);
			}

			switch (Mode)
			{
			case 1:
				if (!_Event.Requirements (Event.Data))
				{
					Forbidden.SetActive (true);
				}
				break;
			case 2:
				TurnObject.SetActive (true);
				break;
			}

			Refresh ();
			RefreshLanguage ();
		}

		override internal void Refresh()
		{
			TurnValue.text = Event.TurnsLeft.ToString ();
		}

		override internal void RefreshLanguage()
		{
			Name.text = Language.Events [Event.ID].Name;
		}

		public void Select()
		{
			Action ();
		}
	}
}
