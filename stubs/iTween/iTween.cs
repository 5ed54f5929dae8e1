// Stand-in for the iTween tween library: each tween is an "iTween" component on the tweened object that
// moves a value over the frames (Time.deltaTime) with an easing curve, then sends its callbacks by message.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Scale, Rotate, Color, Value, ShakePosition, ShakeRotation, PunchScale }

	/// <summary>Something whose colour a colour tween drives, with the colours it goes between.</summary>
	class ColorSlot
	{
		public Func<Color> get;
		public Action<Color> set;
		public Color from, to;
	}

	static readonly string[] axisKeys = { "x", "y", "z" };
	static readonly string[] channelKeys = { "r", "g", "b", "a" };
	static GameObject cameraFade;

	Kind kind;
	Hashtable options;
	bool configured, prepared, begun, finished, forward = true;
	bool local, fadeOnly, children = true;
	float time, delay, waiting, elapsed;
	Func<float, float> ease;
	string loop;
	// Transform tweens: the values gone between, the axes given, a path's points and lengths.
	Vector3 from, to;
	bool[] axes = new bool[3];
	Vector3[] path;
	float[] lengths;
	Quaternion startRotation;
	// Colour and value tweens.
	List<ColorSlot> slots;
	object valueFrom, valueTo;

	// ---- the library's calls ----

	/// <summary>Builds an option table from name, value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		// An odd argument count drops the last argument in this stub, while iTween itself logs an
		// error and returns null from Hash when the count is odd.
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move, false, false);
	public static void MoveFrom(GameObject target, Hashtable args) => Launch(target, args, Kind.Move, true, false);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale, false, false);
	public static void ScaleFrom(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale, true, false);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate, false, false);
	public static void RotateFrom(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate, true, false);
	public static void ColorTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Color, false, false);
	public static void FadeTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Color, false, true);
	public static void FadeFrom(GameObject target, Hashtable args) => Launch(target, args, Kind.Color, true, true);
	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Value, false, false);
	public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, args, Kind.ShakePosition, false, false);
	public static void ShakeRotation(GameObject target, Hashtable args) => Launch(target, args, Kind.ShakeRotation, false, false);
	public static void PunchScale(GameObject target, Hashtable args) => Launch(target, args, Kind.PunchScale, false, false);

	/// <summary>Removes the tweens on the object; their values stay where they are and no callback is sent.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Halt();
	}

	/// <summary>The full-screen fade object: a GUITexture, black and fully transparent, made once.</summary>
	public static GameObject CameraFadeAdd()
	{
		if (cameraFade != null) return cameraFade;
		cameraFade = new GameObject("iTween Camera Fade");
		GUITexture texture = cameraFade.AddComponent<GUITexture>();
		texture.color = new Color(0f, 0f, 0f, 0f);
		return cameraFade;
	}

	/// <summary>Tweens the fade object's alpha to "amount" (made first if there is none yet).</summary>
	public static void CameraFadeTo(Hashtable args)
	{
		iTween tween = Launch(CameraFadeAdd(), args, Kind.Color, false, true);
		tween.children = false;
	}

	static iTween Launch(GameObject target, Hashtable args, Kind kind, bool reverse, bool fadeOnly)
	{
		if (target == null) throw new ArgumentNullException(nameof(target));
		iTween tween = target.AddComponent<iTween>();
		tween.Setup(kind, args ?? new Hashtable(), reverse, fadeOnly);
		return tween;
	}

	// ---- set-up ----

	void Setup(Kind kind, Hashtable args, bool reverse, bool fadeOnly)
	{
		this.kind = kind;
		this.fadeOnly = fadeOnly;
		options = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args) options[e.Key.ToString()] = e.Value;
		// Only "time" sets the length here. iTween also accepts "speed" in place of "time", and
		// this stub ignores it.
		time = options.ContainsKey("time") ? Number(options["time"]) : 1f;
		waiting = delay = options.ContainsKey("delay") ? Number(options["delay"]) : 0f;
		local = options.ContainsKey("islocal") && Flag(options["islocal"]);
		if (options.ContainsKey("includechildren")) children = Flag(options["includechildren"]);
		loop = (options["looptype"] as string ?? "none").ToLowerInvariant();
		ease = Easing(options["easetype"] as string);
		configured = true;
		// The From variants put the object at the given values at once and tween back.
		if (reverse || kind == Kind.Value) Prepare(reverse);
	}

	/// <summary>Reads the values to go between; a To tween does it when it begins, after its delay.</summary>
	void Prepare(bool reverse)
	{
		prepared = true;
		Transform t = transform;
		switch (kind)
		{
			case Kind.Move:
				Vector3 position = local ? t.localPosition : t.position;
				// Only a Vector3[] path is followed in this stub. iTween also takes a Transform[]
				// path, which here counts as no path, so the move goes to the "position" and axis
				// options instead.
				if (options["path"] is Vector3[] nodes && nodes.Length > 0) { PreparePath(position, nodes); return; }
				Between(position, Given("position", position), reverse);
				if (reverse) Place(from);
				break;
			case Kind.Scale:
				Between(t.localScale, Given("scale", t.localScale), reverse);
				if (reverse) Place(from);
				break;
			case Kind.Rotate:
				Vector3 angles = local ? t.localEulerAngles : t.eulerAngles;
				Vector3 given = Given("rotation", angles);
				Vector3 start = reverse ? given : angles, end = reverse ? angles : given;
				from = start;
				// Each angle turns the short way round to its target.
				for (int i = 0; i < 3; i++) to[i] = start[i] + Mathf.DeltaAngle(start[i], end[i]);
				if (reverse) Place(from);
				break;
			case Kind.Color:
				PrepareColors(reverse);
				break;
			case Kind.Value:
				valueFrom = Plain(options["from"]);
				valueTo = Plain(options["to"]);
				break;
			case Kind.ShakePosition:
				from = local ? t.localPosition : t.position;
				to = Given("amount", Vector3.zero);
				break;
			case Kind.ShakeRotation:
				startRotation = local ? t.localRotation : t.rotation;
				from = local ? t.localEulerAngles : t.eulerAngles;
				to = Given("amount", Vector3.zero);
				break;
			case Kind.PunchScale:
				from = t.localScale;
				to = Given("amount", Vector3.zero);
				break;
		}
	}

	/// <summary>The vector option, or the current value with the "x", "y", "z" options put in; notes the axes given.</summary>
	Vector3 Given(string whole, Vector3 current)
	{
		Vector3 v = current;
		if (options[whole] is Vector3 w) { v = w; axes[0] = axes[1] = axes[2] = true; }
		for (int i = 0; i < 3; i++)
			if (options.ContainsKey(axisKeys[i])) { v[i] = Number(options[axisKeys[i]]); axes[i] = true; }
		return v;
	}

	void Between(Vector3 current, Vector3 given, bool reverse)
	{
		from = reverse ? given : current;
		to = reverse ? current : given;
	}

	void PreparePath(Vector3 position, Vector3[] nodes)
	{
		bool moveToPath = !options.ContainsKey("movetopath") || Flag(options["movetopath"]);
		List<Vector3> points = new List<Vector3>();
		if (moveToPath && position != nodes[0]) points.Add(position);
		points.AddRange(nodes);
		path = points.ToArray();
		lengths = new float[path.Length];
		for (int i = 1; i < path.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(path[i - 1], path[i]);
		axes[0] = axes[1] = axes[2] = true;
	}

	void PrepareColors(bool reverse)
	{
		slots = new List<ColorSlot>();
		GameObject[] targets = children ? Array.ConvertAll(GetComponentsInChildren<Transform>(true), x => x.gameObject) : new[] { gameObject };
		foreach (GameObject go in targets)
			foreach (Component c in go.GetComponents<Component>()) AddSlot(c);
		float?[] channels = new float?[4];
		if (fadeOnly) channels[3] = Number(options.ContainsKey("alpha") ? options["alpha"] : options["amount"]);
		else
		{
			if (options["color"] is Color c) { channels[0] = c.r; channels[1] = c.g; channels[2] = c.b; channels[3] = c.a; }
			for (int i = 0; i < 4; i++)
				if (options.ContainsKey(channelKeys[i])) channels[i] = Number(options[channelKeys[i]]);
		}
		foreach (ColorSlot slot in slots)
		{
			Color current = slot.get(), given = current;
			if (channels[0].HasValue) given.r = channels[0].Value;
			if (channels[1].HasValue) given.g = channels[1].Value;
			if (channels[2].HasValue) given.b = channels[2].Value;
			if (channels[3].HasValue) given.a = channels[3].Value;
			slot.from = reverse ? given : current;
			slot.to = reverse ? current : given;
			if (reverse) slot.set(slot.from);
		}
	}

	void AddSlot(Component c)
	{
		switch (c)
		{
			case GUITexture g: slots.Add(new ColorSlot { get = () => g.color, set = v => g.color = v }); break;
			case GUIText g: slots.Add(new ColorSlot { get = () => g.color, set = v => g.color = v }); break;
			case SpriteRenderer s: slots.Add(new ColorSlot { get = () => s.color, set = v => s.color = v }); break;
			case Renderer r: slots.Add(new ColorSlot { get = () => r.material.color, set = v => r.material.color = v }); break;
			case Light l: slots.Add(new ColorSlot { get = () => l.color, set = v => l.color = v }); break;
			case UnityEngine.UI.Graphic g: slots.Add(new ColorSlot { get = () => g.color, set = v => g.color = v }); break;
		}
	}

	// ---- the frames ----

	void Update()
	{
		if (!configured) { Destroy(this); return; }	// a copy made by Instantiate carries no tween
		if (finished) return;
		// This stub always scales by Time.deltaTime and reads no "ignoretimescale" option, unlike
		// iTween, which can run on real time when that option is set.
		float dt = Time.deltaTime;
		if (waiting > 0f)
		{
			waiting -= dt;
			if (waiting > 1e-4f) return;
			dt = Math.Max(-waiting, 0f);
			waiting = 0f;
		}
		if (!begun)
		{
			begun = true;
			if (!prepared) Prepare(false);
			Send("onstart", null);
			if (finished) return;
		}
		elapsed += dt;
		bool end = elapsed >= time - 1e-4f;
		float progress = end ? 1f : elapsed / time;
		object value = Apply(forward ? progress : 1f - progress);
		Send("onupdate", value);
		if (!end || finished) return;
		if (loop == "loop" || loop == "pingpong")
		{
			elapsed = 0f;
			waiting = delay;
			if (loop == "pingpong") forward = !forward;
			return;
		}
		finished = true;
		Destroy(this);
		Send("oncomplete", null);
	}

	/// <summary>Puts the object at the point of the tween (0..1 of its time); returns a ValueTo's value.</summary>
	object Apply(float progress)
	{
		float p = ease(progress);
		Transform t = transform;
		switch (kind)
		{
			case Kind.Move:
				if (path != null) Place(PathPoint(p)); else Place(Mix(from, to, p));
				break;
			case Kind.Scale:
				Place(Mix(from, to, p));
				break;
			case Kind.Rotate:
				if (axes[0] || axes[1] || axes[2]) Place(Mix(from, to, p));
				break;
			case Kind.Color:
				foreach (ColorSlot s in slots)
					s.set(new Color(Mix(s.from.r, s.to.r, p), Mix(s.from.g, s.to.g, p), Mix(s.from.b, s.to.b, p), Mix(s.from.a, s.to.a, p)));
				break;
			case Kind.Value:
				return MixValue(p);
			case Kind.ShakePosition:
				// Random offsets within the amount that die away, ending at the start.
				Vector3 offset = progress >= 1f ? Vector3.zero : Vector3.Scale(RandomUnit(), to) * (1f - progress);
				if (local) t.localPosition = from + offset; else t.position = from + offset;
				break;
			case Kind.ShakeRotation:
				if (progress >= 1f) { if (local) t.localRotation = startRotation; else t.rotation = startRotation; break; }
				Vector3 turn = from + Vector3.Scale(RandomUnit(), to) * (1f - progress);
				if (local) t.localEulerAngles = turn; else t.eulerAngles = turn;
				break;
			case Kind.PunchScale:
				// A jump out by the amount that swings back and settles at the start.
				float swing = progress >= 1f ? 0f : Mathf.Sin(progress * Mathf.PI * 3f) * (1f - progress) * 1.2f;
				t.localScale = from + to * swing;
				break;
		}
		return null;
	}

	/// <summary>Writes a transform tween's vector (only the axes given, for moves and scales).</summary>
	void Place(Vector3 v)
	{
		Transform t = transform;
		switch (kind)
		{
			case Kind.Move:
				Vector3 p = local ? t.localPosition : t.position;
				for (int i = 0; i < 3; i++) if (axes[i]) p[i] = v[i];
				if (local) t.localPosition = p; else t.position = p;
				break;
			case Kind.Scale:
				Vector3 s = t.localScale;
				for (int i = 0; i < 3; i++) if (axes[i]) s[i] = v[i];
				t.localScale = s;
				break;
			case Kind.Rotate:
				if (local) t.localEulerAngles = v; else t.eulerAngles = v;
				break;
		}
	}

	Vector3 PathPoint(float p)
	{
		if (p >= 1f) return path[path.Length - 1];
		float total = lengths[lengths.Length - 1], along = Mathf.Clamp01(p) * total;
		if (total <= 0f) return path[0];
		int i = 1;
		while (i < path.Length - 1 && lengths[i] < along) i++;
		float span = lengths[i] - lengths[i - 1];
		return Mix(path[i - 1], path[i], span <= 0f ? 1f : (along - lengths[i - 1]) / span);
	}

	object MixValue(float p)
	{
		switch (valueFrom)
		{
			case Vector3 a when valueTo is Vector3 b: return Mix(a, b, p);
			case Vector2 a when valueTo is Vector2 b: return (Vector2)Mix(a, b, p);
			case Color a when valueTo is Color b: return new Color(Mix(a.r, b.r, p), Mix(a.g, b.g, p), Mix(a.b, b.b, p), Mix(a.a, b.a, p));
			// A Rect reaches Number here, where Convert.ToSingle throws, unlike iTween, whose
			// ValueTo also tweens Rect values.
			default: return Mix(Number(valueFrom), Number(valueTo), p);
		}
	}

	void Halt()
	{
		finished = true;
		Destroy(this);
	}

	// ---- callbacks ----

	/// <summary>Sends onstart, onupdate or oncomplete to its target (default: the tweened object), with
	/// its params if given; a ValueTo's onupdate gets the value, in the type the handler takes.</summary>
	void Send(string callback, object value)
	{
		if (!(options[callback] is string method) || method.Length == 0) return;
		object targetOption = options[callback + "target"];
		GameObject target = targetOption as GameObject ?? (targetOption as Component)?.gameObject ?? gameObject;
		if (value != null) target.SendMessage(method, Fit(value, HandlerType(target, method)), SendMessageOptions.DontRequireReceiver);
		else if (options.ContainsKey(callback + "params")) target.SendMessage(method, options[callback + "params"], SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	static Type HandlerType(GameObject target, string method)
	{
		const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
			for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(all))
					if (m.Name == method && m.GetParameters().Length == 1) return m.GetParameters()[0].ParameterType;
		return null;
	}

	static object Fit(object value, Type type)
	{
		if (type == null || type.IsInstanceOfType(value)) return value;
		if (value is float f)
		{
			if (type == typeof(int)) return (int)Math.Round(f, MidpointRounding.AwayFromZero);
			if (typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(f, type, CultureInfo.InvariantCulture);
		}
		if (value is Vector3 v && type == typeof(Vector2)) return (Vector2)v;
		return value;
	}

	// ---- easing ----

	/// <summary>The named curve ("linear", "easeIn/Out/InOut" + Quad, Cubic, Quart, Quint, Sine, Expo,
	/// Circ, Bounce, Back); easeOutExpo when the name is missing or unknown.</summary>
	static Func<float, float> Easing(string name)
	{
		string s = (name ?? "").ToLowerInvariant();
		if (s == "linear") return p => p;
		string shape = s.StartsWith("easeinout") ? s.Substring(9) : s.StartsWith("easein") ? s.Substring(6) : s.StartsWith("easeout") ? s.Substring(7) : "";
		Func<float, float> curve = shape switch
		{
			"quad" => p => p * p,
			"cubic" => p => p * p * p,
			"quart" => p => p * p * p * p,
			"quint" => p => p * p * p * p * p,
			"sine" => p => 1f - Mathf.Cos(p * Mathf.PI / 2f),
			"expo" => p => p <= 0f ? 0f : Mathf.Pow(2f, 10f * (p - 1f)),
			"circ" => p => 1f - Mathf.Sqrt(1f - p * p),
			"bounce" => p => 1f - BounceOut(1f - p),
			"back" => p => p * p * (2.70158f * p - 1.70158f),
			_ => null,
		};
		Func<float, float> shaped;
		if (curve == null) shaped = p => 1f - Mathf.Pow(2f, -10f * p);
		else if (s.StartsWith("easeinout")) shaped = p => p < 0.5f ? curve(2f * p) / 2f : 1f - curve(2f - 2f * p) / 2f;
		else if (s.StartsWith("easein")) shaped = curve;
		else shaped = p => 1f - curve(1f - p);
		return p => p <= 0f ? 0f : p >= 1f ? 1f : shaped(p);
	}

	static float BounceOut(float p)
	{
		const float n = 7.5625f, d = 2.75f;
		if (p < 1f / d) return n * p * p;
		if (p < 2f / d) { p -= 1.5f / d; return n * p * p + 0.75f; }
		if (p < 2.5f / d) { p -= 2.25f / d; return n * p * p + 0.9375f; }
		p -= 2.625f / d;
		return n * p * p + 0.984375f;
	}

	// ---- small helpers ----

	static float Mix(float a, float b, float p) => p >= 1f ? b : p <= 0f ? a : a + (b - a) * p;
	static Vector3 Mix(Vector3 a, Vector3 b, float p) => new Vector3(Mix(a.x, b.x, p), Mix(a.y, b.y, p), Mix(a.z, b.z, p));
	static Vector3 RandomUnit() => new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
	static float Number(object o) => o == null ? 0f : Convert.ToSingle(o, CultureInfo.InvariantCulture);
	static bool Flag(object o) => o is bool b ? b : Convert.ToBoolean(o, CultureInfo.InvariantCulture);
	static object Plain(object o) => o is Vector3 || o is Vector2 || o is Color ? o : Number(o);
}
