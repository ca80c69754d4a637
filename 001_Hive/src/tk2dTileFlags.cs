/*
 * Tile transform flags: FlipX, FlipY and Rot90 occupy bits 24, 25 and 26 of an int.
 */
using System;

[Flags]
public enum tk2dTileFlags : int
{
    None = 0,
    FlipX = (1 << 24),
    FlipY = (1 << 25),
    Rot90 = (1 << 26),
}
