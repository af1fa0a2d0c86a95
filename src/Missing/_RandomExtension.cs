/*
 * Random picks from sequences, all drawn from the shared _Random.Value generator. Random on an
 * empty sequence throws, since Next(0) returns 0 and index 0 is out of range, while
 * RandomOrDefault returns the default. The counted overloads shuffle by a fresh random key per
 * element and take the first count.
 */
using System.Collections.Generic;
using System.Linq;

namespace Politics
{
	public static class _RandomExtension
	{
		internal static T Random<T>(this IEnumerable<T> list)
		{
			T[] array = list.ToArray();
			return array[_Random.Value.Next(array.Length)];
		}
		internal static T RandomOrDefault<T>(this IEnumerable<T> list)
		{
			T[] array = list.ToArray();
			return array.Length > 0 ? array[_Random.Value.Next(array.Length)] : default(T);
		}
		/// <summary>
		/// Count different elements (all of them when there are fewer).
		/// </summary>
		internal static List<T> Random<T>(this IEnumerable<T> list, int count) => list.OrderRandom().Take(count).ToList();
		internal static T[] Random<T>(this T[] list, int count) => list.OrderRandom().Take(count).ToArray();
		internal static int RandomIndex<T>(this IEnumerable<T> list) => _Random.Value.Next(list.Count());
		internal static IEnumerable<T> OrderRandom<T>(this IEnumerable<T> list) => list.OrderBy(x => _Random.Value.Next());
	}
}
