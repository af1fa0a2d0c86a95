using System;
using System.Linq;

namespace Politics
{
	public static class _Random
	{
		//REFERENCES
		internal static System.Random Value = new System.Random();
		//DATA
		/// <summary>
		/// Balanced chance kept between turns: each miss raises the next chance by the step, a hit resets it.
		/// </summary>
		[Serializable]
		public class _Data
		{
			internal float Balance;

			internal bool Probability(float a, float b)
			{
				if (_Random.Probability(a + Balance))
				{
					Balance = 0;
					return true;
				}
				Balance += b;
				return false;
			}
		}
		//INTERNAL
		internal static bool Probability(float a) => Value.NextDouble() < a;
		internal static bool Bool() => Value.Next(2) == 0;
		/// <summary>
		/// Whole number between min and max, both included (in either order, as Unity's Range).
		/// </summary>
		internal static int Range(int min, int max) => Value.Next(Math.Min(min, max), Math.Max(min, max) + 1);
		internal static float Range(float min, float max) => min + (float)Value.NextDouble() * (max - min);
		internal static int Choice(params int[] values) => values[Value.Next(values.Length)];
		/// <summary>
		/// Index of one of the weights, chosen in proportion to its weight.
		/// </summary>
		internal static int Sequence(params float[] weights)
		{
			float roll = Range(0f, 1f) * weights.Sum();
			for (int i = 0; i < weights.Length - 1; i++)
			{
				if (roll < weights[i]) return i;
				roll -= weights[i];
			}
			return weights.Length - 1;
		}
	}
}
