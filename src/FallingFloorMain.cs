/*
 * Runs a grid puzzle where the player picks a starting tile, then clicks a tile marked with an
 * arrow to slide that way, and each tile the slide leaves behind collapses. Start builds the grid
 * from level data into a 2D array and a name-keyed table of tile scripts. Update turns clicks into
 * checkClick runs; checkClick and showArrows pass control back and forth through the shared
 * currentClickedTile. showArrows then ends the round in one of three ways: it shows new arrows,
 * resets the level when the player is stuck with tiles left, or declares a win.
 */
using System;
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;

[Serializable]
public class FallingFloorMain : MonoBehaviour
{
	public GameObject exitPrefab;
	private Clock clock;
	public GameBackgroundEffect gameBackgroundScript;
	public GameHudScript gameHudScript;
	public string puzzleId;
	public FallingFloorLevelState level;
	public GameObject TilePrefab;
	public GameObject[] Columns;
	public AudioClip clickSound;
	public AudioClip brokenTileSound;
	public AudioClip resetTilesSound;
	public AudioClip errorSound;
	private Hashtable puzzleData;
	private int timeLimit;
	private bool puzzlePassed;
	/// <summary>
	/// Indexed [column, row], that is [xPos, zPos], the reverse of the row-major order of the level
	/// data.
	/// </summary>
	private GameObject[,] currentTiles;
	/// <summary>
	/// Maps each tile's generated name to its FallingFloorTile script, so lookups need the
	/// GameObject's name to match the one set in buildTiles.
	/// </summary>
	private Hashtable currentTilesScripts;
	/// <summary>
	/// While true, the next board click picks the start tile instead of a move; resetCurrentLevel
	/// sets it back to true.
	/// </summary>
	private bool firstClick = true;
	/// <summary>
	/// Holds the raycast hit until a move finishes, then the tile the player stopped on; the
	/// neighbours' arrows are computed from it.
	/// </summary>
	private GameObject currentClickedTile;
	/// <summary>
	/// Set for the whole reset coroutine so that clicks and any slide still running stop.
	/// </summary>
	private bool resetting;
	/// <summary>
	/// Set when a press happens while a popup is open or the puzzle is over, so that press is not
	/// taken as a board click; it is cleared on release.
	/// </summary>
	private bool clickOnUI;

	public virtual void Start()
	{
		StartCoroutine_Auto(BlackFader.instance.fadeOut());
		puzzleData = (Hashtable)PuzzleData.PUZZLE_DATA[puzzleId];
		timeLimit = RuntimeServices.UnboxInt32(puzzleData["timeLimit"]);
		gameBackgroundScript.setPuzzleId(puzzleId);
		gameHudScript.setPuzzleId(puzzleId);
		clock = (Clock)gameHudScript.gameObject.GetComponent("Clock");
		buildTiles();
	}

	private void buildTiles()
	{
		// The level data is a flat row-major array: cell (row i, column j) sits at i * WIDTH + j,
		// and 1 means a walkable tile.
		int[] levelData = FallingFloorLevels.getLevelData(level);
		currentTiles = (GameObject[,])Array.CreateInstance(typeof(GameObject), new int[]{ FallingFloorLevels.WIDTH, FallingFloorLevels.HEIGHT });
		currentTilesScripts = new Hashtable();
		for (int i = 0; i < FallingFloorLevels.HEIGHT; i++)
		{
			for (int j = 0; j < FallingFloorLevels.WIDTH; j++)
			{
				GameObject prefab = null;
				if (levelData[i * FallingFloorLevels.WIDTH + j] == 1)
				{
					prefab = TilePrefab;
				}
				else
				{
					// Random.Range with ints excludes its upper bound, so the index runs from 0 to
					// Columns.Length - 2.
					prefab = Columns[UnityEngine.Random.Range(0, Columns.Length - 1)];
				}
				// Columns are 2 units apart, and row i sits at z = -2i + 4; for example row 1,
				// column 3 lands at (0, 2, 2). Each piece gets a random rotation of 0, 90, 180 or
				// 270 degrees.
				GameObject tile = (GameObject)GameObject.Instantiate(prefab, new Vector3(j * 2 - 6, 2, -i * 2 + 4), Quaternion.Euler(0, 90 * UnityEngine.Random.Range(0, 4), 0));
				// This name is the key for currentTilesScripts, so it has to stay unique per cell.
				tile.name = "tile_" + i + "-" + j;
				FallingFloorTile tileScript = (FallingFloorTile)tile.GetComponent("FallingFloorTile");
				tileScript.xPos = j;
				tileScript.zPos = i;
				currentTiles[j, i] = tile;
				currentTilesScripts[tile.name] = tileScript;
			}
		}
	}

	private void hideAllArrows()
	{
		FallingFloorTile tileScript = null;
		if (currentTiles != null)
		{
			int width = currentTiles.GetUpperBound(0) + 1;
			int height = currentTiles.GetUpperBound(1) + 1;
			for (int i = 0; i < width; i++)
			{
				for (int j = 0; j < height; j++)
				{
					GameObject tile = currentTiles[i, j];
					if (tile != null)
					{
						tileScript = (FallingFloorTile)currentTilesScripts[tile.name];
						if (!tileScript.column && !tileScript.collapsed)
						{
							tileScript.showArrow(false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns true if any walkable, uncollapsed tile exists other than currentClickedTile, which
	/// must not be null here.
	/// </summary>
	private bool anyTilesLeft()
	{
		bool result = false;
		FallingFloorTile tileScript = null;
		if (currentTiles != null)
		{
			int width = currentTiles.GetUpperBound(0) + 1;
			int height = currentTiles.GetUpperBound(1) + 1;
			for (int i = 0; i < width; i++)
			{
				for (int j = 0; j < height; j++)
				{
					GameObject tile = currentTiles[i, j];
					if (tile != null && tile.name != currentClickedTile.name)
					{
						tileScript = (FallingFloorTile)currentTilesScripts[tile.name];
						if (!tileScript.column && !tileScript.collapsed)
						{
							result = true;
						}
					}
				}
			}
		}
		return result;
	}

	public virtual void Update()
	{
		// showEndGamePopup sets puzzlePassed, so the timeout fires only once.
		if (!PopupManager.isPopupActive() && !puzzlePassed && timeLimit - clock.getSeconds() <= 0)
		{
			showEndGamePopup(EndGamePopupType.TimeFail, 0);
		}
		if (!PopupManager.isPopupActive() && !puzzlePassed)
		{
			if (CursorUtils.hitState() == HitState.Down && !clickOnUI)
			{
				RaycastHit hit = new RaycastHit();
				// The ray reaches 30 units, and the object it hits becomes the click target
				// whether or not it is a walkable tile.
				if (Physics.Raycast((Ray)CursorUtils.ray(), out hit, 30))
				{
					currentClickedTile = hit.transform.gameObject;
					StartCoroutine_Auto(checkClick());
				}
			}
			else if (CursorUtils.hitState() == HitState.Up && clickOnUI)
			{
				clickOnUI = false;
			}
		}
		else if (CursorUtils.hitState() == HitState.Down)
		{
			clickOnUI = true;
		}
		else if (CursorUtils.hitState() == HitState.Up)
		{
			clickOnUI = false;
		}
	}

	private IEnumerator checkClick()
	{
		if (resetting)
		{
			yield break;
		}
		audio.PlayOneShot(clickSound, Mathf.Min(AudioListener.volume, audio.volume));
		FallingFloorTile clickedTileScript = (FallingFloorTile)currentTilesScripts[currentClickedTile.name];
		if (firstClick)
		{
			firstClick = false;
			StartCoroutine_Auto(showArrows());
		}
		else if (!clickedTileScript.column && !clickedTileScript.collapsed && clickedTileScript.arrowDirection != ArrowDirection.NONE)
		{
			int xMove = 0;
			int zMove = 0;
			switch (clickedTileScript.arrowDirection)
			{
				// UP lowers the row index, and lower rows sit at higher world z.
				case ArrowDirection.UP:
					xMove = 0;
					zMove = -1;
					break;
				case ArrowDirection.RIGHT:
					xMove = 1;
					zMove = 0;
					break;
				case ArrowDirection.DOWN:
					xMove = 0;
					zMove = 1;
					break;
				case ArrowDirection.LEFT:
					xMove = -1;
					zMove = 0;
					break;
			}
			hideAllArrows();
			// Stepping back one cell from the clicked tile gives the tile the player is standing
			// on, which is where the slide starts.
			int curX = clickedTileScript.xPos - xMove;
			int curZ = clickedTileScript.zPos - zMove;
			while (curX >= 0 && curX < FallingFloorLevels.WIDTH && curZ >= 0 && curZ < FallingFloorLevels.HEIGHT && !resetting)
			{
				GameObject nextTile = currentTiles[curX, curZ];
				FallingFloorTile nextTileScript = (FallingFloorTile)currentTilesScripts[nextTile.name];
				if (nextTileScript.column || nextTileScript.collapsed)
				{
					break;
				}
				int nextX = curX + xMove;
				int nextZ = curZ + zMove;
				if (nextX >= 0 && nextX < FallingFloorLevels.WIDTH && nextZ >= 0 && nextZ < FallingFloorLevels.HEIGHT)
				{
					GameObject nextNextTile = currentTiles[nextX, nextZ];
					FallingFloorTile nextNextTileScript = (FallingFloorTile)currentTilesScripts[nextNextTile.name];
					// A column or hole one step ahead means the player stops on the current tile,
					// which is not collapsed, and its neighbours get arrows.
					if (nextNextTileScript.column || nextNextTileScript.collapsed)
					{
						currentClickedTile = nextTile;
						StartCoroutine_Auto(showArrows());
						break;
					}
					nextTileScript.enlite(false, Color.white);
					// Only the tile the player leaves collapses. Example: at x=2 the player clicks
					// RIGHT, tile 3 is live and tile 4 is a column, so tile 2 collapses and the
					// player stops on 3.
					nextTileScript.collapse(true);
					audio.PlayOneShot(brokenTileSound, Mathf.Min(AudioListener.volume, audio.volume));
					yield return new WaitForSeconds(0.1f);
				}
				else
				{
					// Hitting the grid edge also stops the player on the current tile.
					currentClickedTile = nextTile;
					StartCoroutine_Auto(showArrows());
					break;
				}
				curX += xMove;
				curZ += zMove;
			}
		}
	}

	/// <summary>
	/// Puts an arrow on each in-bounds live neighbour and highlights the current tile in green.
	/// With no arrows to show, it either fails the attempt or wins.
	/// </summary>
	public virtual IEnumerator showArrows()
	{
		bool noArrowsToShow = true;
		FallingFloorTile clickedTileScript = (FallingFloorTile)currentTilesScripts[currentClickedTile.name];
		if (clickedTileScript.xPos - 1 >= 0)
		{
			GameObject leftTile = currentTiles[clickedTileScript.xPos - 1, clickedTileScript.zPos];
			FallingFloorTile leftTileScript = (FallingFloorTile)currentTilesScripts[leftTile.name];
			if (!leftTileScript.column && !leftTileScript.collapsed)
			{
				leftTileScript.showArrow(true, ArrowDirection.LEFT);
				noArrowsToShow = false;
			}
		}
		if (clickedTileScript.zPos - 1 >= 0)
		{
			GameObject upTile = currentTiles[clickedTileScript.xPos, clickedTileScript.zPos - 1];
			FallingFloorTile upTileScript = (FallingFloorTile)currentTilesScripts[upTile.name];
			if (!upTileScript.column && !upTileScript.collapsed)
			{
				upTileScript.showArrow(true, ArrowDirection.UP);
				noArrowsToShow = false;
			}
		}
		if (clickedTileScript.xPos + 1 < currentTiles.GetUpperBound(0) + 1)
		{
			GameObject rightTile = currentTiles[clickedTileScript.xPos + 1, clickedTileScript.zPos];
			FallingFloorTile rightTileScript = (FallingFloorTile)currentTilesScripts[rightTile.name];
			if (!rightTileScript.column && !rightTileScript.collapsed)
			{
				rightTileScript.showArrow(true, ArrowDirection.RIGHT);
				noArrowsToShow = false;
			}
		}
		if (clickedTileScript.zPos + 1 < currentTiles.GetUpperBound(1) + 1)
		{
			GameObject downTile = currentTiles[clickedTileScript.xPos, clickedTileScript.zPos + 1];
			FallingFloorTile downTileScript = (FallingFloorTile)currentTilesScripts[downTile.name];
			if (!downTileScript.column && !downTileScript.collapsed)
			{
				downTileScript.showArrow(true, ArrowDirection.DOWN);
				noArrowsToShow = false;
			}
		}
		clickedTileScript.enlite(true, Color.green);
		if (noArrowsToShow)
		{
			// The player is stuck but walkable tiles remain, so after a red flash, a shake and a
			// 1-second wait the level resets.
			if (anyTilesLeft())
			{
				clickedTileScript.enlite(true, Color.red);
				audio.PlayOneShot(errorSound, Mathf.Min(AudioListener.volume, audio.volume));
				GameObject curtile = currentTiles[clickedTileScript.xPos, clickedTileScript.zPos];
				iTween.ShakeRotation(curtile, new Hashtable() { { "time", 0.6f }, { "y", 10 } });
				yield return new WaitForSeconds(1);
				StartCoroutine_Auto(resetCurrentLevel());
			}
			else if (!puzzlePassed)
			{
				clock.pauseClock();
				gameHudScript.setPuzzlePassed(true);
				puzzlePassed = true;
				StartCoroutine_Auto(showEndMark());
			}
		}
	}

	private IEnumerator showEndMark()
	{
		// The exit is placed 0.1 units above the final tile and animates in from (9, 23, 6) with a
		// 5x scale over 0.5 seconds.
		GameObject exit = (GameObject)GameObject.Instantiate(exitPrefab, currentClickedTile.transform.position + new Vector3(0, 0.1f, 0), Quaternion.identity);
		iTween.MoveFrom(exit, new Hashtable() { { "x", 9 }, { "y", 23 }, { "z", 6 }, { "time", 0.5f }, { "easetype", "easeInQuint" } });
		iTween.ScaleFrom(exit, new Hashtable() { { "x", 5 }, { "z", 5 }, { "time", 0.5f }, { "easetype", "easeInQuint" } });
		// The 4-second wait lets the exit animation play before the win popup shows the elapsed
		// seconds.
		yield return new WaitForSeconds(4);
		showEndGamePopup(EndGamePopupType.Win, clock.getSeconds());
	}

	private IEnumerator resetCurrentLevel()
	{
		resetting = true;
		audio.PlayOneShot(resetTilesSound, Mathf.Min(AudioListener.volume, audio.volume));
		hideAllArrows();
		FallingFloorTile tileScript = null;
		if (currentTiles != null)
		{
			int width = currentTiles.GetUpperBound(0) + 1;
			int height = currentTiles.GetUpperBound(1) + 1;
			for (int i = 0; i < width; i++)
			{
				for (int j = 0; j < height; j++)
				{
					GameObject tile = currentTiles[i, j];
					if (tile != null)
					{
						tileScript = (FallingFloorTile)currentTilesScripts[tile.name];
						if (!tileScript.column)
						{
							// The collapsed state is read before reset clears it, so only restored
							// tiles add a 0.1-second step and give a staggered rebuild.
							bool willWait = tileScript.collapsed;
							tileScript.reset();
							if (willWait)
							{
								yield return new WaitForSeconds(0.1f);
							}
						}
					}
				}
			}
		}
		yield return new WaitForSeconds(0.5f);
		// These are restored only after a final 0.5-second pause, so the next click picks a new
		// start tile.
		firstClick = true;
		currentClickedTile = null;
		resetting = false;
	}

	private void showEndGamePopup(EndGamePopupType type, int result)
	{
		// Setting puzzlePassed here stops Update from handling further board clicks and timeout
		// checks.
		clock.pauseClock();
		gameHudScript.setPuzzlePassed(true);
		puzzlePassed = true;
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showEndGamePopup(puzzleId, type, result);
	}

	public virtual void Main()
	{
	}
}
