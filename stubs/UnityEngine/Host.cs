// Stand-in for Unity's player: the object list, the player loop (Awake, OnEnable, Start, FixedUpdate
// with the physics step, the pointer's OnMouse* messages, Update, coroutines, LateUpdate, OnGUI),
// end-of-frame destruction and scene loading through the host's scene builder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal Func<bool> ready;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<float, Object>> doomed = new List<KeyValuePair<float, Object>>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static AsyncOperation loading;
		private static bool building;
		private static float fixedTime;

		/// <summary>Builds the named scene's objects; set by the host that stands in for Unity's scene files.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Errors thrown by the scripts' messages, as Unity's console would log them.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested;
		public static string[] LayerNames = new string[32];

		static Host()
		{
			LayerNames[0] = "Default"; LayerNames[1] = "TransparentFX"; LayerNames[2] = "Ignore Raycast"; LayerNames[4] = "Water";
		}

		/// <summary>Forgets every object and all engine state, as a new start of the player.</summary>
		public static void Reset()
		{
			objects.Clear(); coroutines.Clear(); doomed.Clear(); Errors.Clear();
			loading = null; building = false; fixedTime = 0; QuitRequested = false;
			Time.Reset(); Input.Reset(); Physics.Reset(); PlayerPrefs.Reload(); Random.seed = 1; Application.loadedLevelName = null;
		}

		/// <summary>Loads the first scene, as the player does on start.</summary>
		public static void Start(string scene)
		{
			Load(scene);
		}

		/// <summary>Runs frames of dt seconds of real time for the given time.</summary>
		public static void Run(float seconds, float dt = 1 / 30f)
		{
			for (float t = 0; t < seconds - 1e-4f && !QuitRequested; t += dt) Frame(dt);
		}

		/// <summary>One frame of the player loop.</summary>
		public static void Frame(float dt)
		{
			Time.Advance(dt);
			// A load started by LoadAsync finishes all at once at the start of the next frame,
			// with progress jumping straight to 1. Unity's asynchronous load runs in the
			// background over several frames.
			if (loading != null) { AsyncOperation op = loading; loading = null; Load(op.scene); op.progress = 1; op.isDone = true; }
			StartPending();
			float step = Time.fixedDeltaTime;
			float saved = Time.deltaTime;
			while (step > 0 && fixedTime + step <= Time.time)
			{
				fixedTime += step;
				Time.deltaTime = step;
				Broadcast("FixedUpdate");
				Physics.Step();
				StartPending();
			}
			if (step <= 0 || Time.timeScale == 0) fixedTime = Time.time;
			Time.deltaTime = saved;
			Input.SendMouseEvents();
			StartPending();
			Broadcast("Update");
			foreach (Object a in Object.FindObjectsOfType(typeof(Animation))) ((Animation)a).Advance(Time.deltaTime);
			RunCoroutines();
			Broadcast("LateUpdate");
			Broadcast("OnGUI");
			Input.EndFrame();
			DestroyDue();
		}

		private static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.active) continue;
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken) yield return mb;
			}
		}

		private static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Live().ToList())
				if (mb.started && mb.enabled && mb.gameObject.active && !mb.destroyed) Call(mb, message, null);
		}

		private static void StartPending()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> pending = Live().Where(mb => !mb.started && mb.enabled).ToList();
				if (pending.Count == 0) return;
				foreach (MonoBehaviour mb in pending)
				{
					if (mb.started || mb.destroyed || !mb.gameObject.active) continue;
					mb.started = true;
					object r = Call(mb, "Start", null);
					if (r is IEnumerator e) StartCoroutine(mb, e);
				}
			}
		}

		private static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}

		/// <summary>Sends a message to a script as Unity does: by name, errors logged, not thrown.</summary>
		internal static object Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return null;
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Log(e.InnerException);
				return null;
			}
		}

		internal static void Log(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine("error: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb && c.gameObject.active && !building) Wake(mb);
		}

		private static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.enabled && mb.gameObject.active && !mb.destroyed) Call(mb, "OnEnable", null);
		}

		internal static void Activate(GameObject g)
		{
			if (building) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && g.active) Wake(mb);
		}

		internal static void Deactivate(GameObject g)
		{
			// Deactivation only drops the object's coroutines. Unity also sends OnDisable to the
			// object's enabled scripts, and this stub never sends OnDisable.
			coroutines.RemoveAll(c => c.owner.gameObject == g);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, ready = () => true };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		private static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Log(e); more = false; }
			if (!more) { co.done = true; return; }
			object y = co.routine.Current;
			if (y is WaitForSeconds w) { float until = Time.time + w.seconds; co.ready = () => Time.time >= until; }
			else if (y is Coroutine inner) co.ready = () => inner.done;
			else if (y is IEnumerator nested) { Coroutine n = StartCoroutine(co.owner, nested); co.ready = () => n.done; }
			else if (y is AsyncOperation op) co.ready = () => op.isDone;
			else { int frame = Time.frameCount; co.ready = () => Time.frameCount > frame; }
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.active) { coroutines.Remove(co); continue; }
				if (!co.ready()) continue;
				Step(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		// ---- destruction ----

		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null)) return;
			doomed.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		private static void DestroyDue()
		{
			foreach (var d in doomed.Where(d => d.Key <= Time.time).ToList())
			{
				doomed.Remove(d);
				DestroyNow(d.Value);
			}
		}

		/// <summary>
		/// Neither OnDisable nor OnDestroy is sent here, though Unity sends both to a script whose
		/// object or component is destroyed.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				if (g.active) Deactivate(g);
				foreach (Component c in g.components) c.destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				objects.Remove(g);
				g.destroyed = true;
			}
			else if (obj is Component c)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c is MonoBehaviour mb) coroutines.RemoveAll(x => x.owner == mb);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		// ---- scenes ----

		internal static AsyncOperation LoadAsync(string scene)
		{
			loading = new AsyncOperation { scene = scene };
			return loading;
		}

		private static void Load(string scene)
		{
			foreach (GameObject g in objects.ToArray())
				if (!Kept(g)) DestroyNow(g);
			doomed.RemoveAll(d => d.Value.destroyed);
			Application.loadedLevelName = scene;
			int before = objects.Count;
			building = true;
			try { SceneBuilder(scene); }
			finally { building = false; }
			foreach (GameObject g in objects.Skip(before).ToArray())
				if (g.active) Activate(g);
		}

		private static bool Kept(GameObject g)
		{
			for (Transform t = g.transform; t != null; t = t.parent) if (t.gameObject.keep) return true;
			return false;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original)
		{
			if (original is GameObject g)
			{
				Dictionary<object, object> map = new Dictionary<object, object>();
				// Every copy, the root included, keeps its original's name, while Unity appends
				// "(Clone)" to the name of the root it instantiates.
				GameObject copy = CloneTree(g, map);
				foreach (var pair in map)
					if (pair.Value is Component c && !(c is Transform)) CopyFields((Component)pair.Key, c, map);
				// The copy is placed under the original's parent, whereas Unity's Instantiate
				// without a parent argument puts the new object at the root of the scene.
				copy.transform.parent = g.transform.parent;
				foreach (var pair in map)
					if (pair.Value is GameObject cg && cg.active) Activate(cg);
				return copy;
			}
			Component oc = (Component)original;
			return ((GameObject)Clone(oc.gameObject)).GetComponent(oc.GetType());
		}

		private static GameObject CloneTree(GameObject g, Dictionary<object, object> map)
		{
			bool wasBuilding = building;
			building = true;
			GameObject copy = new GameObject(g.name) { tag = g.tag, layer = g.layer };
			map[g] = copy;
			map[g.transform] = copy.transform;
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localRotation = g.transform.localRotation;
			copy.transform.localScale = g.transform.localScale;
			foreach (Component c in g.components)
				if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in g.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.parent = copy.transform;
				cc.transform.localPosition = child.localPosition;
				cc.transform.localRotation = child.localRotation;
				cc.transform.localScale = child.localScale;
			}
			copy.isActive = g.isActive;
			building = wasBuilding;
			return copy;
		}

		private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (to is Behaviour tb && from is Behaviour fb) tb.enabled = fb.enabled;
			// Every instance field is copied, private and non-serialized ones included. Lists and
			// other reference values are shared with the original unless they point into the
			// cloned tree. Unity copies only serialized fields and gives the copy its own lists.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					if (v != null && map.TryGetValue(v, out object mapped)) v = mapped;
					f.SetValue(to, v);
				}
		}
	}
}
