/*
 * Shows a media outlet's sprite, name and follower count, computed as Followers times the
 * country's adult count with no decimals, so 0.25 and 400 adults give "100"; Select runs Action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace Politics
{
	public class UIMediaBox : UIElement 
	{
		public Button Button;
		public Image Icon;
		public Text Name;
		public Text Followers;
		public Image[] Sprites;

		[NonSerialized]
		internal _MediaData Media;
		[NonSerialized]
		internal Action Action = delegate { };

		internal override void RefreshStart() 
			{
				this.Icon.sprite = this.Media.Sprite;
				this.Followers.text = (this.Media.Followers * Instance.Country.Adults.Count).ToString("F0");
				RefreshLanguage();
			}
		internal override void RefreshLanguage() 
			{
				this.Name.text = this.Media.NameDisplay;
			}
		public void Select()
		    {
				Action();
		    }
	}
}
