/*
 * A media interview by a party member. Construction marks the member busy. The first Open(2)
 * decides how many interview-turnout citizens follow it, based on the outlet, the party's
 * standing, the member's rank and how close an election is. Price gives the cost of booking an
 * interview at a given turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Politics
{
	[Serializable]
	public class _Interview : _Element
	{
		internal _Person Member;

		internal List<_Citizen> Followers;

		internal _Mission Mission;

		internal int ID;

		internal override int uiID => 6;

		public _Interview(_MediaData d, _Person p)
		{
			ID = d.ID;
			Member = p;
			p.Busy = 1;
			Followers = new List<_Citizen>();
			Icon = new _Icon(16, 0);
		}

		internal override void Open(int id)
		{
			if (id != 2 || Openend)
			{
				return;
			}
			// The share starts from the outlet's follower rate, then adds popularity and lawmaker
			// bonuses. A president's bonus uses party popularity, while others use their own.
			float share = Media.Followers;
			share += 0.01f * Member.Party.Popularity;
			share += 0.005f * Member.Party.Lawmakers.Count;
			switch (Member.Degree)
			{
			case _Person._Degree.Activist:
				share += 0.01f * Member.Popularity.Value;
				break;
			case _Person._Degree.Lawmaker:
				share += 0.02f * Member.Popularity.Value;
				break;
			case _Person._Degree.President:
				share += 0.03f * Member.Party.Popularity;
				break;
			}
			List<_Week> elections = Instance.Country.Calendar.Year.FindElements<_Election>();
			if (elections.Count > 0)
			{
				// Bonus for the nearest election in the current calendar year: distance 1 adds
				// 0.1, then 0.02 less per week down to 0.02 at distance 5. Any other distance adds
				// nothing.
				switch (_Week.Distance(elections.OrderBy((_Week x) => _Week.Distance(x, Instance.Country.Calendar.Week)).First(), Instance.Country.Calendar.Week))
				{
				case 1:
					share += 0.1f;
					break;
				case 2:
					share += 0.08f;
					break;
				case 3:
					share += 0.06f;
					break;
				case 4:
					share += 0.04f;
					break;
				case 5:
					share += 0.02f;
					break;
				}
			}
			// Clamping keeps the follower count between 0 and all eligible citizens.
			share = Mathf.Clamp(share, 0f, 1f);
			List<_Citizen> citizens = Instance.Country.TurnoutinterviewCitizens.OrderRandom().ToList();
			// Followers are the first floor(count × share) citizens of a random ordering. Example:
			// 200 citizens at share 0.15 gives 30.
			int count = _Math.RoundDown(Instance.Country.TurnoutinterviewCitizens.Count * share);
			for (int i = 0; i < count; i++)
			{
				Followers.Add(citizens[i]);
			}
			// Openend stops later opens from adding followers again.
			Openend = true;
		}

		/// <summary>
		/// The price starts at 7 plus the outlet's money, adjusted by how far ahead the turn is: +2
		/// for now, 0 for 1–2, −2 for 3–4, −4 for 5–6, −7 beyond. It then subtracts twice the
		/// member's popularity, and the result is never below 5. Example: Money 10, distance 0,
		/// popularity 3 gives 7+12−6 = 13.
		/// </summary>
		internal static int Price(_MediaData d, _Person p, int turn)
		{
			int distance = Math.Abs(turn - Instance.Turn);
			int price = 7;
			switch (distance)
			{
			case 0:
				price += d.Money + 2;
				break;
			case 1:
			case 2:
				price += d.Money;
				break;
			case 3:
			case 4:
				price += d.Money - 2;
				break;
			case 5:
			case 6:
				price += d.Money - 4;
				break;
			default:
				price += d.Money - 7;
				break;
			}
			price -= p.Popularity.Value * 2;
			return Math.Max(5, price);
		}

		internal _MediaData Media => Lib.Media.First((_MediaData x) => x.ID == ID);
	}
}
