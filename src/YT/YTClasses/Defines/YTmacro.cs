/*
 * Generic clamp helpers that overwrite a ref variable only when CompareTo shows it is past the
 * bound; a value equal to the bound is left unchanged.
 */
using System;

namespace MagicArrows.YT.YTClasses.Defines
{
	/// <summary>
	/// The clamp macros, clamping the variable in place.
	/// </summary>
	public static class YTmacro
	{
		public static void CLAMP_MAX<T>(ref T v, T max) where T : IComparable<T>
		{
			if (v.CompareTo(max) > 0) v = max;
		}

		public static void CLAMP_MIN<T>(ref T v, T min) where T : IComparable<T>
		{
			if (v.CompareTo(min) < 0) v = min;
		}

		/// <summary>
		/// The minimum is applied before the maximum, so if min exceeds max the maximum wins: v =
		/// 5, min = 10, max = 3 becomes 10, then 3.
		/// </summary>
		public static void CLAMP_MIN_MAX<T>(ref T v, T min, T max) where T : IComparable<T>
		{
			CLAMP_MIN(ref v, min);
			CLAMP_MAX(ref v, max);
		}
	}
}
