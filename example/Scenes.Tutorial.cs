// The host's scene builder for "tutorial_scene", standing in for Unity's scene file: the objects, names,
// hierarchy, layers, components and public-field links that scene_tutorial and the *_tutorial scripts
// look up, art left blank, and a plain straight track: a ground box on layer Ground, the 13 hint
// trigger boxes (trigger_tutorial) and one wall the ghost rides through.
using UnityEngine;

static partial class Scenes
{
	// The hint texts, scene_tutorial's targetText children in its order (shown at states 1, 2, 3, 6, 8, 7, 10, 13).
	// The game draws them as art; these words are the host's.
	static readonly string[] TutorialHints = {
		"Steer left and right with these buttons", "Your HP, shield and nitro", "Steer clear of the obstacles",
		"Nitro: a burst of speed", "Slow motion: time runs slower", "Ghost: ride through obstacles",
		"Time rewind: back a few seconds", "Well done! Tap to go to the zones" };

	// Where along the track (z) the bike reaches hints 1..13; the ghost's wall stands at 150.
	static readonly float[] TutorialStops = { 10, 25, 40, 55, 65, 80, 130, 180, 195, 260, 270, 285, 300 };

	public static void Tutorial()
	{
		new GameObject("global_light_down").AddComponent<Light>();
		new GameObject("global_light_up").AddComponent<Light>();
		foreach (string source in new[] { "audio_timescale", "audio_nitro", "audio_rewind", "audio_electro" })
			new GameObject(source).AddComponent<AudioSource>();
		Build.Gui(null, "gui_damage").gameObject.AddComponent<gui_damage>();

		// The track: ground (the follow_ground rays), the hints' triggers (layer Ignore Raycast) and the wall (layer 22).
		GameObject track = new GameObject("track");
		Build.Box(track, "ground", new Vector3(0f, -0.5f, 160f), new Vector3(400f, 1f, 340f), 9, false).tag = "road";
		for (int n = 1; n <= 13; n++)
			Build.Box(track, "hint_" + n, new Vector3(0f, 1f, TutorialStops[n - 1]), new Vector3(400f, 4f, 1f), 2, true)
				.AddComponent<trigger_tutorial>().state = n;
		Build.Box(track, "wall", new Vector3(0f, 1f, 150f), new Vector3(400f, 4f, 1f), 22, false).tag = "eWallGlow";

		// The bike: controller_transform moves it, "motorcycle" leans, "motomesh" combines the fitted parts.
		GameObject bike = new GameObject("controller_transform");
		bike.AddComponent<Rigidbody>().isKinematic = true;
		controller_tutorial controller = bike.AddComponent<controller_tutorial>();
		controller_value_tutorial value = bike.AddComponent<controller_value_tutorial>();
		bike.AddComponent<follow_ground_tutorial>();
		bike.AddComponent<TimeRewind_tutorial>();
		enemy_manager_tutorial enemies = bike.AddComponent<enemy_manager_tutorial>();
		Build.Clips(controller);
		Build.Clips(enemies);
		GameObject moto = Build.Child(bike, "motorcycle");
		moto.AddComponent<animation_moto_tutorial>();
		GameObject mesh = Build.Quad(moto, "motomesh");
		mesh.AddComponent<CombineChildrenPro>();
		GameObject body = Build.Child(mesh, "body");   // targetObjBody: groups of parts (base, tires, turbine, spoiler)
		foreach (string group in new[] { "base", "tires", "turbine", "spoiler" }) Build.Quad(Build.Child(body, group), "part_1");
		GameObject elements = Build.Child(moto, "elements");   // targetObjElement: 0 and 8 are fitted
		for (int i = 0; i < 9; i++) Build.Quad(elements, "element_" + i);
		foreach (string name in new[] { "trigger_moto", "trigger_camera" })
		{
			GameObject trigger = Build.Box(bike, name, new Vector3(0f, 0.5f, 0f), new Vector3(0.5f, 1f, 1.5f), 11, true);
			trigger.AddComponent<controller_trigger_tutorial>();
		}
		Build.Quad(bike, "sparks");
		enemies.LightingCircle = Build.Child(bike, "LightingCircle");
		enemies.LightingCircle.active = false;
		GameObject score = Build.Child(Build.Child(bike, "ScoreCircle"), "score");   // shown by a coins bonus
		score_complete_tutorial ring = score.AddComponent<score_complete_tutorial>();
		ring.target = bike.transform;
		ring.Score_1 = Build.Quad(score, "score_1");
		ring.Score_2 = Build.Quad(score, "score_2");
		ring.TextScore = Build.Text(score, "text_score").gameObject;
		ring.TextScore.AddComponent<m_text_score>();
		score.SetActiveRecursively(false);

		// The HUD, seen by Camera_Menu (GameMenu); a hint lifts its buttons to HelpMenu, seen above the Cover by Camera_2.
		GameObject hud = Build.Child(null, "hud", new Vector3(0f, -100f, 0f));
		Camera camMenu = Build.Cam(hud, "Camera_Menu", new Vector3(0f, 0f, -10f), Build.Mask("GameMenu"), 1f, true);
		Camera cam2 = Build.Cam(hud, "Camera_2", new Vector3(0f, 0f, -10f), Build.Mask("HelpMenu"), 2f, true);
		GameObject close = Build.Button<buttonRay>(hud, "buttonClose", Build.Cell(0, 0));
		Build.Button<buttonRay>(hud, "gmPause", Build.Cell(5, 0));
		Build.Button<buttonRay>(hud, "gmView", Build.Cell(4, 0)).AddComponent<atlas_pro>();
		GameObject left = Build.Button(hud, "gmLeft", Build.Cell(0, 4)), right = Build.Button(hud, "gmRight", Build.Cell(1, 4));
		left.AddComponent<Animation>();
		right.AddComponent<Animation>();
		GameObject[] abilities = new GameObject[4];   // each in a frame that plays the highlight
		string[] abilityNames = { "buttonNitro", "buttonTScale", "buttonGhost", "buttonTRewind" };
		for (int i = 0; i < 4; i++)
		{
			GameObject frame = Build.Child(hud, abilityNames[i] + "_frame", Build.Cell(2 + i, 4));
			frame.AddComponent<Animation>();
			abilities[i] = Build.Button(frame, abilityNames[i], Vector3.zero);
		}
		GameObject indicator = Build.Child(hud, "Indicator", Build.Cell(2, 0));
		GameObject[] bars = new GameObject[3];
		string[] barNames = { "gmScaleHp", "gmScaleShield", "gmScaleNitro" };
		for (int i = 0; i < 3; i++)
		{
			bars[i] = Build.Quad(indicator, barNames[i], new Vector3(0f, -0.2f * i, 0f), 1f, 0.15f);
			bars[i].AddComponent<atlas_set>();
		}
		GameObject cover = Build.Quad(hud, "Cover", new Vector3(0f, 0f, 1f), 8f, 4.8f);
		GameObject tap = Build.Text(hud, "TextTap", new Vector3(0f, -1.2f, 0f), "tap the screen to continue").gameObject;
		GameObject hints = Build.Child(hud, "hints");
		foreach (string hint in TutorialHints) Build.Text(hints, "text_hint_" + (hints.transform.childCount + 1), Vector3.zero, hint);
		foreach (string effect in new[] { "NitroCamera", "NitroFirst", "RewindScreen" })   // the screens of nitro (third, first person) and rewind
			Build.Text(hud, effect, new Vector3(0f, 1.2f, 0f), effect == "RewindScreen" ? "<< rewind" : "nitro");
		Build.Layer(hud.transform, LayerMask.NameToLayer("GameMenu"));

		value.ScaleHp = bars[0];
		value.ScaleShield = bars[1];
		value.ScaleNitro = bars[2];
		controller.NitroCamera = hud.transform.Find("NitroCamera").gameObject;
		controller.NitroFirst = hud.transform.Find("NitroFirst").gameObject;
		controller.RewindScreen = hud.transform.Find("RewindScreen").gameObject;
		controller.NitroCamera.active = controller.NitroFirst.active = controller.RewindScreen.active = false;

		Camera cam = Build.Cam(null, "Camera", new Vector3(0f, 1.1f, -1f), Build.Mask("Default"), 0f, false);
		camera_transform_tutorial view = cam.gameObject.AddComponent<camera_transform_tutorial>();
		view.target = bike.transform;
		view.targetMoto = moto.transform;
		view.Camera_2 = cam2;
		view.Camera_Menu = camMenu;

		scene_tutorial t = new GameObject("tutorial").AddComponent<scene_tutorial>();
		t.Cover = cover;
		t.buttonLeft = left;
		t.buttonRight = right;
		t.buttonNitro = abilities[0];
		t.buttonTScale = abilities[1];
		t.buttonGhost = abilities[2];
		t.buttonTRewind = abilities[3];
		t.buttonClose = close;
		t.Indicator = indicator;
		t.targetText = hints.transform;
		t.TextTap = tap;
		t.ClipSelect = new AnimationClip { name = "ClipSelect", wrapMode = WrapMode.Loop };
		t.ClipSelectButtons = new AnimationClip { name = "ClipSelectButtons", wrapMode = WrapMode.Loop };
		t.targetObjBody = body.transform;
		t.targetObjElement = elements.transform;
		t.MaterialBase = Build.Mat("MaterialBase");
		t.MaterialGhost = Build.Mat("MaterialGhost");
	}
}
