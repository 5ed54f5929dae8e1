// Stand-in for the engine's rendering types. Nothing is drawn: Renderer, Material, Shader, textures,
// TextMesh, GUITexture, GUIText, Font, Sprite, Light, Animation and the particle types hold data only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TransparencySortMode { Default, Perspective, Orthographic }

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Texture : Object
	{
		public int width { get; protected set; } = 2;
		public int height { get; protected set; } = 2;
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void Apply() { }
		public bool LoadImage(byte[] data) => data != null;
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;
		public int renderQueue = 2000;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; renderQueue = source.renderQueue; name = source.name; }
		public Material() { }

		public void SetTextureOffset(string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; else offsets[property] = offset; }
		public Vector2 GetTextureOffset(string property) => property == "_MainTex" ? mainTextureOffset : offsets.TryGetValue(property, out Vector2 v) ? v : Vector2.zero;
		public void SetColor(string property, Color c) { if (property == "_Color") color = c; else colors[property] = c; }
		public Color GetColor(string property) => property == "_Color" ? color : colors.TryGetValue(property, out Color c) ? c : Color.white;
	}

	public class Renderer : Component
	{
		Material shared;
		bool ownsMaterial;
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public bool castShadows, receiveShadows;
		/// <summary>The mesh's own box, in local space; the world bounds follow the transform.</summary>
		public Bounds localBounds = new Bounds(Vector3.zero, Vector3.one);

		/// <summary>The renderer's own copy of its material, made on first use as the engine does.</summary>
		public Material material
		{
			get
			{
				if (!ownsMaterial) { shared = shared == null ? new Material() : new Material(shared); ownsMaterial = true; }
				return shared;
			}
			set { shared = value; ownsMaterial = false; }
		}
		public Material sharedMaterial { get => shared; set { shared = value; ownsMaterial = false; } }
		public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
		public Material[] sharedMaterials { get => new[] { shared }; set => shared = value.Length > 0 ? value[0] : null; }
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public Bounds bounds => Physics.WorldBounds(transform, localBounds);
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetVertexCount(int count) => Array.Resize(ref positions, count);
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
		public bool useWorldSpace = true;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Bounds bounds;
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			bounds = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) bounds.Encapsulate(v);
		}
		public void RecalculateNormals() { }
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
	}
	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
		public Mesh sharedMesh { get => mesh; set => mesh = value; }
	}

	public class Font : Object
	{
		public Material material = new Material();
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	/// <summary>3D text; its renderer's bounds grow with the text's length.</summary>
	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		string content = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public float characterSize = 1f;
		public float lineSpacing = 1f;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Color color = Color.white;
		public bool richText = true;
		public string text
		{
			get => content;
			set
			{
				content = value ?? "";
				Renderer r = GetComponent<Renderer>();
				if (r != null) r.localBounds = new Bounds(Vector3.zero, new Vector3(Math.Max(content.Length, 1) * 0.5f * characterSize, characterSize, 0.01f));
			}
		}
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material = new Material();
		public Font font;
		public int fontSize;
		public Color color = Color.white;
		public TextAnchor anchor;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	/// <summary>The play settings of one clip of an Animation.</summary>
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f, weight = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		public float length => clip != null ? clip.length : 1f;
		public float normalizedTime { get => time / length; set => time = value * length; }
	}

	/// <summary>Plays named clips: the play state only, no curves are sampled.</summary>
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public void AddClip(AnimationClip clip, string name) => states[name] = new AnimationState { name = name, clip = clip };
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		string playing;
		public bool isPlaying => playing != null;
		public bool IsPlaying(string name) => playing == name;
		public string playingClip => playing;
		public bool Play() { playing = clip != null ? clip.name : "default"; return true; }
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation) => playing = animation;
		public void Stop() => playing = null;
		public void Stop(string name) { if (playing == name) playing = null; }
		public System.Collections.IEnumerator GetEnumerator() { yield break; }
	}

	/// <summary>A particle system: its play state and the number of particles asked for.</summary>
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public bool isStopped => !isPlaying && !isPaused;
		public int particleCount { get; private set; }
		public bool enableEmission = true;
		public bool loop = true;
		public Color startColor = Color.white;
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float time;
		public bool playOnAwake = true;
		public void Play() { isPlaying = true; isPaused = false; }
		public void Play(bool withChildren) => Play();
		public void Stop() { isPlaying = false; isPaused = false; }
		public void Stop(bool withChildren) => Stop();
		public void Pause() { isPaused = true; isPlaying = false; }
		public void Clear() => particleCount = 0;
		public void Emit(int count) => particleCount += count;
		public void Simulate(float t) { }
	}

	/// <summary>The legacy particle emitter: counts what it is asked to emit.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission, maxEmission;
		public int particleCount { get; private set; }
		public bool enabled = true;
		public void Emit() => particleCount += (int)Math.Max(1, minEmission);
		public void Emit(int count) => particleCount += count;
		public void ClearParticles() => particleCount = 0;
	}
}
