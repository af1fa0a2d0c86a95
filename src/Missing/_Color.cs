using System;
using UnityEngine;

namespace Politics
{
	public static class _Color
	{
		/// <summary>
		/// Colour of a hex text "RRGGBBAA".
		/// </summary>
		internal static Color ToColor(string hex)
		{
			float Part(int i) => Convert.ToByte(hex.Substring(i * 2, 2), 16) / 255f;
			return new Color(Part(0), Part(1), Part(2), Part(3));
		}
	}
}
