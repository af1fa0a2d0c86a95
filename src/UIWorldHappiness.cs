/*
 * Lists every country ranked by the world's current happiness parameter. RefreshStart builds one
 * Mode 1 rank row per country, Refresh updates the parameter's icon, its title and each row, and
 * Order arranges the rows by that parameter's ranking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
	public class UIWorldHappiness : UIElement
	{
		public UIWorld Window;

		public Image Button;

		public Image Icon;

		public Text Title;

		public Transform Vertical;

		public UIWorldRankElement Element;

		private List<UIWorldRankElement> Elements;

		internal override void RefreshStart()
		{
			// Rows from an earlier build are destroyed so that rebuilding does not duplicate them.
			if (this.Elements != null)
			{
				foreach (UIWorldRankElement element in this.Elements)
				{
					UnityEngine.Object.Destroy(element.gameObject);
				}
			}
			this.Elements = new List<UIWorldRankElement>();
			foreach (_Country country in Instance.World.Countries)
			{
				UIWorldRankElement element = UnityEngine.Object.Instantiate<UIWorldRankElement>(this.Element, this.Vertical, false);
				element.Country = country;
				element.Mode = 1;
				element.RefreshStart();
				this.Elements.Add(element);
			}
			this.Refresh();
		}

		internal override void RefreshLanguage()
		{
			this.Title.font = Language.Bold;
		}

		internal override void Refresh()
		{
			this.Icon.sprite = Lib.Parameters.FirstOrDefault((_ParameterData x) => x.ID == Instance.World.parameterID).SpritePoints;
			this.Title.text = Language.Parameters[Instance.World.parameterID];
			foreach (UIWorldRankElement element in this.Elements)
			{
				element.Rank.text = element.Country.Rank + ".";
				element.Refresh();
			}
			this.Order();
		}

		internal void Order()
		{
			int count = Instance.World.Countries.Count;
			for (int i = 0; i < count; i++)
			{
				// RankParameters is indexed by parameterID - 1, so parameter 1 uses list 0. The
				// country at position i in that list gets sibling index i, so the first-ranked
				// country's row moves to the top.
				this.Elements.Find((UIWorldRankElement x) => x.Country.ID == Instance.World.RankParameters[Instance.World.parameterID - 1][i].ID).transform.SetSiblingIndex(i);
			}
		}

		internal override void Focus()
		{
			this.Window.SetHelp(54);
			// A focused tab widens its button to 95 and uses the Selected sprite, and Unfocus
			// restores 80 and Normal. The first focus builds the rows, and later focuses only
			// refresh them.
			this.Button.rectTransform.sizeDelta = new Vector3(95f, 0f, 0f);
			this.Button.sprite = this.Window.Selected;
			if (!this.RefreshStarted)
			{
				this.RefreshStart();
				return;
			}
			this.Refresh();
		}

		internal override void Unfocus()
		{
			this.Button.rectTransform.sizeDelta = new Vector3(80f, 0f, 0f);
			this.Button.sprite = this.Window.Normal;
		}
	}
}
