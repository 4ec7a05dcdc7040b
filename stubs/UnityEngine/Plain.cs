// Stand-in for Unity's rendering, audio, animation and immediate-mode GUI, kept plain: state is kept,
// nothing is drawn or played. GUI.Button is true when the pointer is released inside its rect;
// sliders and fields return what they were given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { public TextureWrapMode wrapMode; }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture2D : Texture
	{
		private readonly Color[] pixels;
		public int width { get; }
		public int height { get; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void Apply() { }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Material() { }
		public Material(Material source) { if (source != null) { colors = new Dictionary<string, Color>(source.colors); mainTexture = source.mainTexture; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
		public void SetColor(string property, Color c) { colors[property] = c; }
	}

	public class Renderer : Component
	{
		private Material mat;
		public bool enabled = true;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] points = new Vector3[2];   // a new line renderer has two points, as in Unity
		public void SetVertexCount(int count) { Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
	}

	public class MeshFilter : Component
	{
		private Mesh m;
		public Mesh mesh { get { return m ?? (m = new Mesh()); } set { m = value; } }
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Texture texture;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public enum LightType { Spot, Directional, Point }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
		public float range = 10;
		public LightType type = LightType.Point;
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool mute;
		public bool ignoreListenerVolume;
		public float time;
		private bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; time = 0; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1;
		public float time;
		public WrapMode wrapMode;
		public bool enabled;
		public float weight = 1;
		public float length { get { return clip == null ? 0 : clip.length; } }
		public float normalizedTime { get { return length == 0 ? 0 : time / length; } set { time = value * length; } }
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		private string playing;

		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
		public void AddClip(AnimationClip clip, string name) { states[name] = new AnimationState { name = name, clip = clip, wrapMode = clip?.wrapMode ?? WrapMode.Default }; }
		public bool Play() { return clip != null && Play(clip.name ?? ""); }
		public bool Play(string name)
		{
			if (!states.TryGetValue(name, out AnimationState s)) return false;
			s.enabled = true; s.time = s.speed < 0 ? s.length : 0;
			playing = name;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; playing = null; }
		public void Stop(string name) { if (states.TryGetValue(name, out AnimationState s)) s.enabled = false; if (playing == name) playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
		public bool isPlaying { get { return playing != null; } }

		// The playing state's time runs on; a clip played once stops at its end, as in Unity.
		internal void Advance(float dt)
		{
			if (!enabled || playing == null) return;
			AnimationState s = states[playing];
			s.time += dt * s.speed;
			bool loops = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.wrapMode == WrapMode.ClampForever;
			if (!loops && (s.time > s.length || s.time < 0)) { s.enabled = false; s.time = 0; playing = null; }
		}
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) fontSize = other.fontSize; }
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(), textField = new GUIStyle();
		public GUIStyle horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	/// <summary>The immediate-mode GUI: labels are kept (the host can read what the last OnGUI showed).</summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		private static readonly List<string> shown = new List<string>();
		private static int frame = -1;

		/// <summary>What OnGUI showed in the last frame (nothing when no OnGUI drew in it).</summary>
		public static List<string> Shown { get { if (frame != Time.frameCount) shown.Clear(); return shown; } }

		private static void Show(string what)
		{
			if (frame != Time.frameCount) { shown.Clear(); frame = Time.frameCount; }
			shown.Add(what);
		}

		private static bool ReleasedIn(Rect r)
		{
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && r.Contains(new Vector2(m.x, Screen.height - m.y));
		}

		public static void Label(Rect r, string text) { Show(text); }
		public static void Label(Rect r, string text, GUIStyle style) { Show(text); }
		public static bool Button(Rect r, string text) { Show("[" + text + "]"); return ReleasedIn(r); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, text); }
		public static float HorizontalSlider(Rect r, float value, float left, float right) { Show("slider " + value); return value; }
		public static float HorizontalSlider(Rect r, float value, float left, float right, GUIStyle slider, GUIStyle thumb) { return HorizontalSlider(r, value, left, right); }
		public static string TextField(Rect r, string text) { Show("field " + text); return text; }
		public static string TextField(Rect r, string text, GUIStyle style) { return TextField(r, text); }
		public static string TextField(Rect r, string text, int maxLength) { return TextField(r, text); }
		public static void DrawTexture(Rect r, Texture t) { }
		public static void DrawTexture(Rect r, Texture t, ScaleMode mode) { }
	}
}
