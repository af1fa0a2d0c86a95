/*
 * Base for groups tied to a country and a list of ideologies. The country is looked up by ID on
 * every access, and RankIdeologies returns a new list sorted by Number, highest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Politics
{
	[Serializable]
	public abstract class _Group
	{
		internal int countryID;

		internal List<_Ideology> Ideologies;

		internal _Country Country => Instance.World.Countries.Find((_Country x) => x.ID == countryID);

		internal List<_Ideology> RankIdeologies => Ideologies.OrderByDescending((_Ideology x) => x.Number).ToList();
	}
}
