// The example: it stands where Unity's player is. It registers the scene builder (Scenes.*) with the
// engine stand-in, loads "preloader", runs the player loop and reads typed commands, one a line:
//   wait S          run frames for S seconds of game time
//   tap [NAME]      press and release the pointer over the named object (no name: the screen's middle)
//   hold NAME S     hold the pointer on it (or hold the key NAME) for S seconds
//   key KEY         press and release a key (Unity's KeyCode names: Escape, A, LeftArrow, ...)
//   show            print the screen's objects and texts, and the saved figures
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// One frame advances a thirtieth of a second of game time; every command steps the game by
	/// this amount.
	/// </summary>
	const float Frame = 1 / 30f;

	public static int Main(string[] args)
	{
		Start();
		// One frame is run before the first Show, so the first printout is the screen after a
		// frame has passed.
		Host.Frame(Frame);
		Console.WriteLine(Show());
		string line;
		// Stops at the end of input, or as soon as the game asks to quit.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line.Trim());
			string printed = Command(line);
			if (printed.Length > 0) Console.WriteLine(printed);
		}
		return 0;
	}

	/// <summary>Registers the scene builder and loads the first scene, as the player does on start.</summary>
	public static void Start()
	{
		Host.Reset();
		Scenes.Layers();
		Host.SceneBuilder = Scenes.Load;
		Host.Start("preloader");
	}

	/// <summary>Carries out one typed command and returns what it printed.</summary>
	public static string Command(string line)
	{
		// Runs of spaces count as one and empty entries are dropped, so an object name given to
		// tap or hold cannot contain a space.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		switch (w[0])
		{
			// If the seconds word is not a number, the guard fails and the command falls through
			// to the help text. With no seconds word, one second is used.
			case "wait" when Number(w, 1):
				Host.Run(Seconds(w, 1), Frame);
				return "";
			case "tap":
				return Press(w.Length > 1 ? w[1] : null, 0);
			// Needs a name. The seconds are optional and default to 1.
			case "hold" when w.Length > 1 && Number(w, 2):
				return Press(w[1], Seconds(w, 2));
			case "key" when w.Length > 1:
				// Enum.TryParse is case-sensitive here, so "escape" is refused. A numeric word
				// such as "27" parses as that KeyCode value.
				if (!Enum.TryParse(w[1], out KeyCode key)) return "no key " + w[1];
				// The key is down for one frame and up for the next, so scripts see both the press
				// and the release.
				Input.SetKey(key, true);
				Host.Frame(Frame);
				Input.SetKey(key, false);
				Host.Frame(Frame);
				return "";
			case "show":
				return Show();
			default:
				return "commands: wait S, tap [NAME], hold NAME S, key KEY, show";
		}
	}

	/// <summary>Whether word i is a number of seconds, or is left out.</summary>
	static bool Number(string[] w, int i)
	{
		// A missing word counts as valid, because Seconds then falls back to 1. The invariant
		// culture makes "0.5" parse whatever the machine's locale.
		return w.Length <= i || float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out _);
	}

	static float Seconds(string[] w, int i)
	{
		// Called only after Number has accepted the word, so the Parse does not throw.
		return w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : 1;
	}

	static string Press(string name, float seconds)
	{
		// With no name, the pointer goes to the middle of the screen.
		Vector3 at = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		if (name != null)
		{
			GameObject target = GameObject.Find(name);
			// An object of that name takes precedence over a key of the same name. A key is used
			// only when no such object is found.
			if (target == null && Enum.TryParse(name, out KeyCode key))
			{
				Input.SetKey(key, true);
				Host.Run(seconds, Frame);
				Input.SetKey(key, false);
				Host.Frame(Frame);
				return "";
			}
			if (target == null) return "no " + name + " on the screen";
			Vector3? point = ScreenPoint(target);
			if (point == null) return name + " is not under the pointer anywhere";
			at = point.Value;
		}
		Input.SetPointer(at, true);
		Host.Frame(Frame);
		// A tap (0 seconds) keeps the pointer down for exactly one frame.
		if (seconds > 0) Host.Run(seconds, Frame);
		Input.SetPointer(at, false);
		Host.Frame(Frame);
		return "";
	}

	/// <summary>Where the object shows on the screen: through a camera that sees its layer, where the pointer picks it.</summary>
	static Vector3? ScreenPoint(GameObject target)
	{
		Collider box = target.collider;
		// An object with no collider is treated as a zero-size box at its position. Its pick check
		// is also skipped below.
		Bounds b = box != null ? box.bounds : new Bounds(target.transform.position, Vector3.zero);
		// The highest depth is tried first, since that camera draws on top.
		foreach (Camera cam in Camera.allCameras.OrderByDescending(c => c.depth))
		{
			// Only cameras whose culling mask includes the object's layer can show it.
			if ((cam.cullingMask & (1 << target.layer)) == 0) continue;
			// Tries the centre, then four points 30% of the box size toward its corners, in case
			// something else covers the centre.
			foreach (Vector3 offset in new[] { Vector3.zero, new Vector3(-0.3f, -0.3f, 0), new Vector3(0.3f, 0.3f, 0), new Vector3(-0.3f, 0.3f, 0), new Vector3(0.3f, -0.3f, 0) })
			{
				Vector3 p = cam.WorldToScreenPoint(b.center + Vector3.Scale(b.size, offset));
				// z <= 0 means the point lies behind the camera.
				if (p.z <= 0 || !cam.Sees(p)) continue;
				if (box == null || Camera.PickObject(p) == target) return new Vector3(p.x, p.y, 0);
			}
		}
		return null;
	}

	/// <summary>The active screen objects with their texts, what OnGUI showed, and the saved figures.</summary>
	public static string Show()
	{
		StringWriter o = new StringWriter();
		// A button is listed only if its collider is enabled, it carries button_pro, and some
		// camera renders its layer. Distinct folds repeated names into one.
		var live = UnityEngine.Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
			.Where(c => c.enabled && c.GetComponent(typeof(button_pro)) != null && Camera.allCameras.Any(cam => (cam.cullingMask & (1 << c.gameObject.layer)) != 0))
			.Select(c => c.name).Distinct();
		o.WriteLine("buttons: " + string.Join(" ", live));
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>())
			if (t.text.Length > 0) o.WriteLine(t.name + ": " + t.text.Replace("\n", " | "));
		string[] bars = UnityEngine.Object.FindObjectsOfType(typeof(atlas_set)).Cast<atlas_set>()
			.Select(b => b.name + " " + Mathf.RoundToInt((0.5f - b.renderer.material.mainTextureOffset.x) * 200) + "%").ToArray();
		if (bars.Length > 0) o.WriteLine("bars: " + string.Join("  ", bars));
		if (GUI.Shown.Count > 0) o.WriteLine("gui: " + string.Join(" ", GUI.Shown));
		// Only the first five zones are printed.
		o.WriteLine("coins: " + settings.COINS + "  zones open: " + string.Join("", settings.OPEN_ZONE.Take(5).Select(z => z ? "1" : "0"))
			+ "  progress: " + string.Join(",", settings.PROGRESS_ZONE.Take(5)) + "  records: " + string.Join(",", settings.RECORDS_ZONE.Take(5)));
		// Each category's array prints as its values run together, one group per category.
		o.Write("upgrades: bought " + string.Join(" ", settings.buyObj.Select(a => Enumerable.Range(0, a.length).Select(i => a[i].ToString()).Aggregate((x, y) => x + y)))
			+ "  open " + string.Join(" ", settings.openObj.Select(a => Enumerable.Range(0, a.length).Select(i => a[i].ToString()).Aggregate((x, y) => x + y))));
		o.Write("\nbike: speed " + settings.MAX_SPEED + "  accel " + settings.DELTA_SPEED + "  nitro " + settings.NITRO + " (+" + settings.NITRO_ACCEL_PLUS
			+ ")  armor " + settings.ARMOR + "  hp " + settings.HP_COUNT + "  handling " + settings.HANDLING + "/" + settings.HANDLING_MAX
			+ "  slow motion x" + settings.TSCALE_COUNT + "  ghost x" + settings.GHOST_COUNT + "  rewind x" + settings.TIMEREWIND_COUNT);
		return o.ToString();
	}
}
