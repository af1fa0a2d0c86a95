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
			float num = Media.Followers;
			num += 0.01f * (float)Member.Party.Popularity;
			num += 0.005f * (float)Member.Party.Lawmakers.Count;
			switch (Member.Degree)
			{
			case _Person._Degree.Activist:
				num += 0.01f * (float)Member.Popularity.Value;
				break;
			case _Person._Degree.Lawmaker:
				num += 0.02f * (float)Member.Popularity.Value;
				break;
			case _Person._Degree.President:
				num += 0.03f * (float)Member.Party.Popularity;
				break;
			}
			List<_Week> list = Instance.Country.Calendar.Year.FindElements<_Election>();
			if (list.Count > 0)
			{
				switch (_Week.Distance(list.OrderBy((_Week x) => _Week.Distance(x, Instance.Country.Calendar.Week)).First(), Instance.Country.Calendar.Week))
				{
				case 1:
					num += 0.1f;
					break;
				case 2:
					num += 0.08f;
					break;
				case 3:
					num += 0.06f;
					break;
				case 4:
					num += 0.04f;
					break;
				case 5:
					num += 0.02f;
					break;
				}
			}
			num = Mathf.Clamp(num, 0f, 1f);
			List<_Citizen> list2 = Instance.Country.TurnoutinterviewCitizens.OrderRandom().ToList();
			int num2 = _Math.RoundDown((float)Instance.Country.TurnoutinterviewCitizens.Count * num);
			for (int i = 0; i < num2; i++)
			{
				Followers.Add(list2[i]);
			}
			Openend = true;
		}

		internal static int Price(_MediaData d, _Person p, int turn)
		{
			int num = Math.Abs(turn - Instance.Turn);
			int num2 = 7;
			switch (num)
			{
			case 0:
				num2 += d.Money + 2;
				break;
			case 1:
			case 2:
				num2 += d.Money;
				break;
			case 3:
			case 4:
				num2 += d.Money - 2;
				break;
			case 5:
			case 6:
				num2 += d.Money - 4;
				break;
			default:
				num2 += d.Money - 7;
				break;
			}
			num2 -= p.Popularity.Value * 2;
			return Math.Max(5, num2);
		}

		internal _MediaData Media => Lib.Media.First((_MediaData x) => x.ID == ID);
	}
}
