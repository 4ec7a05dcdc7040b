// The host's scene builder for "zone_1".."zone_4", standing in for Unity's scene files: the objects, names,
// hierarchy, layers, components and public-field links that scene_game and the race scripts look up, art left
// blank, and a plain straight track 12 wide: a ground box (layer Ground) and along it the stages (targetStage)
// and the five doors (targetDoor) across the track; a centre lane kept clear, a left lane of bonuses and a right
// lane of hazards (layer 22, which the ghost rides through). Ground, lanes and the zone boxes (layer 24) are cut
// into the zones of "_zones" (trigger_zone); the one the bike is in and the next are active. Stage, door and bonus
// boxes lie on Ignore Raycast, the bike's on 11. Each level is as long as the bike rides at its top speed of 15 in
// the level's time (level 1: 7 s less, which each next level gets again from its door), so a plain ride meets the
// alarm near each door and reaches it with about 7 s left, and a slowed bike finds it shut.
using System;
using System.Linq;
using UnityEngine;

static partial class Scenes
{
	const float ZoneWidth = 12f, ZoneLane = 4.25f, ZoneLength = 150f, ZoneStart = -10f;

	// The left lane of each level ("tag name": the bonuses' names end in their seconds, as collision_manager reads).
	// The rewind comes first, with nothing before it that the bike would take again after going back.
	static readonly string[] ZoneBonuses = { "bonusTRewind bonus_trewind_5", "bonusShield bonus_shield", "bonusNitro bonus_nitro",
		"bonusCoins bonus_coins_10", "speedPlus speed_plus", "bonusGhost bonus_ghost_5", "bonusTScale bonus_tscale_5",
		"bonusShield bonus_shield", "bonusNitro bonus_nitro" };

	// The right lane of levels 1..5: the electric ball and stones (HP runs out), the hole, speed pads that slow
	// the bike till the door closes, and the light hazards the shield takes.
	static readonly string[][] ZoneHazards = {
		new[] { "eElectro", "eWallStone", "eFanStone", "eWallStone", "eFanStone", "eWallStone" },
		new[] { "hole" },
		new[] { "speedMinus", "speedMinus", "speedMinus", "speedMinus", "speedMinus", "speedMinus", "speedMinus", "speedMinus", "speedMinus", "speedMinus", "speedMinus", "speedMinus" },
		new[] { "eWallGlow", "eBox", "eRing", "eFanGlow", "eWallGlow", "eBox" },
		new[] { "eFanGlow", "eRing", "eBox", "eWallGlow", "eFanStone", "speedMinus" } };

	// The level times of zones 1..4 that the track is laid out for (scene_game.TIME_LEVEL as the game starts;
	// the tuning overlay may change those, not the track).
	static readonly float[][] ZoneTimes = scene_game.TIME_LEVEL.Select(times => (float[])times.Clone()).ToArray();

	public static void Zone(int n)
	{
		GameObject game = new GameObject("scene_game");   // first: its Update sees Escape before the pause screen's
		scene_game g = game.AddComponent<scene_game>();
		Light down = new GameObject("global_light_down").AddComponent<Light>(), up = new GameObject("global_light_up").AddComponent<Light>();
		down.intensity = up.intensity = 0.9f;
		foreach (string source in new[] { "audio_alarm", "audio_timescale", "audio_ghost", "audio_electro", "audio_nitro", "audio_noise", "audio_rewind", "audio_doorclose" })
			new GameObject(source).AddComponent<AudioSource>();
		Build.Gui(null, "gui_damage").gameObject.AddComponent<gui_damage>();

		// The bike: "controller_transform" rides the ground, "motorcycle" leans, "motomesh" combines the fitted parts.
		GameObject bike = Build.Child(new GameObject("controller"), "controller_transform");
		bike.AddComponent<Rigidbody>().isKinematic = true;
		controller c = bike.AddComponent<controller>();
		bike.AddComponent<follow_ground>();
		collision_manager damage = bike.AddComponent<collision_manager>();
		bike.AddComponent<TimeRewind>();
		controller_value value = bike.AddComponent<controller_value>();
		Build.Clips(damage);
		GameObject moto = Build.Child(bike, "motorcycle", new Vector3(0f, 0.35f, 0f));
		moto.transform.localEulerAngles = new Vector3(270f, 90f, 0f);
		moto.AddComponent<controller_animation>();
		GameObject mesh = Build.Quad(moto, "motomesh");
		mesh.AddComponent<CombineChildrenPro>();
		GameObject body = Build.Child(mesh, "body");   // targetObjBody: the groups of parts, as in the garage
		string[] groups = { "base", "tires", "turbine", "spoiler", "aerodynamic" };
		int[] parts = { 1, 2, 3, 1, 1 };
		for (int i = 0; i < groups.Length; i++)
		{
			GameObject group = Build.Child(body, groups[i]);
			for (int j = 1; j <= parts[i]; j++) Build.Quad(group, "part_" + j);
		}
		GameObject elements = Build.Child(moto, "elements");   // targetObjElement: armor, the 4 shields, ..., the wheels (8, 9)
		foreach (string element in new[] { "armor", "shield_1", "shield_2", "shield_3", "shield_4", "element_5", "element_6", "element_7", "wheels_1", "wheels_2" })
			Build.Quad(elements, element);
		Build.Child(moto, "moto_center");
		foreach (string name in new[] { "trigger_moto", "trigger_camera" })
		{
			GameObject trigger = Build.Box(bike, name, new Vector3(0f, 0.5f, 0f), new Vector3(0.6f, 1f, 1.8f), 11, true);
			trigger.tag = "player";
			trigger.AddComponent<controller_trigger>();
		}
		damage.SparksBottom = ZoneOff(Build.Child(moto, "SparksBottom"));
		damage.SparksRight = ZoneOff(Build.Child(moto, "SparksRight"));
		damage.SparksLeft = ZoneOff(Build.Child(moto, "SparksLeft"));
		foreach (GameObject spark in new[] { damage.SparksBottom, damage.SparksRight, damage.SparksLeft }) spark.AddComponent<sparks>();
		g.LightingCircle = ZoneOff(Build.Child(bike, "LightingCircle"));
		g.NitroParticle = ZoneOff(Build.Child(moto, "NitroParticle"));
		GameObject score = Build.Child(Build.Child(bike, "ScoreCircle"), "score");   // the coins ring, shown by bonusCoins
		score_complete ring = score.AddComponent<score_complete>();
		ring.target = bike.transform;
		ring.Score_1 = Build.Quad(score, "Score_1");
		ring.Score_2 = Build.Quad(score, "Score_2");
		ring.TextScore = Build.Text(score, "TextScore").gameObject;
		ring.TextScore.AddComponent<m_text_score>();
		score.SetActiveRecursively(false);

		Camera cam = Build.Cam(null, "Camera", new Vector3(0f, 1.1f, -1f), Build.Mask("Default"), 0f, false);
		cam.gameObject.tag = "MainCamera";
		camera_transform view = cam.gameObject.AddComponent<camera_transform>();
		view.target = bike.transform;
		view.targetMoto = moto.transform;

		// The HUD, seen by Camera_GameMenu; a door's "+ N sec" (TextLevelC) is on NewMenu, which that camera sees meanwhile.
		GameObject hud = Build.Child(null, "hud", new Vector3(0f, -100f, 0f));
		Camera camMenu = Build.Cam(hud, "Camera_GameMenu", new Vector3(0f, 0f, -10f), Build.Mask("GameMenu"), 1f, true);
		Build.Button<buttonRay>(hud, "gmLeft", Build.Cell(0, 2));
		Build.Button<buttonRay>(hud, "gmRight", Build.Cell(5, 2));
		Build.Button<buttonRay>(hud, "gmPause", Build.Cell(5, 0));
		view.gmView = Build.Button<buttonRay>(hud, "gmView", Build.Cell(4, 0)).AddComponent<atlas_pro>();
		Build.Text(hud, "m_text_Time", Build.Cell(2, 0));
		Build.Text(hud, "m_text_Speed", Build.Cell(3, 0));
		string[] abilities = { "buttonNitro", "buttonTScale", "buttonGhost", "buttonTRewind" }, counts = { null, "m_text_TScale", "m_text_Ghost", "m_text_TRewind" };
		for (int i = 0; i < 4; i++)
		{
			Build.Link(c, abilities[i], Build.Button<buttonRay>(hud, abilities[i], Build.Cell(1 + i, 4)));
			if (counts[i] != null) Build.Text(hud, counts[i], Build.Cell(1 + i, 3));
		}
		value.ScaleHp = Build.Quad(hud, "ScaleHp", Build.Cell(0, 0), 1f, 0.15f);
		value.ScaleShield = Build.Quad(hud, "ScaleShield", Build.Cell(0, 0) + new Vector3(0f, -0.2f, 0f), 1f, 0.15f);
		value.ScaleNitro = Build.Quad(hud, "ScaleNitro", Build.Cell(0, 0) + new Vector3(0f, -0.4f, 0f), 1f, 0.15f);
		foreach (GameObject bar in new[] { value.ScaleHp, value.ScaleShield, value.ScaleNitro }) bar.AddComponent<atlas_set>();
		g.NitroScreen = ZoneOff(Build.Text(hud, "NitroScreen", Vector3.zero, "nitro").gameObject);
		c.RewindScreen = ZoneOff(Build.Text(hud, "RewindScreen", Vector3.zero, "<< rewind").gameObject);
		g.ScreenNoise = Build.Quad(hud, "ScreenNoise", new Vector3(0f, 0f, 1f), 8f, 4.8f);
		g.ScreenNoiseCamera = ZoneOff(Build.Child(hud, "ScreenNoiseCamera"));
		g.TextLevelC = ZoneOff(Build.Text(hud, "TextLevelC", new Vector3(0f, 1f, 0f)).gameObject);
		// The tuning overlay: its "| |" button lies where its Back button does (bottom left), so that one tap
		// on the "options" object opens it and the next closes it.
		options tuning = Build.Child(hud, "options").AddComponent<options>();
		tuning.optionsRect = new Rect(Screen.width / 30f, Screen.height - 2 * Screen.width / 30f, 90f, 20f);
		Rect rect = tuning.optionsRect;
		Vector2 at = new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2);
		tuning.transform.localPosition = new Vector3((at.x / Screen.width * 2 - 1) * Build.ViewHalfHeight * Screen.width / Screen.height,
			(1 - at.y / Screen.height * 2) * Build.ViewHalfHeight, 0f);
		Build.Layer(hud.transform, LayerMask.NameToLayer("GameMenu"));
		g.TextLevelC.layer = LayerMask.NameToLayer("NewMenu");

		// The screens over the race, shown with the game's cameras off: each with its own camera (NewMenu).
		GameObject pause = ZoneScreen("PauseScene", 0, "pmResume", "pmRestart", "pmMainMenu", "pmGarage", "pmSettings", "pmHelp", "pmRemoveAds");
		GameObject noAds = ZoneScreen("RemoveAdsScene", 1, "rmCancel", "rmRemoveAds", "rmRestorePurchace");
		GameObject crash = ZoneScreen("CrashScene", 2, "cmRestart", "cmMainMenu", "cmGarage");
		GameObject result = ZoneScreen("ResultScene", 3, "rmReplay", "rmNextZone", "rmFacebook", "rmTwitter", "rmMail");
		scene_pause p = pause.AddComponent<scene_pause>();
		p.targetButtons = pause.transform.Find("buttons");
		p.DisplayRay = pause.GetComponentInChildren(typeof(AnimationRayTime)) as AnimationRayTime;
		p.ThisScene = pause;
		p.RemoveAdsScene = noAds;
		p.Camera_1 = cam;
		p.Camera_2 = camMenu;
		scene_removeads_game a = noAds.AddComponent<scene_removeads_game>();
		a.targetButtons = noAds.transform.Find("buttons");
		a.DisplayRay = noAds.GetComponentInChildren(typeof(AnimationRayTime)) as AnimationRayTime;
		a.ThisScene = noAds;
		a.PauseScene = pause;
		scene_crash cr = crash.AddComponent<scene_crash>();
		cr.targetButtons = crash.transform.Find("buttons");
		cr.DisplayRay = crash.GetComponentInChildren(typeof(AnimationRayTime)) as AnimationRayTime;
		cr.ThisScene = crash;
		cr.Camera_1 = cam;
		cr.Camera_2 = camMenu;
		foreach (string text in new[] { "TextProgress", "TextBonus", "TextMaxSpeed", "CoinProgress", "CoinBonus", "CoinMaxSpeed", "CoinTotal", "TextHelp" })
			Build.Link(cr, text, Build.Text(crash, "crash_" + text));
		Build.Text(crash, "mtext_YouHave");
		scene_result s = result.AddComponent<scene_result>();
		s.targetButtons = result.transform.Find("buttons");
		s.DisplayRay = result.GetComponentInChildren(typeof(AnimationRayTime)) as AnimationRayTime;
		s.ThisScene = result;
		s.Camera_1 = cam;
		s.Camera_2 = camMenu;
		foreach (string text in new[] { "TextTime", "TextBonus", "TextMaxSpeed", "TextHealth", "TextShield", "CoinTime", "CoinBonus", "CoinMaxSpeed", "CoinHealth", "CoinShield", "CoinTotal" })
			Build.Link(s, text, Build.Text(result, "result_" + text));
		foreach (GameObject screen in new[] { pause, noAds, crash, result }) Build.Layer(screen.transform, LayerMask.NameToLayer("NewMenu"));

		// The track: the levels' stages and doors, and the lanes, cut into zones.
		float[] times = ZoneTimes[n - 1], stageAt = new float[5], doorAt = new float[5];
		float z = 20f;
		for (int i = 0; i < 5; i++)
		{
			stageAt[i] = z;
			doorAt[i] = z + 15f * (times[i] - (i == 0 ? 7f : 0f));
			z = doorAt[i] + 30f;
		}
		int count = (int)Math.Ceiling((doorAt[4] + 100f - ZoneStart) / ZoneLength) + 2;   // two more: the rewind reads two zones ahead
		GameObject zonesRoot = new GameObject("_zones"), zones = Build.Child(zonesRoot, "zones"), triggers = Build.Child(zonesRoot, "triggers");
		trigger_zone register = zonesRoot.AddComponent<trigger_zone>();
		register.Zones = zones;
		register.Triggers = triggers;
		for (int k = 1; k <= count; k++)
		{
			float from = ZoneStart + ZoneLength * (k - 1);
			Build.Box(Build.Child(zones, "zone_" + k), "ground", new Vector3(0f, -0.5f, from + ZoneLength / 2), new Vector3(ZoneWidth, 1f, ZoneLength), 9, false).tag = "road";
			GameObject over = Build.Box(triggers, "triggers_" + k, new Vector3(0f, 1f, from + ZoneLength / 2), new Vector3(ZoneWidth, 6f, ZoneLength), 24, true);
			Build.Box(over, "enter", new Vector3(0f, 1f, from + 0.5f), new Vector3(ZoneWidth, 4f, 1f), 24, true).AddComponent<trigger_zone>();
		}
		GameObject stages = new GameObject("stages"), doors = new GameObject("doors");
		g.targetStage = stages.transform;
		g.targetDoor = doors.transform;
		for (int i = 0; i < 5; i++)
		{
			Build.Box(stages, "stage_" + (i + 1), new Vector3(0f, 1.5f, stageAt[i]), new Vector3(ZoneWidth, 3f, 1f), 2, true).AddComponent<stage_complete>().level = i + 1;
			ZoneDoor(doors, i + 1, doorAt[i]);
			ZoneLaneItems(triggers, ZoneBonuses, -ZoneLane, stageAt[i], doorAt[i]);
			ZoneLaneItems(triggers, ZoneHazards[i], ZoneLane, stageAt[i], doorAt[i]);
		}
		for (int k = 1; k <= count; k++)   // as scene_game.Restart leaves them: zones 1 and 2 active, their boxes off
		{
			GameObject zone = zones.transform.Find("zone_" + k).gameObject, over = triggers.transform.Find("triggers_" + k).gameObject;
			if (k > 2) zone.SetActiveRecursively(false);
			if (k > 2) over.SetActiveRecursively(false);
			over.active = false;
		}

		g.targetObjBody = body.transform;
		g.targetObjElement = elements.transform;
		g.ResultScene = result;
		g.CrashScene = crash;
		g.PauseScene = pause;
		g.RemoveAdsScene = noAds;
		g.MaterialBase = Build.Mat("MaterialBase");
		g.MaterialGhost = Build.Mat("MaterialGhost");
		Build.Clips(g);
	}

	/// <summary>Door N (targetDoor's child): its box the bike passes (door_level), the closed door's box before it (eDoor, on when it shuts), its leaves and camera.</summary>
	static void ZoneDoor(GameObject doors, int level, float at)
	{
		GameObject door = Build.Box(doors, "door_" + level, new Vector3(0f, 1.5f, at), new Vector3(ZoneWidth, 3f, 1f), 2, true);
		door_level d = door.AddComponent<door_level>();
		d.level = level;
		d.DoorLeft = Build.Quad(door, "DoorLeft", new Vector3(-3f, 0f, 0f), 6f, 3f);
		d.DoorRight = Build.Quad(door, "DoorRight", new Vector3(3f, 0f, 0f), 6f, 3f);
		d.DoorLeft.AddComponent<Animation>();
		d.DoorRight.AddComponent<Animation>();
		d.AnimLeft = new AnimationClip { name = "AnimLeft", length = 2f };
		d.AnimRight = new AnimationClip { name = "AnimRight", length = 2f };
		GameObject closed = Build.Box(door, "door_closed", new Vector3(0f, 1.5f, at - 1.5f), new Vector3(ZoneWidth, 3f, 1f), 2, true);
		closed.tag = "eDoor";
		d.ColliderTrigger = closed.collider;
		d.ColliderTrigger.enabled = false;
		d.NumberLevel = Build.Quad(door, "NumberLevel", new Vector3(0f, 2f, 0f));
		d.DoorCamera = Build.Child(door, "DoorCamera", new Vector3(0f, 1.5f, 3f));
		d.DoorCamera.AddComponent<camera_door>();
		Camera look = Build.Cam(d.DoorCamera, "camera", Vector3.zero, Build.Mask("Default"), 0f, false);
		look.enabled = false;
		look.gameObject.AddComponent<LookAtTargetCamera>();
	}

	/// <summary>The items of a lane, evenly along a level, each under the triggers of the zone it lies in.</summary>
	static void ZoneLaneItems(GameObject triggers, string[] items, float x, float from, float to)
	{
		float step = Math.Min(40f, (to - from - 60f) / items.Length);
		for (int i = 0; i < items.Length; i++)
		{
			float z = from + 40f + step * i;
			Transform zone = triggers.transform.Find("triggers_" + (1 + (int)((z - ZoneStart) / ZoneLength)));
			string[] w = items[i].Split(' ');
			string tag = w[0];
			GameObject item = Build.Box(zone.gameObject, w[w.Length - 1], new Vector3(x, 1f, z), new Vector3(ZoneWidth / 2 - 2.5f, 2f, tag == "hole" ? 4f : 1f), tag.StartsWith("e") ? 22 : 2, true);
			if (tag == "hole")
			{
				item.AddComponent<hole>().trigger = item.collider;
				continue;
			}
			item.tag = tag;
			if (tag != "eElectro") continue;
			electric_ball ball = item.AddComponent<electric_ball>();
			ball.electricArc = Build.Child(item, "arc").AddComponent<LineRenderer>();
			ball.target = item.transform;
		}
	}

	/// <summary>A screen over the race: its buttons (targetButtons, buttonRay) on the menu grid, its ray and its own camera, in a place of its own.</summary>
	static GameObject ZoneScreen(string name, int place, params string[] buttons)
	{
		GameObject screen = Build.Child(null, name, new Vector3(20f * place, 200f, 0f));
		Build.Cam(screen, "camera", new Vector3(0f, 0f, -10f), Build.Mask("NewMenu"), 5f, true);
		GameObject parent = Build.Child(screen, "buttons");
		for (int i = 0; i < buttons.Length; i++) Build.Button<buttonRay>(parent, buttons[i], Build.Cell(i % 6, i / 6));
		Build.Quad(screen, "DisplayRay").AddComponent<AnimationRayTime>();
		return screen;
	}

	static GameObject ZoneOff(GameObject go)
	{
		go.active = false;
		return go;
	}
}
