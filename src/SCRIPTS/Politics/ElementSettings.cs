/*
 * Holds the adjustable setting values along with their range, step, offset and icon. Difference is
 * Value minus Offset.
 */
using System;
using System.Collections.Generic;

namespace Politics
{
	[Serializable]
	public class _ElementSettings
	{
		public _Icon Icon;

		public int Value;

		public int Offset;

		public int Step;

		public int Min;

		public int Max;

		public List<float> Data;

		internal int Difference => Value - Offset;

		public _ElementSettings()
		{
			// Data starts empty rather than null.
			Data = new List<float>();
		}
	}
}
