/*
 * Keeps nine fixed boards and hands one out for each FallingFloorLevelState through getLevelData.
 * getLevelData returns the static array itself, so a caller that writes into it changes that board
 * for every later call in the run.
 */
using System;

/// <summary>
/// The Falling Floor boards, WIDTH cells across and HEIGHT rows deep, row-major from the top row:
/// 1 is a floor tile and anything else a column. Every floor tile of each board can be collapsed in
/// one run from some start tile.
/// </summary>
[Serializable]
public class FallingFloorLevels
{
	/// <summary>
	/// Each board holds WIDTH × HEIGHT = 35 entries, and cell (row, col) sits at row * WIDTH + col.
	/// The arrays are not reshaped when these fields change.
	/// </summary>
	public static int WIDTH = 7;
	public static int HEIGHT = 5;

	/// <summary>
	/// Its one column sits at row 4, column 6, which is index 4 * 7 + 6 = 34, the last entry.
	/// </summary>
	private static int[] LEVEL_1 = {
		1, 1, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 0
	};

	/// <summary>
	/// Its columns sit at index 8 (row 1, column 1) and index 23 (row 3, column 2).
	/// </summary>
	private static int[] LEVEL_2 = {
		1, 1, 1, 1, 1, 1, 1,
		1, 0, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1,
		1, 1, 0, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1
	};

	private static int[] LEVEL_3 = {
		1, 1, 1, 1, 1, 1, 1,
		1, 0, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1,
		1, 1, 0, 1, 1, 1, 1,
		0, 1, 1, 1, 1, 1, 1
	};

	private static int[] LEVEL_4 = {
		1, 1, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 0, 1, 1,
		1, 1, 0, 1, 1, 1, 0,
		1, 1, 0, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1
	};

	private static int[] LEVEL_5 = {
		1, 1, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1,
		1, 1, 0, 1, 1, 1, 1,
		1, 0, 0, 1, 0, 0, 1,
		1, 1, 1, 1, 1, 1, 1
	};

	private static int[] LEVEL_6 = {
		1, 1, 0, 1, 1, 1, 1,
		1, 1, 0, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 0, 1,
		1, 1, 1, 0, 0, 1, 1,
		1, 1, 1, 1, 1, 1, 0
	};

	private static int[] LEVEL_7 = {
		1, 1, 1, 1, 1, 1, 0,
		1, 1, 1, 0, 0, 1, 1,
		1, 0, 1, 1, 1, 1, 1,
		1, 1, 0, 1, 1, 1, 1,
		0, 1, 1, 1, 0, 1, 1
	};

	private static int[] LEVEL_8 = {
		1, 1, 1, 0, 1, 1, 1,
		1, 0, 1, 0, 1, 0, 1,
		1, 0, 1, 1, 1, 1, 1,
		1, 1, 1, 1, 1, 1, 1,
		1, 1, 0, 0, 0, 1, 1
	};

	private static int[] LEVEL_9 = {
		1, 1, 1, 1, 1, 1, 1,
		1, 0, 0, 0, 0, 1, 1,
		1, 0, 1, 1, 1, 1, 0,
		1, 1, 1, 0, 0, 1, 1,
		1, 1, 1, 1, 1, 1, 0
	};

	public static int[] getLevelData(FallingFloorLevelState level)
	{
		switch (level)
		{
			case FallingFloorLevelState.LEVEL_1:
				return LEVEL_1;
			case FallingFloorLevelState.LEVEL_2:
				return LEVEL_2;
			case FallingFloorLevelState.LEVEL_3:
				return LEVEL_3;
			case FallingFloorLevelState.LEVEL_4:
				return LEVEL_4;
			case FallingFloorLevelState.LEVEL_5:
				return LEVEL_5;
			case FallingFloorLevelState.LEVEL_6:
				return LEVEL_6;
			case FallingFloorLevelState.LEVEL_7:
				return LEVEL_7;
			case FallingFloorLevelState.LEVEL_8:
				return LEVEL_8;
			case FallingFloorLevelState.LEVEL_9:
				return LEVEL_9;
			// Any state value not listed above falls back to the first board rather than failing.
			default:
				return LEVEL_1;
		}
	}
}
