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

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;
		public int renderQueue = 2000;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; renderQueue = source.renderQueue; name = source.name; }
		public Material() { }
	}

	public class Renderer : Component
	{
		Material shared;
		bool ownsMaterial;
		public bool enabled = true;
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
		public Bounds bounds => Physics.WorldBounds(transform, localBounds);
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Font : Object { }

	public class Sprite : Object { }

	/// <summary>3D text; its renderer's bounds grow with the text's length.</summary>
	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		string content = "";
		public Font font;
		public float characterSize = 1f;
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
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	/// <summary>The play settings of one clip of an Animation; every clip lasts one second.</summary>
	public class AnimationState
	{
		public float time, speed = 1f;
		public float length => 1f;
	}

	/// <summary>Named clips' settings; nothing is played, no curves are sampled.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play() => true;
	}

	/// <summary>A particle system: its play state.</summary>
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	/// <summary>The legacy particle emitter: counts what it is asked to emit.</summary>
	public class ParticleEmitter : Component
	{
		public float minEmission;
		public int particleCount { get; private set; }
		public void Emit() => particleCount += (int)Math.Max(1, minEmission);
	}
}
