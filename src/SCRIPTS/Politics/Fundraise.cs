/*
 * Simulates a fundraising round. Open(2) calls routine_begin, which computes money for every
 * active party from its vote share, a difficulty-based cap, random noise and an optional paid
 * bonus. It then starts routine_run to animate the amounts. routine_end pays the player's party
 * its amount and autosaves. While it runs, Parliament.currentRoutine points at this element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Politics
{
	[Serializable]
	public class _Fundraise : _Element
	{
		[Serializable]
		internal class _Data
		{
			internal int partyID;

			internal int Value;

			internal int ValuePast;

			internal _Data(_Party party)
			{
				partyID = party.ID;
				// ValuePast is the party's previous fundraise, read before routine_begin
				// overwrites MoneyFundraise.
				ValuePast = party.MoneyFundraise;
			}

			internal _Party Party
			{
				get
				{
					return Instance.World.Parties.Find((_Party x) => x.ID == partyID);
				}
			}
		}

		internal List<_Data> Data;

		[NonSerialized]
		internal List<float> displayMoney;

		internal enum DisplayStatus { Drawing, Results }

		[NonSerialized]
		internal DisplayStatus displayStatus;

		/// <summary>
		/// When set, the player's party gets an extra 25 to 40 on top of its fundraise (half to
		/// four fifths of washCost 50).
		/// </summary>
		internal bool washPaid;

		internal override int uiID => 9;

		internal int washCost => 50;

		public _Fundraise()
		{
			Icon = new _Icon(16, 5);
		}

		internal override void Open(int id)
		{
			switch (id)
			{
			case 2:
				Checked = true;
				routine_begin();
				break;
			case 4:
				break;
			}
		}

		internal override void routine_begin()
		{
			Data = new List<_Data>();
			float max;
			// Difficulty 1 to 3 and any other value use a base range of 7.5 to 9.5. Difficulty 4
			// and 5 use 7 to 9, and difficulty 6 and 7 use 6.5 to 8.5.
			switch (Instance.Data.Difficulty.Value)
			{
			case 1:
			case 2:
			case 3:
			default:
				max = _Random.Range(7.5f, 9.5f);
				break;
			case 4:
			case 5:
				max = _Random.Range(7f, 9f);
				break;
			case 6:
			case 7:
				max = _Random.Range(6.5f, 8.5f);
				break;
			}
			foreach (_Party party in Instance.Country.PartiesActive)
			{
				_Data entry = new _Data(party);
				// Money is the vote share times a rate that _Math.Linear computes from that share,
				// with max and half of max as its bounds. Random noise of roughly ±5 is then
				// added.
				float money = party.Voters * _Math.Linear(party.Voters, 5f, 100f, max, max * 0.5f, false);
				money += _Random.Range(-5, 5);
				if (party == Instance.Party && washPaid)
				{
					money += _Random.Range(washCost * 0.5f, washCost * 0.8f);
				}
				// The result is floored at a random 30 to 60, so even a tiny party raises
				// something.
				entry.Value = (int)Mathf.Max(_Random.Range(30, 60), money);
				party.MoneyFundraise = entry.Value;
				Data.Add(entry);
			}
			Instance.Country.Parliament.currentRoutine = this;
			Main.Engine.StartCoroutine(routine_data = routine_run());
		}

		protected override IEnumerator routine_run()
		{
			yield return _Routine.Wait01;
			displayMoney = new List<float>();
			for (int i = 0; i < Data.Count; i++)
			{
				displayMoney.Add(0f);
			}
			float count = 0f;
			int max = Data.OrderByDescending((_Data x) => x.Value).ToList()[0].Value;
			while (count < max)
			{
				// The step is scaled by the largest amount, so the tallest bar always fills in
				// about 100/30, or 3.3 seconds, whatever its size.
				float step = Time.deltaTime * 30f * max / 100f;
				for (int j = 0; j < Data.Count; j++)
				{
					if (Data[j].Value > displayMoney[j])
					{
						displayMoney[j] += step;
					}
					else
					{
						displayMoney[j] = Data[j].Value;
					}
				}
				count += step;
				Instance.Game.Calendar.currentWindow.currentPage.Refresh();
				yield return null;
			}
			displayStatus = DisplayStatus.Results;
			Instance.Game.Calendar.currentWindow.currentPage.Refresh();
			routine_end();
		}

		protected override void routine_end()
		{
			Instance.Country.Parliament.currentRoutine = null;
			routine_data = null;
			// Only the player's party is actually paid here. Other parties only get MoneyFundraise
			// recorded.
			Instance.Party.AddMoney(Data.Find((_Data x) => x.partyID == Instance.Party.ID).Value);
			Instance.Save(Instance._Type.Auto);
		}
	}
}
