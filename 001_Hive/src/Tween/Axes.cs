/*
 * Axis flags X 1, Y 2 and Z 4, where XY is 3 and All is 7.
 */
using System;
using UnityEngine;
using Tween;

namespace Tween
{
	[Flags]
	public enum Axes {
		None = 0x00,
		X    = 0x01,
		Y    = 0x02,
		Z    = 0x04,
		XY   = X | Y,
		All  = X | Y | Z,
	}
}
