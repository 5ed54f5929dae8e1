using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Puzzles II: each puzzle built as its scene holds it and played through its scripts.</summary>
public class PuzzlesTwoTests : WorldTest
{
	static readonly Vector3 Far = new Vector3(500, 500, 500);
	GameHudScript hud;
	GameBackgroundEffect background;

	/// <summary>A puzzle scene's common part; the HUD and background are put out of the puzzle's line of sight.</summary>
	void Scene(Vector3 camera, Vector3 euler)
	{
		Kit.PuzzleScene();
		hud = Kit.Hud();
		hud.transform.position = Far;
		background = Kit.Background();
		background.transform.position = Far + Vector3.one * 20;
		Kit.MainCamera.transform.position = camera;
		Kit.MainCamera.transform.rotation = Quaternion.Euler(euler);
	}

	/// <summary>The puzzle's own object: built, wired, moved out of sight with its wired children, then set.</summary>
	T Main<T>(Action<T> set) where T : MonoBehaviour
	{
		GameObject go = Kit.Build(typeof(T).Name, typeof(T));
		go.transform.position = Far - Vector3.one * 20;
		T script = go.GetComponent<T>();
		set(script);
		go.SetActive(true);
		Host.Step();
		return script;
	}

	static T Popup<T>(EndGamePopupType type) where T : Component
	{
		T popup = Object.FindObjectOfType<T>();
		Assert.NotNull(popup);
		Assert.Equal(type, (EndGamePopupType)typeof(T).GetField("endGamePopupType").GetValue(popup));
		return popup;
	}

	/// <summary>A finger at a world point as the main camera sees it, for one frame.</summary>
	static void Finger(Vector3 world, TouchPhase phase)
	{
		Vector3 p = Kit.MainCamera.WorldToScreenPoint(world);
		Host.Touch(new Vector2(p.x, p.y), phase);
		Host.Step();
	}

	static void At(Vector3 expected, GameObject go) =>
		Assert.True(Vector3.Distance(expected, go.transform.position) < 1e-3f, go.name + " at " + go.transform.position);

	static GameObject Box(string name, Vector3 position, Vector3 size, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.position = position;
		BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		box.size = size;
		return go;
	}

	// ---- Sliding ----

	mainSlidingPuzzle Sliding(SlidingPuzzleLevel level, string id)
	{
		Scene(new Vector3(0.026f, 5.7f, 10), new Vector3(0, 180, 0));
		GameObject tile = Host.Prefab("Tile", typeof(BoxCollider), typeof(MeshRenderer), typeof(tileBehaviour));
		tile.GetComponent<BoxCollider>().size = new Vector3(0.7f, 0.1f, 0.7f);
		Host.Child(tile, "face", typeof(MeshRenderer));
		return Main<mainSlidingPuzzle>(s =>
		{
			s.PUZZLE_LEVEL = level;
			s.puzzleId = id;
			s.tilePrefab = tile;
			s.gameHudScript = hud;
			s.gameBackgroundScript = background;
		});
	}

	static GameObject InSlot(mainSlidingPuzzle s, int slot) => s.tilesArray.First(t => t.name == slot.ToString());

	/// <summary>The board as a string, one character per slot: the tile's home slot, '0' for the gap.</summary>
	static string Board(mainSlidingPuzzle s, int size)
	{
		char[] board = Enumerable.Repeat('0', size).ToArray();
		foreach (GameObject t in s.tilesArray) board[int.Parse(t.name) - 1] = (char)('0' + t.GetComponent<tileBehaviour>().originalPossition);
		return new string(board);
	}

	/// <summary>Breadth-first search over the 3×3 boards: the slots whose tiles to move, in order.</summary>
	static List<int> Solve3x3(string start)
	{
		const string goal = "123456780";
		var from = new Dictionary<string, (string board, int slot)> { [start] = (null, 0) };
		var queue = new Queue<string>(new[] { start });
		while (!from.ContainsKey(goal))
		{
			string board = queue.Dequeue();
			int gap = board.IndexOf('0');
			foreach (int n in new[] { gap - 3, gap + 3, gap % 3 > 0 ? gap - 1 : -1, gap % 3 < 2 ? gap + 1 : -1 })
			{
				if (n < 0 || n > 8) continue;
				char[] next = board.ToCharArray();
				next[gap] = next[n];
				next[n] = '0';
				if (from.TryAdd(new string(next), (board, n + 1))) queue.Enqueue(new string(next));
			}
		}
		var slots = new List<int>();
		for (string b = goal; from[b].board != null; b = from[b].board) slots.Insert(0, from[b].slot);
		return slots;
	}

	[Fact]
	public void SlidingTapsEveryTileHomeThenTheWaveThenTheWinPopup()
	{
		mainSlidingPuzzle s = Sliding(SlidingPuzzleLevel.LEVEL_1, "Sliding1");
		foreach (int slot in Solve3x3(Board(s, 9)))
		{
			Kit.Tap(InSlot(s, slot), Kit.MainCamera);
			Host.Run(0.5f);
		}
		Assert.Equal("123456780", Board(s, 9));
		float highest = -1;
		Assert.True(Host.RunUntil(() =>
		{
			highest = Math.Max(highest, s.tilesArray[0].transform.position.z);
			return Object.FindObjectOfType<EndGamePopup>() != null;
		}, 400));
		Popup<EndGamePopup>(EndGamePopupType.Win);
		Assert.InRange(highest, 0.35f, 0.41f);
		Assert.Equal(-0.112f, s.tilesArray[0].transform.position.z, 3);
	}

	[Fact]
	public void SlidingDragMovesATileIntoTheGapButNotAFarTileOrAPressOffTheTiles()
	{
		mainSlidingPuzzle s = Sliding(SlidingPuzzleLevel.LEVEL_2, "Sliding2");
		GameObject tile = InSlot(s, 15), far = InSlot(s, 1);
		Vector3 start = tile.transform.position, farStart = far.transform.position;

		// A tile that is not next to the gap stays; a press off the tiles does nothing.
		Kit.Tap(far, Kit.MainCamera);
		Box("Frame", new Vector3(3, 3, 0), Vector3.one);
		Kit.Tap(GameObject.Find("Frame"), Kit.MainCamera);
		Host.Run(0.5f);
		Assert.Equal(farStart, far.transform.position);
		Assert.Equal("1", far.name);
		// A slow press on the tile by the gap, then a press on the empty gap: nothing moves.
		Finger(start, TouchPhase.Began);
		Host.Run(0.2f);
		Finger(start, TouchPhase.Ended);
		Vector3 gap = start - new Vector3(0.76f, 0, 0);
		Finger(gap, TouchPhase.Began);
		Finger(gap, TouchPhase.Stationary);
		Finger(gap, TouchPhase.Ended);
		Host.Run(0.5f);
		Assert.Equal(start, tile.transform.position);

		Kit.Drag(tile, gap, Kit.MainCamera);
		Host.Run(0.5f);
		Assert.Equal("16", tile.name);
		Assert.Equal(start.x - 0.76f, tile.transform.position.x, 3);
		Assert.Null(Object.FindObjectOfType<EndGamePopup>());
	}

	// ---- Slide-me-out ----

	// The board's corner: 13 grid points of 0.543 each way toward -x and -y, so its middle is the origin.
	const float G = 3.258f, Cell = 0.543f;
	GameObject exit;

	/// <summary>A block prefab: the wrapper with CubePrefab, and its child, the block itself, one cell's
	/// centre from the wrapper toward -x or -y per further cell.</summary>
	static GameObject Block(string name, bool horizontal, int size)
	{
		GameObject wrapper = Host.Prefab(name, typeof(CubePrefab));
		GameObject block = Host.Child(wrapper, horizontal ? "Cube_H" : "Cube_V", typeof(BoxCollider), typeof(Rigidbody), typeof(SlideCubeScript));
		float length = size * 1.08f - 0.06f, shift = -(size - 1) * 0.54f;
		block.transform.localPosition = horizontal ? new Vector3(shift, 0, 0) : new Vector3(0, shift, 0);
		block.GetComponent<BoxCollider>().size = horizontal ? new Vector3(length, 1, 1) : new Vector3(1, length, 1);
		wrapper.GetComponent<CubePrefab>().child = block;
		return wrapper;
	}

	SlideMeOutGameplay SlideMeOut(string id)
	{
		PlayerPrefs.SetString("puzzleSelected", id);
		Scene(new Vector3(0, 0, 10), new Vector3(0, 180, 0));
		exit = Box("Exit", new Vector3(G - 12 * Cell, G - 5 * Cell, 0), new Vector3(0.6f, 0.8f, 1), typeof(SlideExitCollider));
		exit.collider.isTrigger = true;
		return Main<SlideMeOutGameplay>(s =>
		{
			s.gameHudScript = hud;
			s.gameBackgroundScript = background;
			s.gridZeroPointObj = new GameObject("GridZero");
			s.gridZeroPointObj.transform.position = new Vector3(G, G, 0);
			s.background = new GameObject("Board");
			s.background.transform.position = new Vector3(0, 0, 1);
			s.outsideLeftBound = Box("Left", new Vector3(G + 0.5f, 0, 0), new Vector3(1, 9, 1));
			s.outsideRightBound = Box("Right", new Vector3(-G - 0.5f, 0, 0), new Vector3(1, 9, 1));
			s.outsideTopBound = Box("Top", new Vector3(0, G + 0.5f, 0), new Vector3(9, 1, 1));
			s.outsideBottomBound = Box("Bottom", new Vector3(0, -G - 0.5f, 0), new Vector3(9, 1, 1));
			s.CUBE_H_2 = Block("H2", true, 2);
			s.CUBE_H_2_TARGET = Block("H2Target", true, 2);
			s.CUBE_H_3 = Block("H3", true, 3);
			s.CUBE_V_2 = Block("V2", false, 2);
			s.CUBE_V_3 = Block("V3", false, 3);
			exit.GetComponent<SlideExitCollider>().mainScript = s;
		});
	}

	static SlideCubeScript Cube(Func<SlideCubeScript, bool> which) => Object.FindObjectsOfType<SlideCubeScript>().First(which);

	[Fact]
	public void SlideMeOutVerticalBlockUpThenTargetOutEndsInTheSlidePopup()
	{
		SlideMeOut("smo_easy_01");
		SlideCubeScript target = Cube(c => c.latch), blocker = Cube(c => c.name == "Cube_V");
		// The level as stored: target at cells 0-1 of row 2, the blocker at column 4 over rows 1-2.
		At(new Vector3(G - 2 * Cell, G - 5 * Cell, 0), target.gameObject);
		At(new Vector3(G - 9 * Cell, G - 4 * Cell, 0), blocker.gameObject);
		Assert.Equal(3, Object.FindObjectsOfType<SlideCubeScript>().Length);

		// Each block follows the finger along its own axis only.
		Kit.Drag(blocker.gameObject, blocker.transform.position + new Vector3(Cell, 2 * Cell, 0), Kit.MainCamera);
		Host.Run(0.5f);
		At(new Vector3(G - 9 * Cell, G - 2 * Cell, 0), blocker.gameObject);
		Kit.Drag(target.gameObject, target.transform.position - new Vector3(8 * Cell, Cell, 0), Kit.MainCamera);
		Host.Run(0.5f);
		At(new Vector3(G - 10 * Cell, G - 5 * Cell, 0), target.gameObject);
		// The physics engine's part: the target now lies in the exit trigger.
		Assert.True(target.collider.bounds.Intersects(exit.collider.bounds));
		Host.Trigger(exit, target.collider);
		Host.Run(0.6f);
		// The HUD's clock ran on the slide puzzle's time limit, so the result is the seconds taken.
		Assert.True(Popup<EndGamePopupSlide>(EndGamePopupType.Win).result >= 1);
	}

	[Fact]
	public void SlideMeOutBlockStopsAtTheNextBlockAndSnapsOnReleaseOrCollision()
	{
		SlideMeOut("smo_easy_01");
		SlideCubeScript target = Cube(c => c.latch), blocker = Cube(c => c.name == "Cube_V");

		// Dragged far past the blocker, the target stops at it and snaps to the last cell before it.
		Kit.Drag(target.gameObject, target.transform.position - new Vector3(12 * Cell, 0, 0), Kit.MainCamera);
		Host.Run(0.5f);
		Assert.Equal(G - 6 * Cell, target.transform.position.x, 3);

		// Let go between cells, the blocker snaps to the nearest grid point.
		Vector3 start = blocker.transform.position;
		Finger(start, TouchPhase.Began);
		Finger(start + new Vector3(0, 1.9f * Cell, 0), TouchPhase.Moved);
		Assert.Equal(start.y + 1.9f * Cell, blocker.transform.position.y, 3);
		Finger(start + new Vector3(0, 1.9f * Cell, 0), TouchPhase.Ended);
		Host.Run(0.5f);
		Assert.Equal(start.y + 2 * Cell, blocker.transform.position.y, 3);

		// A collision mid-drag snaps the block at once and lets it go, though the finger stays down.
		start = target.transform.position;
		Finger(start, TouchPhase.Began);
		Finger(start + new Vector3(1.2f * Cell, 0, 0), TouchPhase.Moved);
		Host.Collide(target.gameObject, GameObject.Find("Left"));
		Finger(start + new Vector3(1.2f * Cell, 0, 0), TouchPhase.Moved);
		Finger(start + new Vector3(3 * Cell, 0, 0), TouchPhase.Moved);
		Host.Run(0.5f);
		Assert.Equal(start.x + Cell, target.transform.position.x, 3);
		Assert.Null(Object.FindObjectOfType<EndGamePopupSlide>());
	}

	// ---- Klotski ----

	KlotskiMainScript Klotski(out GameObject latch, out GameObject small, out GameObject exitZone)
	{
		Scene(new Vector3(0, 0, -10), Vector3.zero);
		GameObject l = latch = Box("Latch", new Vector3(0, 1, 0), new Vector3(1.9f, 1.9f, 1), typeof(Rigidbody), typeof(KlotskiCubeScript));
		GameObject m = small = Box("Small", new Vector3(0, -1, 0), new Vector3(0.9f, 0.9f, 1), typeof(Rigidbody), typeof(KlotskiCubeScript));
		GameObject e = exitZone = Box("Exit", new Vector3(0, -3, 0), new Vector3(2, 1, 1), typeof(KlotskiExitCollider));
		e.collider.isTrigger = true;
		return Main<KlotskiMainScript>(k =>
		{
			k.puzzleId = "Klotski1";
			k.gameHudScript = hud;
			k.gameBackgroundScript = background;
			k.background = new GameObject("Board");
			k.background.transform.position = new Vector3(0, 0, 1);
			l.GetComponent<KlotskiCubeScript>().mainScript = m.GetComponent<KlotskiCubeScript>().mainScript = k;
			e.GetComponent<KlotskiExitCollider>().mainScript = k;
			e.GetComponent<KlotskiExitCollider>().latch = l;
		});
	}

	[Fact]
	public void KlotskiBlockAsideThenLatchIntoTheExitWins()
	{
		Klotski(out GameObject latch, out GameObject small, out GameObject exitZone);
		Kit.Drag(small, new Vector3(2, -1, 0), Kit.MainCamera);
		At(new Vector3(2, -1, 0), small);
		Kit.Drag(latch, new Vector3(0, -2.5f, 0), Kit.MainCamera);
		At(new Vector3(0, -2.5f, 0), latch);
		// The physics engine's part: the other block passing the exit does nothing; the latch ends the round.
		Host.Trigger(exitZone, small.collider);
		Host.Run(0.6f);
		Assert.Null(Object.FindObjectOfType<EndGamePopup>());
		Host.Trigger(exitZone, latch.collider);
		Host.Run(0.6f);
		Popup<EndGamePopup>(EndGamePopupType.Win);
	}

	[Fact]
	public void KlotskiCollisionSendsTheBlockBackAndTheTimeLimitEndsTheRound()
	{
		Klotski(out GameObject latch, out GameObject small, out _);
		Finger(latch.transform.position, TouchPhase.Began);
		Finger(new Vector3(0, 0, 0), TouchPhase.Moved);
		At(new Vector3(0, 0, 0), latch);
		Host.Collide(latch, small);
		Finger(new Vector3(0, -0.5f, 0), TouchPhase.Moved);
		Finger(new Vector3(0, -1, 0), TouchPhase.Moved);
		At(new Vector3(0, 1, 0), latch);
		At(new Vector3(0, -1, 0), small);
		Finger(new Vector3(0, -1, 0), TouchPhase.Ended);

		Host.Run(150);
		Popup<EndGamePopup>(EndGamePopupType.TimeFail);
	}

	// ---- Falling Floor ----

	static GameObject FloorTile(string name, bool column)
	{
		GameObject t = Host.Prefab(name, typeof(BoxCollider), typeof(FallingFloorTile), typeof(Animation), typeof(AudioSource));
		t.GetComponent<BoxCollider>().size = new Vector3(1.8f, 0.4f, 1.8f);
		FallingFloorTile f = t.GetComponent<FallingFloorTile>();
		f.column = column;
		f.arrow = Host.Child(t, "Arrow", typeof(MeshRenderer));
		f.arrow.renderer.enabled = false;
		f.parts = new[] { Host.Child(t, "Part", typeof(MeshRenderer)) };
		return t;
	}

	/// <summary>Falling Floor's first board.</summary>
	void FallingFloor()
	{
		Scene(new Vector3(0, 20, 0), new Vector3(90, 0, 0));
		Main<FallingFloorMain>(f =>
		{
			f.puzzleId = "FallingFloor1";
			f.level = FallingFloorLevelState.LEVEL_1;
			f.TilePrefab = FloorTile("Tile", false);
			f.Columns = new[] { FloorTile("Column", true) };
			f.gameHudScript = hud;
			f.gameBackgroundScript = background;
		});
	}

	static FallingFloorTile FloorAt(int x, int z) => GameObject.Find("tile_" + z + "-" + x).GetComponent<FallingFloorTile>();
	static FallingFloorTile[] Floor() => Object.FindObjectsOfType<FallingFloorTile>().Where(t => !t.column).ToArray();

	/// <summary>The first tap on the start tile, then for each letter a tap on the arrow shown that way.</summary>
	static void Run(int x, int z, string moves)
	{
		Kit.Tap(FloorAt(x, z).gameObject, Kit.MainCamera);
		foreach (char m in moves)
		{
			ArrowDirection way = m == 'L' ? ArrowDirection.LEFT : m == 'R' ? ArrowDirection.RIGHT : m == 'U' ? ArrowDirection.UP : ArrowDirection.DOWN;
			Kit.Tap(Floor().Single(t => t.arrowDirection == way && t.arrow.renderer.enabled).gameObject, Kit.MainCamera);
			Host.Run(0.8f);
		}
	}

	[Fact]
	public void FallingFloorBoardCollapsedInOneRunShowsTheEndMarkThenWins()
	{
		FallingFloor();
		Run(6, 3, "ULDRULDRUL");
		Assert.Single(Floor(), t => !t.collapsed);
		Assert.NotNull(GameObject.Find("exitPrefab(Clone)"));
		Assert.Null(Object.FindObjectOfType<EndGamePopup>());
		Host.Run(4);
		Popup<EndGamePopup>(EndGamePopupType.Win);
	}

	[Fact]
	public void FallingFloorStuckWithTilesLeftResetsTheBoard()
	{
		FallingFloor();
		// Right, up, then left into the corner: stuck with tiles left; after a second they all rise again.
		Run(0, 1, "RUL");
		Assert.Equal(13, Floor().Count(t => t.collapsed));
		Host.Run(4);
		Assert.DoesNotContain(Floor(), t => t.collapsed || t.arrow.renderer.enabled);
		// The next tap picks a new start tile.
		Kit.Tap(FloorAt(3, 2).gameObject, Kit.MainCamera);
		Assert.Equal(4, Floor().Count(t => t.arrow.renderer.enabled));
		Assert.Null(Object.FindObjectOfType<EndGamePopup>());
	}

	// ---- Hidden Objects ----

	HiddenObjectsMainScript HiddenObjects(out GameObject picture)
	{
		Scene(new Vector3(0, 0, -10), Vector3.zero);
		// The picture: 24 by 16 units (its edges marked), on a 16 by 10 screen; eight items on it.
		GameObject p = picture = new GameObject("Picture");
		p.SetActive(false);
		Host.Child(p, "Art", typeof(MeshRenderer));
		GameObject Mark(float x, float y) { GameObject m = Host.Child(p, "Edge"); m.transform.localPosition = new Vector3(x, y, 0); return m; }
		HiddenObjectsScrollingScript scroll = p.AddComponent<HiddenObjectsScrollingScript>();
		(scroll.leftBound, scroll.rightBound, scroll.topBound, scroll.bottomBound) = (Mark(-12, 0), Mark(12, 0), Mark(0, 8), Mark(0, -8));
		GameObject[] items = Enumerable.Range(0, 8).Select(i =>
		{
			GameObject item = Host.Child(p, "Item" + i, typeof(BoxCollider), typeof(MeshRenderer), typeof(HiddenObjectsObjectScript));
			item.transform.localPosition = new Vector3(-6 + 1.7f * i, i % 2 * 2 - 1, 0);
			item.GetComponent<HiddenObjectsObjectScript>().objectThumb = new Texture2D(2, 2) { name = "thumb" + i };
			return item;
		}).ToArray();
		return Main<HiddenObjectsMainScript>(h =>
		{
			h.puzzleId = "HiddenObjects";
			h.gameHudScript = hud;
			h.items = items;
			h.pEmitter = new GameObject("Sparks", typeof(ParticleEmitter));
			scroll.puzzleMainScript = h;
			p.SetActive(true);
		});
	}

	static Texture Thumb(HiddenObjectsMainScript h) => h.thumb.renderer.material.mainTexture;

	[Fact]
	public void HiddenObjectsScrollThenFindTheEightItemsInTheThumbnailsOrder()
	{
		HiddenObjectsMainScript h = HiddenObjects(out GameObject picture);
		// A touch drag scrolls the picture (0.15 units a pixel) and never past its edges.
		Host.Drag(new Vector2(640, 100), new Vector2(660, 110), 2);
		At(new Vector3(3, 1.5f, 0), picture);
		// A finger that moves, then holds still, scrolls no further.
		Host.Touch(new Vector2(640, 100), TouchPhase.Began);
		Host.Step();
		Host.Touch(new Vector2(620, 100), TouchPhase.Moved, new Vector2(-20, 0));
		Host.Step();
		At(new Vector3(0, 1.5f, 0), picture);
		Host.Touch(new Vector2(620, 100), TouchPhase.Stationary);
		Host.Step();
		At(new Vector3(0, 1.5f, 0), picture);
		Host.Touch(new Vector2(620, 100), TouchPhase.Ended);
		Host.Step();
		Host.Drag(new Vector2(640, 100), new Vector2(1240, 100), 10);
		Host.Run(1);
		At(new Vector3(4, 1.5f, 0), picture);

		for (int found = 0; found < 8; found++)
		{
			GameObject item = h.items[found];
			Assert.Same(item.GetComponent<HiddenObjectsObjectScript>().objectThumb, Thumb(h));
			Kit.Tap(item, Kit.MainCamera);
			Host.Run(1.1f);
			Assert.Equal(0f, item.renderer.material.color.a, 3);
			Assert.Equal(found + 1, h.pEmitter.particleEmitter.particleCount);
			if (found == 7) break;
			Host.Run(1);
			Assert.Equal(found + 2 + " / 8", h.countFoundObjects.text);
		}
		Popup<EndGamePopup>(EndGamePopupType.Win);
	}

	[Fact]
	public void HiddenObjectsWrongItemOnlyPlaysTheWrongSound()
	{
		HiddenObjectsMainScript h = HiddenObjects(out _);
		Texture first = Thumb(h);
		Kit.Tap(h.items[1], Kit.MainCamera);
		Host.Run(2.5f);
		Assert.Equal(new[] { h.foundWrongObject }, h.audio.oneShots);
		Assert.Same(first, Thumb(h));
		Assert.Equal(1f, h.items[1].renderer.material.color.a);
		// The item asked for still counts.
		Kit.Tap(h.items[0], Kit.MainCamera);
		Host.Run(2.5f);
		Assert.Same(h.items[1].GetComponent<HiddenObjectsObjectScript>().objectThumb, Thumb(h));
	}

	// ---- Drawing ----

	// Figure 1, a house: the square 1-2-4-3 with both diagonals and the roof 3-5-4, on the x-z plane.
	// Points lie more than twice the pick radius (1.5) apart, as a figure's must.
	static readonly Vector3[] House = { new Vector3(-3, 0, -4), new Vector3(3, 0, -4), new Vector3(-3, 0, 2), new Vector3(3, 0, 2), new Vector3(0, 0, 5) };

	DrawingMain Drawing()
	{
		Scene(new Vector3(0, 20, 0), new Vector3(90, 0, 0));
		Kit.MainCamera.orthographicSize = 7;
		new GameObject("Relations", typeof(PointRelations));
		GameObject paper = Host.Prefab("Paper1", typeof(MeshRenderer), typeof(Figure));
		paper.GetComponent<Figure>().points = House.Select((p, i) =>
		{
			GameObject point = Host.Child(paper, "Point" + (i + 1), typeof(PointFigure));
			point.transform.localPosition = p;
			point.GetComponent<PointFigure>().id = (i + 1).ToString();
			return point;
		}).ToArray();
		return Main<DrawingMain>(d =>
		{
			d.puzzleId = "Drawing1";
			d.currentState = PaperState.PAPER_1;
			d.paper1 = paper;
			d.lineGraphic = Host.Prefab("Line", typeof(MeshRenderer), typeof(AudioSource));
			d.gameHudScript = hud;
			d.gameBackgroundScript = background;
		});
	}

	/// <summary>One finger put down on the first point and moved through the others in small steps (not lifted).</summary>
	static void Stroke(params int[] points)
	{
		Finger(House[points[0] - 1], TouchPhase.Began);
		for (int i = 1; i < points.Length; i++)
			for (int step = 1; step <= 8; step++)
				Finger(Vector3.Lerp(House[points[i - 1] - 1], House[points[i] - 1], step / 8f), TouchPhase.Moved);
	}

	static GameObject[] Lines() => Host.Objects().Where(o => o.name == "Line(Clone)").ToArray();

	[Fact]
	public void DrawingTheWholeFigureInOneStrokeWinsAndTheFigureStays()
	{
		Drawing();
		Stroke(1, 3, 5, 4, 3, 2, 4, 1);
		Assert.Null(Object.FindObjectOfType<EndGamePopup>());
		// The last edge; the finger stays down just past point 2.
		Stroke(1, 2);
		Finger(House[1] + new Vector3(0.6f, 0, 0), TouchPhase.Moved);
		Host.Run(1.5f);
		Popup<EndGamePopup>(EndGamePopupType.Win);
		Assert.All(PointRelations.getRelations(PaperState.PAPER_1).Values, Assert.True);
		Assert.Equal(8, Lines().Length);
		// Every line still spans a whole edge (4.2 units or more, 3.6 a unit of scale).
		Assert.All(Lines(), l => Assert.InRange(l.transform.localScale.x, 4.2f / 3.6f, 8.5f / 3.6f));
	}

	[Fact]
	public void DrawingARepeatedOrMissingEdgeOrALiftedFingerErasesTheAttempt()
	{
		Drawing();
		void Erased()
		{
			Assert.Empty(Lines());
			Assert.DoesNotContain(true, PointRelations.getRelations(PaperState.PAPER_1).Values);
		}
		// Back along the edge just drawn (a quick finger, in one frame).
		Stroke(1, 3);
		Finger(House[0], TouchPhase.Moved);
		Erased();
		Finger(House[0], TouchPhase.Ended);
		// From 1 straight to 5, which the figure does not join.
		Stroke(1);
		Finger(House[4], TouchPhase.Moved);
		Erased();
		Finger(House[4], TouchPhase.Ended);
		// Two edges, then the finger lifted.
		Stroke(1, 3, 5);
		Assert.Equal(2, PointRelations.getRelations(PaperState.PAPER_1).Values.Count(v => v));
		Finger(House[4], TouchPhase.Ended);
		Erased();
		Assert.Null(Object.FindObjectOfType<EndGamePopup>());
	}

	// ---- Tangram parts and the ring ----

	[Fact]
	public void TangramTemplateSolvedWhenEverySlotHoldsAPieceAndOverlapAndBoundsReported()
	{
		GameObject template = new GameObject("Template");
		template.SetActive(false);
		GameObject[] slots = { Host.Child(template, "Slot1", typeof(BoxCollider), typeof(TangramTemplatePiece)), Host.Child(template, "Slot2", typeof(BoxCollider), typeof(TangramTemplatePiece)) };
		TangramTemplate solution = template.AddComponent<TangramTemplate>();
		template.SetActive(true);
		TangramPieceScript Piece(string name)
		{
			GameObject root = new GameObject(name, typeof(BoxCollider), typeof(Rigidbody), typeof(TangramPieceScript));
			root.GetComponent<TangramPieceScript>().template = template;
			Host.Child(root, "EdgePoint");
			Host.Child(root, "Mesh", typeof(BoxCollider), typeof(TangramMeshScript));
			Host.Child(root, "EdgePoint");
			return root.GetComponent<TangramPieceScript>();
		}
		TangramPieceScript a = Piece("A"), b = Piece("B");
		Collider meshA = a.transform.Find("Mesh").collider, meshB = b.transform.Find("Mesh").collider;
		TangramBoundScript zone = new GameObject("Bound", typeof(BoxCollider), typeof(TangramBoundScript)).GetComponent<TangramBoundScript>();
		Host.Step();
		Assert.Equal(2, a.edgeList.Count);

		// Slots count only piece meshes: solved with both filled, unsolved again when one leaves.
		Host.Trigger(slots[0], meshA);
		Host.Trigger(slots[1], a.collider);
		Assert.False(solution.checkForSolution());
		Host.Trigger(slots[1], meshB);
		Assert.True(solution.checkForSolution());
		Host.Trigger(slots[1], meshB, "OnTriggerExit");
		Assert.False(solution.checkForSolution());

		// A piece overlaps another piece, not the template's slots.
		Host.Trigger(meshA.gameObject, slots[0].collider);
		Assert.False(a.getOverlapState());
		Host.Trigger(meshA.gameObject, meshB);
		Assert.True(a.getOverlapState());
		Host.Trigger(meshA.gameObject, meshB, "OnTriggerExit");
		Assert.False(a.getOverlapState());

		// The bound zone reports a piece (its root), out until it leaves.
		Host.Trigger(zone.gameObject, meshA);
		Assert.False(zone.pieceOutOfBound());
		Host.Trigger(zone.gameObject, a.collider);
		Assert.True(zone.pieceOutOfBound());
		Host.Trigger(zone.gameObject, a.collider, "OnTriggerExit");
		Assert.False(zone.pieceOutOfBound());

		Assert.Equal(2f, TangramMath2D.getDistancePointLine(new Vector2(5, 2), Vector2.zero, new Vector2(1, 0)), 4);
	}

	[Fact]
	public void RingPlaysItsImpactSoundOnACollisionUnlessItIsPlaying()
	{
		GameObject ring = new GameObject("Ring", typeof(BoxCollider), typeof(AudioSource), typeof(RingScript)), rod = new GameObject("Rod", typeof(BoxCollider));
		ring.audio.clip = AudioClip.Create("impact", 0.5f);
		Host.Collide(ring, rod);
		Host.Run(0.25f);
		Host.Collide(ring, rod);
		Assert.Equal(1, ring.audio.playCount);
		Host.Run(0.5f);
		Host.Collide(ring, rod);
		Assert.Equal(2, ring.audio.playCount);
	}
}
