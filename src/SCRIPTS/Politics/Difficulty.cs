/*
 * Wraps a difficulty level and exposes it as a number, where M1 maps to 1 and M7 maps to 7.
 */
using System;

namespace Politics
{
	[Serializable]
	public class _Difficulty
	{
		public enum _Main
		{
			M1,
			M2,
			M3,
			M4,
			M5,
			M6,
			M7
		}

		internal _Main Main;

		public _Difficulty(_Main m)
		{
			Main = m;
		}

		internal int Value => (int)(Main + 1);
	}
}
