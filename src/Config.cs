using UnityEngine;

/// <summary>
/// The board's place in world units: the centre of cell (row 0, col 0) and the size of a cell.
/// </summary>
public class Config
{
	public static float xStart = -7.5f;
	public static float yStart = 2.5f;
	public static float itemWidth = 1f;
	public static float itemHeight = 1f;
}
