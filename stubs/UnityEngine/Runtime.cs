// Stand-in for Unity's runtime services: Time, Input (fed by the host), Screen, Application,
// PlayerPrefs (kept in a file), Debug, Resources, Handheld, LayerMask.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = 0;
			frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f;
		}
	}

	public enum KeyCode
	{
		Escape,
		A, C, D, G, N, P, Q,
		RightArrow, LeftArrow,
		LeftControl, LeftAlt
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		private static bool pointer, pointerDown, pointerUp, wasPointer;
		private static GameObject hover, pressed;
		public static Vector3 mousePosition { get; private set; }

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear();
			pointer = pointerDown = pointerUp = wasPointer = false;
			hover = pressed = null; mousePosition = Vector3.zero;
		}

		/// <summary>The host presses or releases a key; it reads as down or up in the next frame.</summary>
		public static void SetKey(KeyCode key, bool isDown)
		{
			if (isDown && held.Add(key)) down.Add(key);
			if (!isDown && held.Remove(key)) up.Add(key);
		}

		/// <summary>The host moves the pointer (a finger or the mouse) and presses or releases it.</summary>
		public static void SetPointer(Vector3 position, bool isDown)
		{
			mousePosition = position;
			if (isDown && !pointer) pointerDown = true;
			if (!isDown && pointer) pointerUp = true;
			pointer = isDown;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && (pointer || pointerUp && pointerDown); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pointerDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && pointerUp; }

		public static int touchCount { get { return pointer || pointerDown || pointerUp ? 1 : 0; } }
		/// <summary>
		/// The index is ignored and every touch is the pointer, whereas Unity raises an error for
		/// an index not below touchCount.
		/// </summary>
		public static Touch GetTouch(int index)
		{
			return new Touch { position = mousePosition };
		}

		internal static void EndFrame()
		{
			down.Clear(); up.Clear();
			pointerDown = pointerUp = false;
		}

		/// <summary>OnMouseEnter/Exit/Down/Up for the collider under the pointer, as Unity sends them.</summary>
		internal static void SendMouseEvents()
		{
			// Nothing is sent while the pointer has been up for a frame, so hovering without a
			// press gives no enter or exit, and OnMouseOver, OnMouseDrag and OnMouseUpAsButton are
			// never sent, all of which Unity does send.
			if (!pointer && !pointerDown && !pointerUp && !wasPointer) return;
			GameObject current = Camera.PickObject(mousePosition);
			if (current != hover)
			{
				if (hover != null) Send(hover, "OnMouseExit");
				hover = current;
				if (current != null) Send(current, "OnMouseEnter");
			}
			if (pointerDown)
			{
				pressed = current;
				if (current != null) Send(current, "OnMouseDown");
			}
			if (pointerUp && pressed != null)
			{
				GameObject p = pressed;
				pressed = null;
				Send(p, "OnMouseUp");
			}
			wasPointer = pointer;
		}

		private static void Send(GameObject g, string message)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.destroyed) Host.Call(mb, message, null);
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public enum ThreadPriority { Low }

	public static class Application
	{
		public static ThreadPriority backgroundLoadingPriority;
		public static string loadedLevelName { get; internal set; }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.LoadAsync(name); }
		public static void Quit() { Host.QuitRequested = true; }
		public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
	}

	public static class PlayerPrefs
	{
		/// <summary>The file the prefs are kept in; the host may point it elsewhere.</summary>
		public static string FilePath = "playerprefs.txt";
		private static Dictionary<string, string> data;
		private static string loadedFrom;

		private static Dictionary<string, string> Data
		{
			get
			{
				if (data == null || loadedFrom != FilePath)
				{
					data = new Dictionary<string, string>();
					loadedFrom = FilePath;
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int i = line.IndexOf('=');
							if (i > 0) data[line.Substring(0, i)] = line.Substring(i + 1);
						}
				}
				return data;
			}
		}

		internal static void Reload() { data = null; }

		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void SetInt(string key, int value) { Data[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Data[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			// Values are kept as untyped text, so a key set by SetFloat with a whole number such
			// as 1 reads back as 1 here, where Unity gives the default for a key of another type.
			return Data.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int r) ? r : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue)
		{
			return Data.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float r) ? r : defaultValue;
		}

		/// <summary>
		/// The file is written only here, whereas Unity also writes the prefs when the application
		/// quits.
		/// </summary>
		public static void Save()
		{
			File.WriteAllLines(FilePath, Data.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static bool Quiet;
		public static void Log(object message) { if (!Quiet) Console.WriteLine("log: " + message); }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
	}

	public static class Handheld
	{
		public static int Vibrations { get; private set; }
		public static void Vibrate() { Vibrations++; }
	}

	public struct LayerMask
	{
		public static int NameToLayer(string name) { return Array.IndexOf(Host.LayerNames, name); }
	}
}
