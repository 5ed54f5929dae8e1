using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Ball Drop, Color Bulbs, Color Fuses, Padlock, Pipes and Valves and Gears, each built as its
/// scene holds it and played through its scripts; the test does the physics engine's part.</summary>
public class PuzzlesOneTests : WorldTest
{
	GameObject root;

	/// <summary>The shared scene (catalogues, cameras, services, HUD, background) and the puzzle's main
	/// script, wired as the scene wires it; the puzzle's own objects go under one root that comes alive
	/// with it. The main object's auto-made children are put far behind the board.</summary>
	T Scene<T>(string id, Action<T> wire) where T : MonoBehaviour
	{
		Kit.PuzzleScene();
		GameHudScript hud = Kit.Hud();
		GameBackgroundEffect background = Kit.Background();
		// The HUD and the sky lie apart from the board, where only the HUD camera sees them.
		hud.transform.position = background.transform.position = new Vector3(0, 0, 1000);
		UnityEngine.Random.seed = 7;
		root = new GameObject("Puzzle");
		root.SetActive(false);
		GameObject go = Kit.Build(id, typeof(T));
		go.transform.position = new Vector3(0, 0, 50);
		go.transform.SetParent(root.transform);
		go.SetActive(true);
		T main = go.GetComponent<T>();
		foreach (var (field, value) in new (string, object)[] { ("puzzleId", id), ("gameHudScript", hud), ("gameBackgroundScript", background) })
			typeof(T).GetField(field).SetValue(main, value);
		wire(main);
		root.SetActive(true);
		Host.Step();
		return main;
	}

	GameObject Obj(string name, float x, float y, float z, params Type[] types) => Obj(root, name, x, y, z, types);

	static GameObject Obj(GameObject parent, string name, float x, float y, float z, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		go.transform.position = new Vector3(x, y, z);
		foreach (Type t in types.Append(typeof(AudioSource))) if (go.GetComponent(t) == null) go.AddComponent(t);
		return go;
	}

	static EndGamePopup Popup => UnityEngine.Object.FindObjectOfType<EndGamePopup>();
	static int Seconds => UnityEngine.Object.FindObjectOfType<Clock>().getSeconds();

	/// <summary>The win popup with the clock's seconds, gold stars stored and the gold bonus paid.</summary>
	static void Won(string id, int coinsBefore)
	{
		Assert.Equal(EndGamePopupType.Win, Popup.endGamePopupType);
		Assert.Equal(Seconds, Popup.result);
		Assert.Equal(111, Configuration.resultForPuzzle(id));
		Assert.Equal(coinsBefore + (int)((Hashtable)PuzzleData.PUZZLE_DATA[id])["maxZold"], Configuration.coins());
	}

	static void Tap(GameObject go) => Kit.Tap(go, Kit.MainCamera);

	// ---- Ball Drop ----

	BallDropMainScript ballDrop;
	GameObject gold, grey, runway, exit, stopper;
	GameObject[] valves;

	GameObject Ball(string name, float x, float y)
	{
		BallDropBallScript holder = Kit.Build(name, typeof(BallDropBallScript)).GetComponent<BallDropBallScript>();
		holder.transform.SetParent(root.transform);
		holder.gameObject.SetActive(true);
		holder.ball.name = name;
		holder.ball.transform.position = new Vector3(x, y, 0);
		holder.ball.AddComponent<Rigidbody>();
		Kit.Wire(holder.ball.AddComponent<BallDropFallingBallCollision>());
		return holder.ball;
	}

	BallDropPuzzleScript BallDrop(string id)
	{
		ballDrop = Scene<BallDropMainScript>(id, m =>
		{
			BallDropPuzzleScript p = m.puzzleScript = m.gameObject.AddComponent<BallDropPuzzleScript>();
			p.mainScript = m;
			p.rows = new GameObject[4];
			valves = new GameObject[8];
			for (int r = 0; r < 4; r++)
			{
				GameObject row = p.rows[r] = Obj("row" + (r + 1), 0, 3 - 2 * r, 0);
				BallDropBoltScript[] bolts = { Obj(row, "bolt0", -2, 3 - 2 * r, 0, typeof(BoxCollider), typeof(BallDropBoltScript)).GetComponent<BallDropBoltScript>(),
					Obj(row, "bolt1", 2, 3 - 2 * r, 0, typeof(BoxCollider), typeof(BallDropBoltScript)).GetComponent<BallDropBoltScript>() };
				for (int v = 0; v < 2; v++)
				{
					BallDropValveScript valve = Obj("valve" + v, v == 0 ? -6 : 6, 3 - 2 * r, 0, typeof(BoxCollider), typeof(BallDropValveScript)).GetComponent<BallDropValveScript>();
					valve.row = r + 1;
					valve.valve = v;
					valves[2 * r + v] = valve.gameObject;
				}
				typeof(BallDropPuzzleScript).GetField("row" + (r + 1)).SetValue(p, row);
				typeof(BallDropPuzzleScript).GetField("row" + (r + 1) + "Bolts").SetValue(p, bolts);
			}
			gold = p.goldBall = Ball("GoldBall", 0, 4);
			grey = Ball("GreyBall", 2, 4);
			p.greyBalls = new[] { grey };
			BallDropFreeConstrains free = (runway = Obj("Runway", 0, -4.5f, 0, typeof(BoxCollider), typeof(BallDropFreeConstrains))).GetComponent<BallDropFreeConstrains>();
			free.greyBalls = p.greyBalls;
			free.mainScript = m;
			BallDropExitCollider end = (exit = Obj("Exit", 7, -4.5f, 0, typeof(BoxCollider), typeof(BallDropExitCollider))).GetComponent<BallDropExitCollider>();
			end.mainScript = m;
			end.goldBall = gold;
			stopper = Obj("Stopper", -3, 3, 0, typeof(BoxCollider), typeof(BallDropStopperScript));
		});
		return ballDrop.puzzleScript;
	}

	/// <summary>A tap on a valve and the row's whole slide (1 s) with the settling wait (0.5 s).</summary>
	void Slide(int row, int valve)
	{
		Tap(valves[2 * (row - 1) + valve]);
		Host.Run(1.6f);
	}

	/// <summary>The physics engine's part: the ball drops onto the runway, into its trigger.</summary>
	void Drop(GameObject ball)
	{
		ball.transform.position = runway.transform.position;
		Host.Trigger(runway, ball.collider);
	}

	[Fact]
	public void BallDropGoldBallAloneAtTheExitWins()
	{
		BallDropPuzzleScript p = BallDrop("BallDrop1");
		int coins = Configuration.coins();

		Slide(1, 1);
		Assert.Equal(1f, p.row1.transform.position.x, 3);
		Assert.True(ballDrop.canClick);
		// The physics engine's part: the ball lands on a surface and stops, then leaves it.
		gold.rigidbody.velocity = new Vector3(0, -2, 0);
		Host.Collide(gold, runway);
		Assert.Equal(Vector3.zero, gold.rigidbody.velocity);
		Host.Collide(gold, runway, "OnCollisionExit");
		Drop(gold);
		// A ball on the runway: the clock stops and taps do nothing.
		int seconds = Seconds;
		Slide(2, 0);
		Host.Run(2f);
		Assert.Equal(0f, p.row2.transform.position.x, 3);
		Assert.Equal(seconds, Seconds);

		Host.Trigger(exit, gold.collider);
		Won("BallDrop1", coins);
	}

	[Fact]
	public void BallDropBoltInAStopperBlocksThatWay()
	{
		BallDropPuzzleScript p = BallDrop("BallDrop2");
		Host.Trigger(stopper, p.row1Bolts[0].collider);

		Slide(1, 1);
		Assert.Equal(0f, p.row1.transform.position.x, 3);
		Assert.True(ballDrop.canClick);
		Slide(1, 0);
		Assert.Equal(-1f, p.row1.transform.position.x, 3);

		Host.Trigger(stopper, p.row1Bolts[0].collider, "OnTriggerExit");
		Slide(1, 1);
		Assert.Equal(0f, p.row1.transform.position.x, 3);
	}

	[Fact]
	public void BallDropAfterAGreyBallTheExitResetsTheBoardAndPlayGoesOn()
	{
		BallDropPuzzleScript p = BallDrop("BallDrop1");
		Vector3 goldStart = gold.transform.position, greyStart = grey.transform.position;
		Slide(1, 1);
		Drop(grey);
		Drop(gold);
		Host.Trigger(exit, gold.collider);
		Host.Run(1.2f);

		Assert.Null(Popup);
		Assert.False(ballDrop.greyBallReleased);
		Assert.Equal(0f, p.row1.transform.position.x, 3);
		Assert.Equal(goldStart, gold.transform.position);
		Assert.Equal(greyStart, grey.transform.position);
		Assert.True(grey.rigidbody.constraints.HasFlag(RigidbodyConstraints.FreezePositionX));
		int seconds = Seconds;
		Slide(1, 0);
		Assert.Equal(-1f, p.row1.transform.position.x, 3);
		Assert.True(Seconds > seconds);
	}

	// ---- Color Bulbs ----

	/// <summary>Each ring's six bulb spots (indices into allLEDPoints) in turning order.</summary>
	static readonly int[][] Rings = { new[] { 0, 1, 5, 8, 7, 3 }, new[] { 1, 2, 6, 9, 8, 4 }, new[] { 4, 5, 9, 11, 10, 7 } };

	static string Turn(string s, int ring, bool counterclockwise)
	{
		char[] c = s.ToCharArray();
		for (int i = 0; i < 6; i++) c[Rings[ring][i]] = s[Rings[ring][(i + (counterclockwise ? 5 : 1)) % 6]];
		return new string(c);
	}

	static bool Solved(string s) => s[0] == 'y' && s[3] == 'y' && s[2] == 'r' && s[6] == 'r' && s[11] == 'p' && s[10] == 'p';

	/// <summary>The player's plan: the fewest arrow taps (ring, left 0 / right 1) from the colours shown to a solved board.</summary>
	static List<(int ring, int side)> Plan(string start)
	{
		var from = new Dictionary<string, (string, int, int)> { [start] = (null, 0, 0) };
		var queue = new Queue<string>(new[] { start });
		while (!Solved(queue.Peek()))
		{
			string s = queue.Dequeue();
			for (int ring = 0; ring < 3; ring++)
				for (int side = 0; side < 2; side++)
				{
					// Purple's arrows are the other way round from yellow's and red's.
					string next = Turn(s, ring, (ring == 2) == (side == 0));
					if (from.TryAdd(next, (s, ring, side))) queue.Enqueue(next);
				}
		}
		var taps = new List<(int, int)>();
		for (string s = queue.Peek(); from[s].Item1 != null; s = from[s].Item1) taps.Insert(0, (from[s].Item2, from[s].Item3));
		return taps;
	}

	GameObject[,] arrows;

	ColorBulbsMainScript Bulbs() => Scene<ColorBulbsMainScript>("ColorBulbs", m =>
	{
		m.LEDPref = Host.Prefab("LED", typeof(MeshRenderer), typeof(ColorBulbScript));
		m.allLEDPoints = Enumerable.Range(0, 12).Select(i => Obj("point" + i, -4.5f + 3 * (i % 4), 2 - 2 * (i / 4), 0).transform).ToArray();
		arrows = new GameObject[3, 2];
		string[] rings = { "ArrowsYell", "ArrowsRed", "ArrowsPurp" };
		for (int ring = 0; ring < 3; ring++)
		{
			GameObject parent = Obj(rings[ring], 0, 0, 0);
			arrows[ring, 0] = Obj(parent, "arrow_left", -6 + 5 * ring, 4, 0, typeof(BoxCollider));
			arrows[ring, 1] = Obj(parent, "arrow_right", -4.5f + 5 * ring, 4, 0, typeof(BoxCollider));
		}
	});

	[Fact]
	public void ColorBulbsTurningTheRingsToTheirPairsWins()
	{
		ColorBulbsMainScript main = Bulbs();
		int coins = Configuration.coins();
		string Board() => new string(Enumerable.Range(0, 12).Select(i => ((ColorBulbScript)main.allLEDScripts["led_" + i]).color[0]).ToArray());
		Assert.Equal("pprrwwwwwwyy", string.Concat(Board().OrderBy(c => c)));

		foreach (var (ring, side) in Plan(Board())) Tap(arrows[ring, side]);
		Assert.True(Solved(Board()));
		Host.Run(1.1f);
		Won("ColorBulbs", coins);
	}

	// ---- Color Fuses ----

	/// <summary>The three cable pictures: for slipper i (after the shuffle), the contact its fuse must go in.</summary>
	static readonly int[][] Cables = { new[] { 4, 1, 3, 0, 2 }, new[] { 4, 1, 0, 3, 2 }, new[] { 4, 2, 3, 0, 1 } };

	ColorFusesMainScript Fuses() => Scene<ColorFusesMainScript>("ColorFuses", m =>
	{
		m.contactPoints = Enumerable.Range(0, 5).Select(i => Obj("contact" + i, -4 + 2 * i, 2, 0.3f, typeof(ColorFuseContactScript))).ToArray();
		m.slippersArray = Enumerable.Range(0, 5).Select(i => Obj("fuse" + i, -4 + 2 * i, 4, 0.3f)).ToArray();
		m.fusesArray = Enumerable.Range(0, 5).Select(i => Obj("fuse" + i, 0, 0, 0, typeof(BoxCollider), typeof(ColorFuseScript))).ToArray();
		m.fusesSlots = Enumerable.Range(0, 6).Select(i => Obj("slot" + i, -5 + 2 * i, -2, 0.311f)).ToArray();
		m.cablesBackgroundArray = Enumerable.Range(1, 3).Select(i => new Texture2D(2, 2) { name = "cables" + i }).ToArray();
		m.background = Obj("Background", 0, 0, 1, typeof(BoxCollider), typeof(MeshRenderer));
		m.background.transform.localScale = new Vector3(20, 12, 0.1f);
	});

	/// <summary>The contact that the cable picture wires to each fuse, by the fuse's name.</summary>
	static Dictionary<GameObject, GameObject> Wiring(ColorFusesMainScript m)
	{
		int picture = m.cableBackground.renderer.material.mainTexture.name[6] - '1';
		return Enumerable.Range(0, 5).ToDictionary(i => m.fusesArray.First(f => f.name == m.slippersArray[i].name), i => m.contactPoints[Cables[picture][i]]);
	}

	static void Move(GameObject fuse, GameObject to) => Move(fuse, to.transform.position);

	static void Move(GameObject fuse, Vector3 to)
	{
		Kit.Drag(fuse, to, Kit.MainCamera);
		Host.Run(0.6f);
	}

	[Fact]
	public void ColorFusesEveryFuseOnItsWiredContactWins()
	{
		ColorFusesMainScript main = Fuses();
		int coins = Configuration.coins();

		foreach (var (fuse, contact) in Wiring(main)) Move(fuse, contact);
		Host.Run(1f);
		Won("ColorFuses", coins);
	}

	[Fact]
	public void ColorFusesDroppedElsewhereFliesBackAndDraggedOffLeavesTheContactEmpty()
	{
		ColorFusesMainScript main = Fuses();
		var wiring = Wiring(main);
		var (first, contact) = wiring.First();
		Vector3 slot = first.transform.position;

		Move(first, new Vector3(0, -4, 0));
		Assert.Equal(slot, first.transform.position);
		Move(first, contact);
		Assert.Equal(first, contact.GetComponent<ColorFuseContactScript>().connectedFuse);
		// Parked in the free slot, the fuse no longer counts for the contact it left.
		GameObject free = main.fusesSlots[5];
		Move(first, free);
		Assert.Equal(free, first.GetComponent<ColorFuseScript>().positionedIn);
		Assert.Null(contact.GetComponent<ColorFuseContactScript>().connectedFuse);
		foreach (var (fuse, to) in wiring.Skip(1)) Move(fuse, to);
		Host.Run(1f);
		Assert.Null(Popup);
	}

	// ---- Padlock ----

	static readonly float[] Homes = { 40, 100, 200 };

	PadlockMainScript Padlock() => Scene<PadlockMainScript>("Padlock", m =>
		m.cylinders = Enumerable.Range(0, 3).Select(i =>
		{
			GameObject wheel = Obj("wheel" + i, -3 + 3 * i, 0, 0, typeof(BoxCollider), typeof(PadlockCylinderBehavior));
			wheel.transform.localEulerAngles = new Vector3(0, 0, Homes[i]);
			return wheel;
		}).ToArray());

	/// <summary>Waits in fine frames until the wheel turns to the angle, then taps it.</summary>
	static void StopAt(GameObject wheel, float angle)
	{
		for (int i = 0; Mathf.Abs(Mathf.DeltaAngle(wheel.transform.localEulerAngles.z, angle)) >= 1.5f; i++)
		{
			Assert.True(i < 1000);
			Host.Step(1f / 256);
		}
		Tap(wheel);
	}

	static PadlockCylinderBehavior Wheel(PadlockMainScript m, int i) => m.cylinders[i].GetComponent<PadlockCylinderBehavior>();

	[Fact]
	public void PadlockEveryWheelStoppedHomeInOneStreakWins()
	{
		PadlockMainScript main = Padlock();
		int coins = Configuration.coins();

		StopAt(main.cylinders[0], Homes[0]);
		Assert.True(Wheel(main, 0).possitioned);
		Assert.Equal(Wheel(main, 1).initialSpeed * 1.1f, Wheel(main, 1).speed, 3);
		StopAt(main.cylinders[1], Homes[1]);
		StopAt(main.cylinders[2], Homes[2]);
		Host.Run(1.1f);

		// Each wheel has snapped to its own home angle.
		for (int i = 0; i < 3; i++) Assert.Equal(0f, Mathf.DeltaAngle(main.cylinders[i].transform.localEulerAngles.z, Homes[i]), 2);
		Won("Padlock", coins);
	}

	[Fact]
	public void PadlockAMissReleasesEveryWheel()
	{
		PadlockMainScript main = Padlock();
		StopAt(main.cylinders[0], Homes[0]);
		StopAt(main.cylinders[1], Homes[1] + 90);

		for (int i = 0; i < 3; i++)
		{
			Assert.False(Wheel(main, i).possitioned);
			Assert.Equal(Wheel(main, i).initialSpeed, Wheel(main, i).speed);
		}
		float angle = main.cylinders[0].transform.localEulerAngles.z;
		Host.Run(1.1f);
		Assert.NotEqual(angle, main.cylinders[0].transform.localEulerAngles.z);
		Assert.Null(Popup);
	}

	// ---- Pipes and Valves ----

	/// <summary>Three valves; the first sits a little under 0 in the scene, as a turned valve may.</summary>
	PipesAndValvesMain Pipes() => Scene<PipesAndValvesMain>("PipesAndValves", m => m.valves[0].transform.eulerAngles = new Vector3(0, 0, -0.4f));

	void Turn(GameObject valve, int times)
	{
		for (int t = 0; t < times; t++) { Tap(valve); Host.Run(0.4f); }
	}

	static int Steps(GameObject valve) => Mathf.RoundToInt(valve.transform.eulerAngles.z / 60) % 6;

	[Fact]
	public void PipesAndValvesEveryValveHomeWins()
	{
		PipesAndValvesMain main = Pipes();
		int coins = Configuration.coins();

		// The first stays a step off home until the last tap; the symmetric third one stops at 180.
		Turn(main.valves[0], (Steps(main.valves[0]) + 5) % 6);
		Turn(main.valves[2], (Steps(main.valves[2]) + 3) % 6);
		Turn(main.valves[1], Steps(main.valves[1]));
		Turn(main.valves[0], 1);

		Assert.Equal(180, Mathf.RoundToInt(main.valves[2].transform.eulerAngles.z));
		Won("PipesAndValves", coins);
	}

	[Fact]
	public void PipesAndValvesOnlyTheSymmetricValveMayRestAt180()
	{
		PipesAndValvesMain main = Pipes();
		Turn(main.valves[1], (Steps(main.valves[1]) + 5) % 6);
		Turn(main.valves[0], (Steps(main.valves[0]) + 3) % 6);
		Turn(main.valves[2], Steps(main.valves[2]));
		Turn(main.valves[1], 1);
		Assert.Null(Popup);

		Turn(main.valves[2], 1);
		Turn(main.valves[0], 3);
		Assert.Null(Popup);
		Turn(main.valves[2], 2);
		Assert.Equal(EndGamePopupType.Win, Popup.endGamePopupType);
	}

	// ---- Gears ----

	GearMainScript gears;
	GameObject[] sizeButtons;
	Camera thumbCam;

	static GameObject WheelPrefab(string name)
	{
		GameObject prefab = Host.Prefab(name, typeof(Rigidbody), typeof(MeshRenderer), typeof(AudioSource), typeof(GearWheelScript), typeof(GearColliderScript));
		Host.Child(prefab, name, typeof(SphereCollider)).GetComponent<SphereCollider>().isTrigger = true;
		GearWheelScript script = prefab.GetComponent<GearWheelScript>();
		script.rigid = prefab.rigidbody;
		script.render = prefab.renderer;
		return prefab;
	}

	/// <summary>The board under a wide main camera (its middle a little off the camera's axis), pegs at (0, 0)
	/// and (0, 10), the gears on either side, the size buttons under their own thumbnail camera.</summary>
	GearMainScript Gears() => gears = Scene<GearMainScript>("Gears1", m =>
	{
		Kit.MainCamera.orthographicSize = 20;
		m.background = Obj("Background", 4, 3, 20, typeof(BoxCollider), typeof(MeshRenderer));
		m.background.transform.localScale = new Vector3(80, 50, 1);
		m.holes = Obj("Holes", 0, 0, 16);
		Obj(m.holes, "peg0", 0, 0, 16);
		Obj(m.holes, "peg1", 0, 10, 16);
		m.startGear = Obj("wheelStart", -8, 0, 16, typeof(Rigidbody), typeof(SphereCollider), typeof(GearTorqueScript));
		m.finalGear = Obj("wheelFinal", 8, 0, 16, typeof(Rigidbody), typeof(SphereCollider), typeof(GearFinalWheelScript));
		m.finalGear.rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationZ;
		m.finalGear.GetComponent<GearFinalWheelScript>().mainScript = m;
		m.smallWheelPrefab = WheelPrefab("smallWheel");
		m.middleWheelPrefab = WheelPrefab("middleWheel");
		m.bigWheelPrefab = WheelPrefab("bigWheel");
		thumbCam = Obj("ThumbCam", 100, 0, -10, typeof(Camera)).GetComponent<Camera>();
		thumbCam.orthographic = true;
		GearThumbCamScript thumb = Obj("Thumbs", 100, 0, 0, typeof(GearThumbCamScript)).GetComponent<GearThumbCamScript>();
		thumb.mainScript = m;
		thumb.thumbCam = thumbCam;
		sizeButtons = new[] { 98f, 100f, 102f }.Select(x => Obj("sizeBtn", x, -4, 0, typeof(BoxCollider))).ToArray();
		(thumb.smallWheelBtn, thumb.mediumWheelBtn, thumb.bigWheelBtn) = (sizeButtons[0], sizeButtons[1], sizeButtons[2]);
	});

	/// <summary>A finger down on a size button (under the thumbnail camera), moved onto the board and lifted there.</summary>
	void NewWheel(int size, float x, float y)
	{
		Vector3 from = thumbCam.WorldToScreenPoint(sizeButtons[size].transform.position), to = Kit.MainCamera.WorldToScreenPoint(new Vector3(x, y, 20));
		Host.Drag(new Vector2(from.x, from.y), new Vector2(to.x, to.y));
	}

	[Fact]
	public void GearsAWheelOnThePegTurningTheFinalGearWins()
	{
		Gears();
		int coins = Configuration.coins();

		NewWheel(0, 1, 1);
		GameObject wheel = Assert.Single(gears.wheelsOnScene);
		Assert.Equal(new Vector3(0, 0, 16), wheel.transform.position);
		Assert.True(wheel.GetComponentInChildren<SphereCollider>().enabled);
		Assert.Equal(0, (int)(gears.finalGear.rigidbody.constraints & RigidbodyConstraints.FreezeRotationZ));

		// The engine's part: the chain is closed, so the start gear's torque turns the final gear. A jolt
		// that is gone at the second reading does not count.
		gears.finalGear.rigidbody.angularVelocity = new Vector3(0, 0, 2);
		Host.Step();
		gears.finalGear.rigidbody.angularVelocity = Vector3.zero;
		Host.Run(2.5f);
		Assert.Null(Popup);
		gears.finalGear.rigidbody.angularVelocity = new Vector3(0, 0, 2);
		Host.Run(2.5f);
		Won("Gears1", coins);
	}

	[Fact]
	public void GearsAWheelDroppedOffAPegOrOverlappingIsRemoved()
	{
		Gears();
		// The new wheel follows the finger on the board's plane.
		Vector3 from = thumbCam.WorldToScreenPoint(sizeButtons[2].transform.position), to = Kit.MainCamera.WorldToScreenPoint(new Vector3(20, -15, 20));
		Host.Touch(new Vector2(from.x, from.y), TouchPhase.Began);
		Host.Step();
		Host.Touch(new Vector2(to.x, to.y), TouchPhase.Moved, new Vector2(to.x - from.x, to.y - from.y));
		Host.Step();
		Assert.Equal(new Vector3(20, -15, 20), Host.Objects().Single(o => o.name == "wheel").transform.position);
		Host.Touch(new Vector2(to.x, to.y), TouchPhase.Ended);
		Host.Step();
		Host.Step();
		Assert.Empty(gears.wheelsOnScene);
		Assert.DoesNotContain(Host.Objects(), o => o.name == "wheel");

		NewWheel(1, 0, 9);
		GameObject wheel = Assert.Single(gears.wheelsOnScene);
		Assert.Equal(new Vector3(0, 10, 16), wheel.transform.position);
		// The engine reports the new wheel's teeth overlapping the final gear: the final gear is locked,
		// not the wheel.
		Host.Trigger(wheel, gears.finalGear.collider);
		Assert.Equal(RigidbodyConstraints.None, wheel.rigidbody.constraints);
		Assert.True(gears.finalGear.rigidbody.constraints.HasFlag(RigidbodyConstraints.FreezeAll));
		Host.Run(0.5f);
		Assert.Equal(1f, gears.errorSign.renderer.material.color.a, 2);
		Host.Step();
		Assert.Empty(gears.wheelsOnScene);
		Assert.False(wheel);
	}

	// ---- the time-out, in every puzzle ----

	[Fact]
	public void EveryPuzzleTimingOutShowsTheTimeFailPopup()
	{
		var puzzles = new (string id, Action build)[]
		{
			("BallDrop2", () => BallDrop("BallDrop2")), ("ColorBulbs", () => Bulbs()), ("ColorFuses", () => Fuses()), ("Padlock", () => Padlock()),
			("PipesAndValves", () => Pipes()), ("Gears1", () => Gears()),
		};
		foreach (var (id, build) in puzzles)
		{
			Host.Reset();
			build();
			int coins = Configuration.coins();
			Host.Run((int)((Hashtable)PuzzleData.PUZZLE_DATA[id])["timeLimit"] - 1, 0.25f);
			Assert.Null(Popup);
			Host.Run(2f, 0.25f);

			Assert.Equal(EndGamePopupType.TimeFail, Assert.Single(UnityEngine.Object.FindObjectsOfType<EndGamePopup>()).endGamePopupType);
			Assert.Equal(0, Popup.result);
			Assert.Equal(coins, Configuration.coins());
			Assert.Equal(0, Configuration.resultForPuzzle(id));
		}
	}
}
