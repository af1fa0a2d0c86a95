/*
 * Renders one country row for the world tabs, with Mode choosing the column: 0 for points, 1 for
 * the current happiness parameter, and 2 for population with its change since the last yearbook.
 * The owning tab sets Country, Mode and the Rank text. It calls RefreshStart once and Refresh
 * after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
	public class UIWorldRankElement : UIElement
	{
		[NonSerialized]
		internal _Country Country;

		public Image Background;

		public Text Rank;

		public Image Flag;

		public Text Nation;

		public GameObject Population;

		public Text PopulationValue;

		public Text PopulationChange;

		public Image PopulationArrow;

		public GameObject Happiness;

		public Text HappinessValue;

		public Image HappinessValueIcon;

		public GameObject Points;

		public Text PointsValue;

		internal int Mode;

		internal override void RefreshStart()
		{
			// The flag is set only once; Refresh updates the texts that can change.
			this.Flag.sprite = this.Country.Data.Flag;
			this.Refresh();
		}

		internal override void Refresh()
		{
			// Re-reading the nation name on each refresh keeps it in the current language.
			this.Nation.text = Language.Countries[this.Country.ID];
			switch (this.Mode)
			{
			case 0:
				// Zero points hide the points block.
				if (this.Country.Points == 0)
				{
					this.Points.SetActive(false);
					return;
				}
				this.Points.SetActive(true);
				this.PointsValue.text = this.Country.Points.ToString();
				return;
			case 1:
				this.Happiness.SetActive(true);
				this.HappinessValueIcon.sprite = Lib.Parameters.FirstOrDefault((_ParameterData x) => x.ID == Instance.World.parameterID).Sprite;
				// The player's country reads Supply from its own parameters. Other countries read
				// AI.Parameters entries, lists whose item 0 is the parameter ID and item 1 the
				// value. A value of 0 or less hides the block.
				if (Instance.Country == this.Country)
				{
					if (this.Country.Parameters.FirstOrDefault((_Parameter x) => x.ID == Instance.World.parameterID).Supply > 0)
					{
						this.HappinessValue.text = this.Country.Parameters.FirstOrDefault((_Parameter x) => x.ID == Instance.World.parameterID).Supply.ToString();
						return;
					}
					this.Happiness.SetActive(false);
					return;
				}
				else
				{
					if (this.Country.AI.Parameters.FirstOrDefault((List<int> x) => x[0] == Instance.World.parameterID)[1] > 0)
					{
						this.HappinessValue.text = this.Country.AI.Parameters.FirstOrDefault((List<int> x) => x[0] == Instance.World.parameterID)[1].ToString();
						return;
					}
					this.Happiness.SetActive(false);
					return;
				}
			case 2:
				this.Population.SetActive(true);
				// The change is population minus the last yearbook value, shown as an absolute
				// number with an arrow. For example, 1200 against 1150 shows 50 with Up, 1100
				// against 1150 shows 50 with Down, and equal values hide both arrow and number.
				// Other countries use AI.Population.
				if (Instance.Country == this.Country)
				{
					if (this.Country.Population - this.Country.YearbookPopulation.Last<int>() == 0)
					{
						this.PopulationArrow.enabled = false;
						this.PopulationChange.enabled = false;
					}
					else
					{
						this.PopulationArrow.enabled = true;
						this.PopulationChange.enabled = true;
					}
					this.PopulationValue.text = this.Country.Population.ToString();
					this.PopulationChange.text = Math.Abs(this.Country.Population - this.Country.YearbookPopulation.Last<int>()).ToString();
					this.PopulationArrow.sprite = ((this.Country.Population - this.Country.YearbookPopulation.Last<int>() >= 0) ? Instance.Game.Up : Instance.Game.Down);
					return;
				}
				if (this.Country.AI.Population - this.Country.YearbookPopulation.Last<int>() == 0)
				{
					this.PopulationArrow.enabled = false;
					this.PopulationChange.enabled = false;
				}
				else
				{
					this.PopulationArrow.enabled = true;
					this.PopulationChange.enabled = true;
				}
				this.PopulationValue.text = this.Country.AI.Population.ToString();
				this.PopulationChange.text = Math.Abs(this.Country.AI.Population - this.Country.YearbookPopulation.Last<int>()).ToString();
				this.PopulationArrow.sprite = ((this.Country.AI.Population - this.Country.YearbookPopulation.Last<int>() >= 0) ? Instance.Game.Up : Instance.Game.Down);
				return;
			default:
				return;
			}
		}
	}
}
