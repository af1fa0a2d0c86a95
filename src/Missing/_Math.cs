using System;
using System.Linq;

namespace Politics
{
	public static class _Math
	{
		/// <summary>
		/// Bucket of a value: how many of the (ascending) thresholds it has reached, 0..thresholds.Length.
		/// </summary>
		internal static int Switch(float value, params float[] thresholds)
		{
			for (int i = 0; i < thresholds.Length; i++)
				if (value < thresholds[i]) return i;
			return thresholds.Length;
		}
		/// <summary>
		/// Maps value from [a, b] to [c, d]; with clamp the result stays between c and d.
		/// </summary>
		internal static float Linear(float value, float a, float b, float c, float d, bool clamp = false)
		{
			float t = (value - a) / (b - a);
			if (clamp) t = Math.Clamp(t, 0f, 1f);
			return c + (d - c) * t;
		}
		internal static bool Inside(float value, float min, float max) => value >= min && value <= max;
		internal static int Round(float value) => (int)Math.Round(value);
		internal static int RoundUp(float value) => (int)Math.Ceiling(value);
		internal static int RoundDown(float value) => (int)Math.Floor(value);
		/// <summary>
		/// Count copies of value (a gain spread over count turns).
		/// </summary>
		internal static float[] Values(float value, int count) => Enumerable.Repeat(value, count).ToArray();
	}
}
