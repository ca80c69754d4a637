/*
 * Color channel bits from R 1 to A 8, where RGB is 7 and RGBA is 15.
 */
using UnityEngine;

namespace Tween
{
	public enum ColorChannels
	{
		None = 0,
		R = 1,
		G = 2,
		B = 4,
		A = 8,
		RGB = R | G | B,
		RGBA = R | G | B | A,
	}
}
