// Stand-in for Unity's rendering, audio, animation and immediate-mode GUI, kept plain: state is kept,
// nothing is drawn or played. GUI.Button is true when the pointer is released inside its rect;
// sliders and fields return what they were given.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { public TextureWrapMode wrapMode; }
	public enum TextureWrapMode { Repeat }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		public void SetPixel(int x, int y, Color c) { }
		public void Apply() { }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Vector2 mainTextureOffset;
		public Material() { }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
		public void SetColor(string property, Color c) { colors[property] = c; }
	}

	public class Renderer : Component
	{
		private Material mat;
		public bool enabled = true;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		/// <summary>
		/// This gives the same object as material, whereas in Unity material is a per-renderer copy
		/// and sharedMaterial the asset itself.
		/// </summary>
		public Material sharedMaterial { get { return material; } }
		/// <summary>
		/// Only the first material is kept, and an empty array clears it, so the next read of
		/// material makes a fresh white one; Unity keeps every entry.
		/// </summary>
		public Material[] materials { set { material = value.Length > 0 ? value[0] : null; } }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component
	{
		private Mesh m;
		public Mesh mesh { get { return m ?? (m = new Mesh()); } set { m = value; } }
		public Mesh sharedMesh { get { return mesh; } }
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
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
		public bool ignoreListenerVolume;
		public float time;
		private bool playing;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Nothing advances time or ends playback, so isPlaying stays true after a non-looping clip
		/// would have finished, unlike Unity.
		/// </summary>
		public void Play() { playing = true; time = 0; }
		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1;
		public float time;
		public WrapMode wrapMode;
		public float length { get { return clip == null ? 0 : clip.length; } }
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		private string playing;

		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
		public void AddClip(AnimationClip clip, string name) { states[name] = new AnimationState { clip = clip, wrapMode = clip?.wrapMode ?? WrapMode.Default }; }
		public bool Play(string name)
		{
			if (!states.TryGetValue(name, out AnimationState s)) return false;
			s.time = s.speed < 0 ? s.length : 0;
			playing = name;
			return true;
		}
		public void Stop(string name) { if (playing == name) playing = null; }

		// The playing state's time runs on; a clip played once stops at its end, as in Unity.
		internal void Advance(float dt)
		{
			if (!enabled || playing == null) return;
			AnimationState s = states[playing];
			s.time += dt * s.speed;
			bool loops = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.wrapMode == WrapMode.ClampForever;
			if (!loops && (s.time > s.length || s.time < 0)) { s.time = 0; playing = null; }
		}
	}

	public class GUIStyle { }

	public class GUISkin : Object { }

	/// <summary>The immediate-mode GUI: labels are kept (the host can read what the last OnGUI showed).</summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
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
		public static float HorizontalSlider(Rect r, float value, float left, float right) { Show("slider " + value); return value; }
		public static string TextField(Rect r, string text) { Show("field " + text); return text; }
		/// <summary>
		/// The maximum length is ignored, whereas Unity limits the text to it.
		/// </summary>
		public static string TextField(Rect r, string text, int maxLength) { return TextField(r, text); }
		public static void DrawTexture(Rect r, Texture t) { }
	}
}
