// Helpers of the host's scene builders (Scenes.*), which stand in for Unity's scene files: they make
// the plain objects a scene holds — named children, flat quads with a renderer, buttons (a quad, a box
// collider and the game's button class), text meshes, GUI textures, cameras, clips and materials.
// No art: meshes are bare quads, materials and clips are blank.
using UnityEngine;

static class Build
{
	/// <summary>Half the height, in world units, that an orthographic menu camera shows (8 x 4.8 units on the 800x480 screen).</summary>
	public const float ViewHalfHeight = 2.4f;

	/// <summary>Centre of a cell of the menu grid (col 0..5 left to right, row 0..4 top to bottom), in front of a menu camera at (0, 0, -10).</summary>
	public static Vector3 Cell(int col, int row)
	{
		return new Vector3(-3f + 1.2f * col, 1.8f - 0.9f * row, 0f);
	}

	/// <summary>A new object named <paramref name="name"/> under <paramref name="parent"/> (a root object when null).</summary>
	public static GameObject Child(GameObject parent, string name, Vector3 localPosition = default(Vector3))
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>A flat w x h quad facing the camera: a 4-vertex mesh with uv (as button_pro and the atlas scripts read) and a renderer.</summary>
	public static GameObject Quad(GameObject parent, string name, Vector3 localPosition = default(Vector3), float w = 1f, float h = 1f)
	{
		GameObject go = Child(parent, name, localPosition);
		go.transform.localScale = new Vector3(w, h, 1f);
		Mesh mesh = new Mesh();
		mesh.vertices = new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
		mesh.uv = new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
		mesh.triangles = new[] { 0, 2, 1, 2, 3, 1 };
		go.AddComponent<MeshFilter>().mesh = mesh;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>A button without a script of its own: a 1 x 0.7 quad with a box collider (the pointer's target).</summary>
	public static GameObject Button(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = Quad(parent, name, localPosition, 1f, 0.7f);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = Vector3.zero;
		box.size = Vector3.one;
		return go;
	}

	/// <summary>A button read through the game's button class T (buttonRay, buttonRayMouse, ...).</summary>
	public static GameObject Button<T>(GameObject parent, string name, Vector3 localPosition) where T : Component
	{
		GameObject go = Button(parent, name, localPosition);
		go.AddComponent<T>();
		return go;
	}

	/// <summary>A text object: a TextMesh with its renderer (the scripts colour some texts through it).</summary>
	public static TextMesh Text(GameObject parent, string name, Vector3 localPosition = default(Vector3), string text = "")
	{
		GameObject go = Child(parent, name, localPosition);
		go.AddComponent<MeshRenderer>();
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>A GUI texture (full-screen fades, curtains, loading bars).</summary>
	public static GUITexture Gui(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<GUITexture>();
	}

	/// <summary>A camera looking along +z; an orthographic one shows the menu grid of <see cref="Cell"/> from (0, 0, -10).</summary>
	public static Camera Cam(GameObject parent, string name, Vector3 localPosition, int cullingMask, float depth, bool orthographic)
	{
		Camera cam = Child(parent, name, localPosition).AddComponent<Camera>();
		cam.orthographic = orthographic;
		cam.orthographicSize = ViewHalfHeight;
		cam.cullingMask = cullingMask;
		cam.depth = depth;
		return cam;
	}

	/// <summary>The culling mask of one named layer.</summary>
	public static int Mask(string layer)
	{
		return 1 << LayerMask.NameToLayer(layer);
	}

	/// <summary>A blank audio clip.</summary>
	public static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	/// <summary>A blank material.</summary>
	public static Material Mat(string name)
	{
		return new Material { name = name };
	}

	/// <summary>A box collider of the given size at a world position, on a layer, a trigger or not.</summary>
	public static GameObject Box(GameObject parent, string name, Vector3 position, Vector3 size, int layer, bool trigger)
	{
		GameObject go = Child(parent, name);
		go.transform.position = position;
		go.layer = layer;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>Blank clips in every AudioClip field of a script.</summary>
	public static void Clips(object script)
	{
		foreach (var field in script.GetType().GetFields())
			if (field.FieldType == typeof(AudioClip)) field.SetValue(script, Clip(field.Name));
	}

	/// <summary>An object and everything below it on one layer.</summary>
	public static void Layer(Transform t, int layer)
	{
		t.gameObject.layer = layer;
		foreach (Transform child in t) Layer(child, layer);
	}

	/// <summary>Sets a script's public field by name (for long lists of like links).</summary>
	public static void Link(object script, string field, object value)
	{
		script.GetType().GetField(field).SetValue(script, value);
	}
}
