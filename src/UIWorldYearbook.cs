/*
 * Lists released yearbooks as boxes, newest first, on the world panel's yearbook tab. Refresh
 * destroys and rebuilds every box, so each focus shows the current set of released yearbooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
	public class UIWorldYearbook : UIElement
	{
		public UIWorld Window;

		public Button Button;

		public Text Title;

		public Transform Vertical;

		private List<UIYearbookBox> Elements;

		internal override void RefreshStart()
		{
			this.Refresh();
		}

		internal override void Refresh()
		{
			// Boxes from the previous refresh are destroyed first.
			if (this.Elements != null)
			{
				foreach (UIYearbookBox box in this.Elements)
				{
					UnityEngine.Object.Destroy(box.gameObject);
				}
			}
			this.Elements = new List<UIYearbookBox>();
			// Only released yearbooks appear, sorted by Year.ID descending, for example years 3,
			// 2, 1.
			foreach (_Yearbook yearbook in from x in Instance.World.Yearbooks
			where x.released
			orderby x.Year.ID descending
			select x)
			{
				UIYearbookBox box = UnityEngine.Object.Instantiate<UIYearbookBox>(Lib.Prefab.YearBookBox, this.Vertical, false);
				box.Yearbook = yearbook;
				box.Initialize(this.Window);
				this.Elements.Add(box);
			}
		}

		internal override void RefreshLanguage()
		{
			this.Title.text = Language.System.Yearbook;
			this.Title.font = Language.Bold;
		}

		internal override void Focus()
		{
			this.Window.ResetHelp();
			// The tab button is sized through its Image: 95 wide when focused and 80 when
			// unfocused.
			this.Button.image.rectTransform.sizeDelta = new Vector3(95f, 0f, 0f);
			this.Button.image.sprite = this.Window.Selected;
			if (!this.RefreshStarted)
			{
				this.RefreshStart();
				return;
			}
			this.Refresh();
		}

		internal override void Unfocus()
		{
			this.Button.image.rectTransform.sizeDelta = new Vector3(80f, 0f, 0f);
			this.Button.image.sprite = this.Window.Normal;
		}
	}
}
