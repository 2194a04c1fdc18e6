// Stand-in for Unity's built-in components (renderers, text, audio, camera, colliders, bodies,
// animation). They keep their state for the game's scripts to read; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 1, height = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// The format, mipmap and linear arguments are ignored; only the size is kept.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height) { }
		/// <summary>
		/// Stores nothing, where Unity keeps the colours for Apply to upload.
		/// </summary>
		public void SetPixels32(Color32[] colors) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public int anisoLevel;
		public FilterMode filterMode;
		public RenderTextureFormat format;
		public bool isCubemap, isPowerOfTwo, useMipMap;
		public float mipMapBias;
		public TextureWrapMode wrapMode;
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public bool Create() { return true; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Renderer : Component
	{
		internal bool seen;
		public bool enabled = true;
		Material own = new Material();
		public Material material { get { return own; } set { own = value == null ? null : new Material(value); } }

		/// <summary>A text's box grows by a tenth of a unit per character of its longest line.</summary>
		public Bounds bounds
		{
			get
			{
				TextMesh t = GetComponent<TextMesh>();
				float w = t == null || t.text == null ? 1 : t.text.Split('\n').Max(l => l.Length) * 0.1f;
				return new Bounds(transform.position, new Vector3(w, 1, 0));
			}
		}
	}
	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector2[] uv = new Vector2[4];
	}
	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Font : Object
	{
		public Material material = new Material();
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Font font;
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1;
		bool playing;
		/// <summary>How many times Play was called.</summary>
		public int plays;
		/// <summary>
		/// Stays true after Play until Pause or Stop, since no clip runs out here as it does in
		/// Unity.
		/// </summary>
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; plays++; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main
		{
			get
			{
				GameObject go = Player.Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == "MainCamera" && o.camera != null);
				return go == null ? null : go.camera;
			}
		}
		/// <summary>One screen pixel is one world unit; rays go from the camera's depth along +z.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x, position.y, transform.position.z + position.z); }
		public Vector3 WorldToScreenPoint(Vector3 position) { return new Vector3(position.x, position.y, position.z - transform.position.z); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// The box ignores the transform's rotation, which Unity's world-space bounds take in.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.localScale)); } }
	}
	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		bool sleeping;
		public void Sleep() { sleeping = true; velocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }

		internal void Step(float dt)
		{
			if (sleeping) return;
			// Gravity is a fixed -9.81 on y rather than Physics.gravity, and nothing collides.
			if (useGravity) velocity += new Vector3(0, -9.81f, 0) * dt;
			transform.position += velocity * dt;
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>The clip playing now.</summary>
		public string current = "";
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		/// <summary>
		/// Records "Take 001" whatever the component's default clip is, where Unity plays that
		/// default clip.
		/// </summary>
		public bool Play() { current = "Take 001"; return true; }
		public void CrossFade(string animation) { current = animation; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public void Emit(int count) { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum RenderTextureFormat { ARGB32, Depth, ARGBHalf, ARGBFloat = 11 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGBA = 4 }
}
