/*
 * Hosts the world panel's tabs (main, points rank, happiness, population, yearbook) and switches
 * between them; each tab's Focus sets or clears the help id that Help uses.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
	public class UIWorld : UIDrag
	{
		[NonSerialized]
		internal UIElement current;

		public UIWorldMain Main;

		public UIWorldRank Rank;

		public UIWorldHappiness Happiness;

		public UIWorldPopulation Population;

		public UIWorldYearbook Yearbook;

		public Sprite Normal;

		public Sprite Selected;

		public Button HelpButton;

		public Image HappinessIcon;

		internal int helpID;

		internal override void RefreshStart()
		{
			// Opening Main sets current, which RefreshAlways then refreshes.
			this.Open(this.Main);
		}

		internal override void RefreshAlways()
		{
			this.HappinessIcon.sprite = Lib.Parameters.FirstOrDefault((_ParameterData x) => x.ID == Instance.World.parameterID).SpritePoints;
			// The yearbook tab is usable only once at least one yearbook is released.
			this.Yearbook.Button.interactable = ((Instance.World.Yearbooks.FindAll((_Yearbook x) => x.released).Count > 0) ? true : false);
			this.current.Refresh();
		}

		internal override void RefreshLanguage()
		{
			this.Main.RefreshLanguage();
			this.Rank.RefreshLanguage();
			this.Happiness.RefreshLanguage();
			this.Population.RefreshLanguage();
			this.Yearbook.RefreshLanguage();
		}

		public void Open(UIElement element)
		{
			// Tab switches are ignored while a child window is open, and reopening the current tab
			// does nothing. Otherwise the old tab is unfocused and hidden before the new one is
			// focused and shown.
			if (this.Windows.Count > 0)
			{
				return;
			}
			if (this.current == element)
			{
				return;
			}
			if (this.current)
			{
				this.current.Unfocus();
				this.current.gameObject.SetActive(false);
			}
			this.current = element;
			this.current.Focus();
			this.current.gameObject.SetActive(true);
		}

		internal void SetHelp(int id)
		{
			this.HelpButton.gameObject.SetActive(true);
			this.helpID = id;
		}

		internal void ResetHelp()
		{
			this.HelpButton.gameObject.SetActive(false);
		}

		public void Help()
		{
			// Shows helpID as an information tutorial.
			_Tutorial.Open(this.helpID, _Tutorial._Type.Information, _Tutorial._Option.Normal);
		}
	}
}
