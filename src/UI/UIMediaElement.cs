/*
 * Shows one media outlet with its icon, name and follower count, and forwards clicks to the Action
 * set by its owner.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using System.Linq;

namespace Politics
{
	public class UIMediaElement : UIElement
	{

		[NonSerialized]
		internal _MediaData Media;

		[NonSerialized]
		internal System.Action Action = delegate { };

		public Button Button;

		public Image Icon;

		public Text Name;

		public Text Followers;

		public Image[] Sprites;

		override internal void RefreshStart()
		{
			Icon.sprite = Media.Sprite;
			// Followers is a share scaled by the adult count and printed with no decimals, e.g.
			// 0.25 × 1000 adults shows 250.
			Followers.text = (Media.Followers * Instance.Country.Adults.Count).ToString ("F0");
			RefreshLanguage ();
		}

		override internal void RefreshLanguage()
		{
			Name.text = Media.NameDisplay;
		}

		public void Select()
		{
			Action ();
		}
	}
}
