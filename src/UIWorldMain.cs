/*
 * Shows world totals (nations, active parties, population) and the leading ideology's icon on the
 * world panel's main tab, and hides the help button when focused.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
	public class UIWorldMain : UIElement
	{
		public UIWorld Window;

		public Image Button;

		public Text Title;

		public Text NationsName;

		public Text NationsValue;

		public Text PartiesName;

		public Text PartiesValue;

		public Text PopulationName;

		public Text PopulationValue;

		public Text IdeologyName;

		public Image Ideology;

		internal override void RefreshStart()
		{
			this.Refresh();
		}

		internal override void Refresh()
		{
			this.NationsValue.text = Instance.World.Countries.Count.ToString();
			this.PartiesValue.text = Instance.World.PartiesActive.Count.ToString();
			this.PopulationValue.text = Instance.World.Population.ToString();
			// Lib.Ideologies is read at mainIdeologyID - 1, so ID 1 maps to entry 0.
			this.Ideology.sprite = Lib.Ideologies[Instance.World.mainIdeologyID - 1].Sprite;
		}

		internal override void RefreshLanguage()
		{
			this.NationsName.text = Language.System.Nations;
			this.PartiesName.text = Language.System.Parties;
			this.PopulationName.text = Language.System.Population;
			this.IdeologyName.text = Language.System.Ideology;
			this.Title.text = Language.System.World;
			this.Title.font = Language.Bold;
		}

		internal override void Focus()
		{
			this.Window.ResetHelp();
			this.Button.rectTransform.sizeDelta = new Vector3(95f, 0f, 0f);
			this.Button.sprite = this.Window.Selected;
			// The first focus runs RefreshStart, which itself refreshes; later focuses refresh
			// directly, so the values are current each time the tab is shown.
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
