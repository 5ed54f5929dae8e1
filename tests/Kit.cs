using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what a scene or prefab would hold (the engine's part), and drives input.
/// Objects are built inactive, wired, then switched on, so that Awake sees the wired fields as it
/// would in a loaded scene.
/// </summary>
public static class Kit
{
	public static Camera MainCamera, HudCam;

	/// <summary>The start-up job: catalogues and strings loaded from data/ (the loader object stays alive).</summary>
	public static void Catalogues() => StartUp.Run("");

	static Camera Cam(string name, string tag)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(0, 0, -10);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		return cam;
	}

	/// <summary>The main camera and the "HudCam", both orthographic at z -10 looking along +z.</summary>
	public static void Cameras()
	{
		MainCamera = Cam("Main Camera", "MainCamera");
		HudCam = Cam("HudCam", "Untagged");
	}

	/// <summary>The objects every scene relies on: input, interaction, ads, scores, fonts, fader and popups.</summary>
	public static void Services()
	{
		Live("Input", typeof(CursorUtils), typeof(InteractionUtils));
		Live("Services", typeof(HeyzapOperations), typeof(AchievementsAndScoresOperations));
		Live("FontLocalizer", typeof(FontLocalizer));
		Live("BlackFader", typeof(BlackFader));
		Popups();
	}

	public static PopupManager Popups()
	{
		GameObject go = Build("PopupManager", typeof(PopupManager));
		PopupManager pm = go.GetComponent<PopupManager>();
		pm.messagePrefab = Prefab("MessagePopup", typeof(MessagePopup));
		pm.messageYesNoPrefab = Prefab("YesNoPopup", typeof(YesNoPopup));
		pm.endGamePopupPrefab = Prefab("EndGamePopup", typeof(EndGamePopup));
		pm.endGamePopupSlidePrefab = Prefab("EndGamePopupSlide", typeof(EndGamePopupSlide));
		go.SetActive(true);
		return pm;
	}

	/// <summary>The in-puzzle HUD: GameHudScript with its Clock on one object, its pause menu prefab.</summary>
	public static GameHudScript Hud()
	{
		GameObject go = Build("Hud", typeof(GameHudScript), typeof(Clock));
		go.transform.position = new Vector3(0, 4, 0);
		go.GetComponent<GameHudScript>().PauseMenuPrefab = Prefab("PauseMenu", typeof(PauseMenu));
		go.SetActive(true);
		return go.GetComponent<GameHudScript>();
	}

	public static GameBackgroundEffect Background() => Live("Background", typeof(GameBackgroundEffect)).GetComponent<GameBackgroundEffect>();

	/// <summary>The sun's path, which the background's sun follows over the time limit: (-5, 0, 0) up to (0, 3, 0), down to (5, 0, 0).</summary>
	public static void SunPath()
	{
		GameObject path = Build("SunAnimPath", typeof(iTweenPath));
		path.GetComponent<iTweenPath>().pathName = "SunAnimPath";
		path.GetComponent<iTweenPath>().nodes = new[] { new Vector3(-5, 0, 0), new Vector3(0, 3, 0), new Vector3(5, 0, 0) };
		path.SetActive(true);
	}

	/// <summary>The preview popup prefab: a canvas with the tabs (images), screens and buttons (uGUI buttons).</summary>
	public static GameObject PreviewPrefab()
	{
		GameObject go = Prefab("PuzzlePreviewPopup", typeof(PuzzlePreviewPopup), typeof(Canvas));
		PuzzlePreviewPopup p = go.GetComponent<PuzzlePreviewPopup>();
		foreach (GameObject tab in new[] { p.InfoTab, p.GoalsTab }) tab.AddComponent<Image>();
		foreach (GameObject b in new[] { p.BuyButton, p.UnlockButton, p.PlayButton, p.CloseButton }) b.AddComponent<Button>();
		return go;
	}

	/// <summary>Everything a puzzle scene holds besides the puzzle itself.</summary>
	public static void PuzzleScene()
	{
		Catalogues();
		Cameras();
		Services();
	}

	// ---- building ----

	/// <summary>An inactive object with the components (and an AudioSource), every empty field wired.</summary>
	public static GameObject Build(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		Fill(go, components);
		return go;
	}

	public static GameObject Live(string name, params Type[] components)
	{
		GameObject go = Build(name, components);
		go.SetActive(true);
		return go;
	}

	/// <summary>A prefab (an asset outside the scene) with the components, every empty field wired.</summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = Host.Prefab(name);
		Fill(go, components);
		return go;
	}

	static void Fill(GameObject go, Type[] components)
	{
		foreach (Type t in components) go.AddComponent(t);
		if (go.GetComponent<AudioSource>() == null) go.AddComponent<AudioSource>();
		foreach (Type t in components) Wire(go.GetComponent(t));
	}

	/// <summary>Fills each empty public field of an engine type with what a scene would give it: a child
	/// button (collider, renderer, audio) for a GameObject, a child with the component for a component,
	/// a plain asset for a material, font, texture or clip, an empty prefab for a field named "…Prefab".</summary>
	public static void Wire(Component script)
	{
		GameObject go = script.gameObject;
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(script) is object current && !(current is Array a && a.Length == 0)) continue;
			object value = Make(go, f.FieldType, f.Name);
			if (value != null) f.SetValue(script, value);
		}
	}

	static object Make(GameObject parent, Type type, string name)
	{
		if (type == typeof(GameObject))
			return name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 ? Host.Prefab(name, typeof(BoxCollider)) : Button(parent, name);
		if (type == typeof(GameObject[]))
			return new[] { Button(parent, name + "0"), Button(parent, name + "1"), Button(parent, name + "2") };
		if (type == typeof(Camera)) return name.IndexOf("hud", StringComparison.OrdinalIgnoreCase) >= 0 || MainCamera == null ? HudCam : MainCamera;
		if (type == typeof(Material)) return new Material { name = name };
		if (type == typeof(Font)) return new Font { name = name };
		if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
		if (type == typeof(Sprite)) return new Sprite { name = name };
		if (type == typeof(AudioClip)) return new AudioClip { name = name };
		if (type == typeof(TextAsset)) return Host.Text(name, "");
		if (type == typeof(Transform)) return Child(parent, name).transform;
		if (type == typeof(RectTransform)) return Child(parent, name, typeof(RectTransform)).transform;
		if (typeof(Component).IsAssignableFrom(type) && (type.Namespace ?? "").StartsWith("UnityEngine"))
			return Child(parent, name, type).GetComponent(type);
		return null;
	}

	static int placed;

	/// <summary>Each test places its wired children from the same first spot.</summary>
	public static void Reset() { placed = 0; MainCamera = HudCam = null; }

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = Host.Child(parent, name);
		child.transform.localPosition = new Vector3(-6 + 1.5f * (placed++ % 9), -3 + 1.5f * (placed / 9 % 5), 0);
		foreach (Type t in components) if (child.GetComponent(t) == null) child.AddComponent(t);
		return child;
	}

	/// <summary>A tappable child: collider, renderer and audio source.</summary>
	public static GameObject Button(GameObject parent, string name) =>
		Child(parent, name, typeof(BoxCollider), typeof(MeshRenderer), typeof(AudioSource));

	// ---- input ----

	/// <summary>A finger down on the object, as seen by the camera (the HUD camera by default), and up again.</summary>
	public static void Tap(GameObject target, Camera cam = null)
	{
		Vector3 p = (cam ?? HudCam).WorldToScreenPoint(target.transform.position);
		Host.Tap(new Vector2(p.x, p.y));
	}

	/// <summary>Drags from one object's place on screen to a world point, as seen by the camera.</summary>
	public static void Drag(GameObject from, Vector3 toWorld, Camera cam, int frames = 10)
	{
		Vector3 a = cam.WorldToScreenPoint(from.transform.position), b = cam.WorldToScreenPoint(toWorld);
		Host.Drag(new Vector2(a.x, a.y), new Vector2(b.x, b.y), frames);
	}

	public static void Escape()
	{
		Host.Key(KeyCode.Escape);
		Host.Step();
	}
}
