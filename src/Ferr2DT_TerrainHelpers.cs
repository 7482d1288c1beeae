/*
 * Enums for terrain edge direction and fill mode; the direction None is pinned at 100 rather than
 * following Bottom.
 */
using UnityEngine;

public enum Ferr2DT_TerrainDirection
{
	Top,
	Left,
	Right,
	Bottom,
	None = 100,
}

public enum Ferr2DT_FillMode
{
	Closed,
	Skirt,
	None,
	InvertedClosed,
	FillOnlyClosed,
	FillOnlySkirt,
}
