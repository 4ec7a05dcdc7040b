// The host's scene builders for "preloader" and "menu_scene", standing in for Unity's scene files:
// exactly the objects, names, hierarchy, layers, components and public-field links the game's scripts
// look up, art left blank. Menu buttons lie on the grid of Build.Cell in front of the orthographic menu
// camera (layer Default); only one menu screen is active at a time, so screens share the grid.
using System;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// "preloader", loaded first. What lives through the whole game: "settings" (kept by settings.Awake) with
	/// Sound and its audio sources, ImportCs and label_screen (the curtain); "PreloaderScreen", the loading
	/// screen between menu and race (kept and hidden by preloader_game.Start). And the start screen
	/// "preloader" (kept by scene_preloader.Start) that loads menu_scene and is destroyed on the first tap.
	/// </summary>
	public static void Preloader()
	{
		// The name matters: billing answers are sent to the object carrying settings, and ImportCs
		// reports that object's name.
		GameObject keep = new GameObject("settings");
		keep.AddComponent<settings>();

		// The sources are made before Sound is added: Sound.Awake finds each one by name with
		// GameObject.Find. A missing one makes Awake throw.
		GameObject soundObj = Build.Child(keep, "Sound");
		foreach (string source in new[] { "audio_source_1", "audio_source_2", "audio_source_3", "audio_ray", "audio_button",
			"audio_source_one", "audio_source_loop", "audio_dictor", "audio_fon", "audio_fon_menu" })
			Build.Child(soundObj, source).AddComponent<AudioSource>();
		Sound sound = soundObj.AddComponent<Sound>();
		Build.Clips(sound);
		// Two clips, so Sound's rule of not repeating the last background track has another track
		// to switch to.
		sound.SoundsFon = new[] { Build.Clip("SoundsFon_1"), Build.Clip("SoundsFon_2") };

		Build.Child(keep, "ImportCs").AddComponent(typeof(ImportCs));

		GameObject curtain = Build.Child(keep, "label_screen");
		Camera curtainCam = Build.Cam(curtain, "Camera_1", new Vector3(0f, 0f, -10f), 0, 10f, true);
		GUITexture top = Build.Gui(curtain, "ScreenGuiTop"), down = Build.Gui(curtain, "ScreenGuiDown");
		GameObject loading = new GameObject("PreloaderScreen");
		TextMesh loadingText = Build.Text(loading, "Text");
		GUITexture loadingBar = Build.Gui(loading, "ScreenGui");
		preloader_game loader = Build.Child(loading, "preloader_game").AddComponent<preloader_game>();
		loader.Text = loadingText;
		loader.ScreenGui = loadingBar;
		label_screen label = curtain.AddComponent<label_screen>();
		label.PreloaderScreen = loading;
		label.Camera_1 = curtainCam;
		label.ScreenGuiTop = top;
		label.ScreenGuiDown = down;

		GameObject start = new GameObject("preloader");
		TextMesh startText = Build.Text(start, "Text");
		startText.gameObject.AddComponent<Animation>();
		GUITexture startBar = Build.Gui(start, "ScreenGui"), background = Build.Gui(start, "BgGui");
		scene_preloader preloader = Build.Child(start, "scene_preloader").AddComponent<scene_preloader>();
		preloader.Text = startText;
		preloader.ClipAlpha = new AnimationClip();
		preloader.ScreenGui = startBar;
		preloader.BgGui = background;
	}

	/// <summary>
	/// "menu_scene": "OptionsMenu" with scene_menu, the menu camera and the nine screens. Each screen's script
	/// sits on the screen's object (its ThisScene), hides the screen at the end of its Start and sets its
	/// settings.LOAD_MENU slot: getcoins 0, main 1, settings 2, zones 3, garage 4, help 5, rate and records 6, remove ads 7.
	/// </summary>
	public static void Menu()
	{
		GameObject menu = new GameObject("OptionsMenu");
		menu.AddComponent<AudioListener>();   // scene_help swaps it with the help camera's
		Camera cam = Build.Cam(menu, "MenuCamera", new Vector3(0f, 0f, -10f), Build.Mask("Default"), 0f, true);
		// Made before the screens: scripts start in creation order, and SoundController.Start must gather the
		// slider's segments before scene_settings.Start hides the slider (else SetState meets no segments).
		GameObject volume = VolumeSlider(cam);

		// All nine screens exist before any is wired, because the screens link to one another.
		GameObject main = Build.Child(menu, "OptionsMain"), options = Build.Child(menu, "OptionsSettings"),
			zones = Build.Child(menu, "OptionsZones"), garage = Build.Child(menu, "OptionsGarage"),
			help = Build.Child(menu, "OptionsHelp"), coins = Build.Child(menu, "OptionsGetCoins"),
			rate = Build.Child(menu, "OptionsRate"), records = Build.Child(menu, "OptionsRecords"),
			noAds = Build.Child(menu, "OptionsRemoveAds");   // settings.removeAds finds it by this name

		MainScreen(main, cam, options, zones, coins, rate, records, noAds);
		SettingsScreen(options, volume, main);
		ZonesScreen(zones, cam, main, help, garage);
		GarageScreen(garage, cam, zones, coins);
		HelpScreen(help, zones);
		GetCoinsScreen(coins);
		RateScreen(rate, zones);
		RecordsScreen(records, main);
		RemoveAdsScreen(noAds, main);

		// Added after the screens. Since scripts start in creation order, its Start runs after
		// each screen's Start has hidden that screen.
		scene_menu m = menu.AddComponent<scene_menu>();
		m.MainScene = main;
		m.SettingsScene = options;
		m.ZoneSelectScene = zones;
		m.HelpScene = help;
		m.GarageScene = garage;
		m.GetCoinsScene = coins;
		m.RateScene = rate;
		m.RecordScene = records;
		m.RemoveAdsScene = noAds;
	}

	/// <summary>Buttons of class T under a new "buttons" object of the screen (the script's targetButtons), on the grid from the top-left cell on.</summary>
	static GameObject[] MenuButtons<T>(GameObject screen, params string[] names) where T : Component
	{
		// Each screen script gets this parent through b[0].transform.parent, so at least one name
		// must be given.
		GameObject parent = Build.Child(screen, "buttons");
		GameObject[] buttons = new GameObject[names.Length];
		// Six cells per row: i = 7 lands in Cell(1, 1).
		for (int i = 0; i < names.Length; i++) buttons[i] = Build.Button<T>(parent, names[i], Build.Cell(i % 6, i / 6));
		return buttons;
	}

	/// <summary>The sweep that reveals a screen's buttons (the script's DisplayRay).</summary>
	static AnimationRay MenuRay(GameObject screen)
	{
		return Build.Quad(screen, "DisplayRay").AddComponent<AnimationRay>();
	}

	static void MainScreen(GameObject s, Camera cam, GameObject options, GameObject zones, GameObject coins, GameObject rate, GameObject records, GameObject noAds)
	{
		GameObject[] b = MenuButtons<buttonRay>(s, "mmTimeMode", "mmSettings", "mmRecords", "mmGetCoins", "mmRemoveAds");
		Build.Text(s, "mtext_YouHave");
		Build.Child(s, "mcoin_have");
		AnimationRay ray = MenuRay(s);
		GUITexture gui = Build.Gui(s, "ScreenGui");
		scene_main c = s.AddComponent<scene_main>();
		c.targetButtons = b[0].transform.parent;
		c.DisplayRay = ray;
		c.ScreenGui = gui;
		c.ThisScene = s;
		c.SettingsScene = options;
		c.ZoneSelectScene = zones;
		c.GetCoinsScene = coins;
		c.RateScene = rate;
		c.RecordScene = records;
		c.RemoveAdsScene = noAds;
		// The main screen uses the one menu camera for both camera slots.
		c.Camera_1 = c.Camera_2 = cam;
	}

	/// <summary>
	/// The volume slider of the settings popup, "ControllerS" with SoundController: 18 segments in a row,
	/// mesh colliders whose names end in their number 1..18 after 25 characters, as SoundController parses them.
	/// </summary>
	static GameObject VolumeSlider(Camera cam)
	{
		const string segment = "volume_controller_segment";   // 25 characters
		// Built at the top level so it exists before the screens. SettingsScreen later moves it
		// under the settings screen.
		GameObject slider = Build.Quad(null, "ControllerS", new Vector3(0f, -1.8f, 0f));
		for (int i = 0; i < 18; i++)
		{
			// Names run from "…segment01" to "…segment18", two digits after the 25-character
			// prefix. x runs from -3.4 to 3.4 in steps of 0.4.
			GameObject seg = Build.Child(slider, segment + (i + 1).ToString("00"), new Vector3(-3.4f + 0.4f * i, 0f, 0f));
			seg.transform.localScale = new Vector3(0.35f, 0.6f, 1f);
			// A mesh collider on each segment lets the pointer pick it on its own.
			seg.AddComponent<MeshCollider>();
		}
		SoundController controller = slider.AddComponent<SoundController>();
		controller.cam = cam;
		controller.ControllerS = slider;
		return slider;
	}

	static void SettingsScreen(GameObject s, GameObject volume, GameObject main)
	{
		GameObject[] b = MenuButtons<buttonRayMouse>(s, "smSound", "smMusic", "smVibration", "smCamera", "smReset", "smRestProgres", "smBack");
		for (int i = 0; i < 4; i++) b[i].AddComponent<AnimationJs>();   // the animated icons of sound, music, vibration, camera
		GameObject labels = Build.Child(s, "labels");   // targetCloseObj: hidden while a popup shows
		foreach (string label in new[] { "text_Sound", "text_Music", "text_Vibration", "text_Camera" }) Build.Quad(labels, label);
		// The popups: the volume slider with on/off and back, and the reset-progress question.
		GameObject fon = Build.Quad(s, "LableFon", new Vector3(0f, 0f, 1f));
		// Now under the settings screen, so it shows and hides with that screen.
		volume.transform.parent = s.transform;
		// Row 2 is free for the popups: the seven screen buttons fill row 0 and the first cell of
		// row 1.
		GameObject soundB = Build.Button<buttonRayMouse>(s, "SoundB", Build.Cell(0, 2));
		GameObject musicB = Build.Button<buttonRayMouse>(s, "MusicB", Build.Cell(1, 2));
		soundB.AddComponent<AnimationJs>();
		musicB.AddComponent<AnimationJs>();
		GameObject back = Build.Button<buttonRayMouse>(s, "BackFon", Build.Cell(2, 2));
		GameObject yes = Build.Button<buttonRayMouse>(s, "YesB", Build.Cell(3, 2));
		GameObject no = Build.Button<buttonRayMouse>(s, "NoB", Build.Cell(4, 2));
		GameObject question = Build.Quad(s, "TextResetPro");
		AnimationRay ray = MenuRay(s);
		GUITexture gui = Build.Gui(s, "ScreenGui");
		scene_settings c = s.AddComponent<scene_settings>();
		c.targetButtons = b[0].transform.parent;
		c.targetCloseObj = labels.transform;
		c.DisplayRay = ray;
		c.ScreenGui = gui;
		c.ControllerS = volume;
		c.SoundB = soundB;
		c.MusicB = musicB;
		c.LableFon = fon;
		c.BackFon = back;
		c.YesB = yes;
		c.NoB = no;
		c.TextResetPro = question;
		c.ThisScene = s;
		c.MainScene = main;
	}

	static void ZonesScreen(GameObject s, Camera cam, GameObject main, GameObject help, GameObject garage)
	{
		GameObject[] b = MenuButtons<buttonRayMouse>(s, "zmLeft", "zmRight", "zmPlay", "zmUpgrade", "zmHelp", "zmBack");
		// The zone tiles (tutorial, zones 1-4, the one to come). Tiles 0, 1, 2 give scene_zones the left, centre
		// and right places (further tiles stack behind the side ones); the centred tile is tapped to play.
		GameObject tiles = Build.Child(s, "tiles");
		// x = 2.4 · min(i − 1, 1): tile 0 sits at -2.4, tile 1 at 0, and tiles 2 to 5 at 2.4.
		for (int i = 0; i < 6; i++) Build.Button<buttonRayMouse>(tiles, "zmZone_" + i, new Vector3(2.4f * Math.Min(i - 1, 1), 0f, 0f));
		Build.Text(s, "text_Stage");
		Build.Text(s, "text_Progress");
		GameObject popup = Build.Child(s, "Popup");   // the reward for a finished zone: two texts
		Build.Text(popup, "popup_text_1");
		Build.Text(popup, "popup_text_2");
		AnimationRay ray = MenuRay(s);
		GUITexture gui = Build.Gui(s, "ScreenGui");
		scene_zones c = s.AddComponent<scene_zones>();
		c.targetButtons = b[0].transform.parent;
		c.targetObj = tiles.transform;
		c.DisplayRay = ray;
		c.ScreenGui = gui;
		c.Popup = popup;
		c.MaterialLock = Build.Mat("MaterialLock");
		c.Camera_3 = cam;   // switched off while the reward popup shows
		c.ThisScene = s;
		c.MainScene = main;
		c.HelpScene = help;
		c.UpgradeScene = garage;
	}

	// The garage's 11 categories (scene_upgrade's index), their levels (settings.COUNT_OBJ), the value texts
	// scene_upgrade writes in each, and the 9 description/indicator groups (its indexText).
	static readonly string[] GarageCategory = { "Engine", "Nitro", "Turbine", "Spoiler", "Aerodynamic", "Tires", "Shield", "Body", "SlowMotion", "Ghost", "TimeRewind" };
	/// <summary>
	/// All four arrays below are read with the same index as GarageCategory, so they must keep the
	/// same length and order.
	/// </summary>
	static readonly int[] GarageLevels = { 3, 3, 3, 1, 1, 1, 3, 1, 1, 1, 1 };
	static readonly int[] GarageValueTexts = { 1, 2, 1, 0, 0, 0, 1, 1, 0, 0, 0 };
	static readonly string[] GarageGroup = { "Engine", "Nitro", "Turbine", "BodyKit", "Shield", "Body", "SlowMotion", "Ghost", "TimeRewind" };
	/// <summary>
	/// Each name is both the bar's object name and the name passed to Build.Link.
	/// </summary>
	static readonly string[] GarageScales = { "ScaleHp", "ScaleShield", "ScaleSpeed", "ScaleAccel", "ScaleNitro", "ScaleHpPlus", "ScaleShieldPlus",
		"ScaleSpeedPlus", "ScaleAccelPlus", "ScaleNitroPlus", "ScaleShieldMinus", "ScaleSpeedMinus", "ScaleAccelMinus" };

	static GameObject Bar(GameObject parent, string name)
	{
		GameObject bar = Build.Quad(parent, name);
		bar.AddComponent<atlas_set>();
		return bar;
	}

	static void GarageScreen(GameObject s, Camera cam, GameObject zones, GameObject coins)
	{
		GameObject[] b = MenuButtons<buttonRayMouse>(s, "umLeft", "umRight", "umBack", "umGetCoins");
		// Row 3 is free: the four screen buttons take only row 0.
		GameObject buy = Build.Button<buttonRayMouse>(s, "umBuy", Build.Cell(0, 3));
		GameObject sell = Build.Button<buttonRayMouse>(s, "umSell", Build.Cell(1, 3));
		GameObject use = Build.Button<buttonRayMouse>(s, "umUse", Build.Cell(2, 3));
		GameObject popup = Build.Child(s, "Popup");   // selling: pmYes / pmNo and two texts
		Build.Button<buttonRayMouse>(popup, "pmYes", Build.Cell(3, 3));
		Build.Button<buttonRayMouse>(popup, "pmNo", Build.Cell(4, 3));
		Build.Text(popup, "popup_text_1");
		Build.Text(popup, "popup_text_2");

		// The bike on its pivot: "motorcycle" combines its body parts (CombineChildrenPro); beside it the
		// armor/shield elements and the fitted parts of each category and level.
		GameObject pivot = Build.Child(s, "pivot_moto", new Vector3(0f, 0f, 2f));
		GameObject moto = Build.Quad(pivot, "motorcycle");
		moto.AddComponent<CombineChildrenPro>();
		GameObject body = Build.Child(moto, "body");
		string[] bodyGroups = { "base", "tires", "turbine", "spoiler", "aerodynamic" };
		// Part counts per body group, in the same order as bodyGroups, named part_1 up to the
		// count.
		int[] bodyParts = { 1, 2, 3, 1, 1 };
		for (int i = 0; i < bodyGroups.Length; i++)
		{
			GameObject group = Build.Child(body, bodyGroups[i]);
			for (int j = 1; j <= bodyParts[i]; j++) Build.Quad(group, "part_" + j);
		}
		GameObject elements = Build.Child(pivot, "elements");
		foreach (string element in new[] { "armor", "shield_1", "shield_2", "shield_3", "shield_4" }) Build.Quad(elements, element);
		GameObject parts = Build.Child(pivot, "parts");
		// The cards of each category's levels (each with its "mark" of bought) and each category's title with its value texts.
		GameObject items = Build.Child(s, "items"), titles = Build.Child(s, "titles");
		for (int i = 0; i < GarageCategory.Length; i++)
		{
			GameObject part = Build.Child(parts, GarageCategory[i]), item = Build.Child(items, GarageCategory[i]);
			for (int j = 1; j <= GarageLevels[i]; j++)
			{
				Build.Quad(part, "level_" + j);
				Build.Quad(Build.Child(item, "level_" + j), "mark");
			}
			GameObject title = Build.Quad(titles, GarageCategory[i]);
			for (int k = 1; k <= GarageValueTexts[i]; k++) Build.Text(title, "value_" + k);
		}
		GameObject about = Build.Child(s, "about"), indicator = Build.Child(s, "indicator");
		foreach (string group in GarageGroup)
		{
			Build.Quad(about, group);
			Build.Child(indicator, group);
		}
		TextMesh tScale = Build.Text(s, "text_TScale"), ghost = Build.Text(s, "text_Ghost"), rewind = Build.Text(s, "text_TRewind");
		Build.Text(s, "text_Cost");
		Build.Text(s, "text_YouHave");
		Build.Child(s, "coin_have");

		// The value bars (scene_upgrade_value), the handling bars (handling) and the handling slider (slider_control).
		GameObject values = Build.Child(s, "values");
		GameObject[] scales = new GameObject[GarageScales.Length];
		for (int i = 0; i < scales.Length; i++) scales[i] = Bar(values, GarageScales[i]);
		GameObject handlingTop = Bar(values, "ScaleTop"), handlingMidle = Bar(values, "ScaleMidle");
		GameObject slider = Build.Child(s, "handling_slider");
		GameObject[] steps = new GameObject[4];
		// The four handling steps lie on row 4, below the buy/sell row.
		for (int k = 0; k < 4; k++) steps[k] = Build.Button(slider, "Slider_0" + k, Build.Cell(k, 4));
		GameObject point = Build.Child(slider, "Point");
		AnimationRay ray = MenuRay(s);
		GUITexture gui = Build.Gui(s, "ScreenGui");

		scene_upgrade_value value = s.AddComponent<scene_upgrade_value>();
		for (int i = 0; i < scales.Length; i++) Build.Link(value, GarageScales[i], scales[i]);
		s.AddComponent<scene_upgrate_cost>();
		slider_control control = s.AddComponent<slider_control>();
		control.Slider_00 = steps[0];
		control.Slider_01 = steps[1];
		control.Slider_02 = steps[2];
		control.Slider_03 = steps[3];
		control.Point = point;
		control.cam = cam;
		handling h = s.AddComponent<handling>();
		h.ScaleTop = handlingTop;
		h.ScaleMidle = handlingMidle;
		// Added last of the garage scripts, so under the creation-order start it starts after the
		// value, cost, slider and handling scripts.
		scene_upgrade c = s.AddComponent<scene_upgrade>();
		c.targetButtons = b[0].transform.parent;
		c.targetObj = items.transform;
		c.targetObjMoto = parts.transform;
		c.targetObjBody = body.transform;
		c.targetObjElement = elements.transform;
		c.targetText = titles.transform;
		c.targetTextU = about.transform;
		c.targetIndicator = indicator.transform;
		c.textTScale = tScale;
		c.textGhost = ghost;
		c.textTRewind = rewind;
		c.Buy = buy;
		c.Sell = sell;
		c.Use = use;
		c.Popup = popup;
		c.DisplayRay = ray;
		c.ScreenGui = gui;
		c.Material0 = Build.Mat("Material0");
		c.ThisScene = s;
		c.ZoneSelectScene = zones;
		c.GetCoinsScene = coins;
	}

	static void HelpScreen(GameObject s, GameObject zones)
	{
		GameObject[] b = MenuButtons<buttonRayMouse>(s, "hmLeft", "hmRight", "hmBack");
		// The 10 help pages on layer HelpMenu, seen by the help camera that scene_help moves from page to page;
		// each page is a text (its words stand in for the page's art), so `show` tells which page is up.
		Camera helpCam = Build.Cam(s, "HelpCamera", new Vector3(-44f, 0f, -1f), Build.Mask("HelpMenu"), -1f, false);
		// Disabled, so only the menu's listener is live until scene_help swaps them.
		helpCam.gameObject.AddComponent<AudioListener>().enabled = false;
		GameObject pages = Build.Child(s, "pages");
		for (int i = 0; i < 10; i++)
			Build.Text(pages, "page_" + (i + 1), new Vector3(-44f - 16f * i, 0f, 1f), "help page " + (i + 1) + " of 10").gameObject.layer = LayerMask.NameToLayer("HelpMenu");
		AnimationRay ray = MenuRay(s);
		GUITexture gui = Build.Gui(s, "ScreenGui");
		scene_help c = s.AddComponent<scene_help>();
		c.targetButtons = b[0].transform.parent;
		c.targetText = pages.transform;
		c.CameraTarget = helpCam;
		c.DisplayRay = ray;
		c.ScreenGui = gui;
		c.ThisScene = s;
		c.ZoneSelectScene = zones;
	}

	static void GetCoinsScreen(GameObject s)
	{
		// "smBack" also exists on the settings screen. Since only one screen is active at a time,
		// a lookup by name finds the one showing.
		GameObject[] b = MenuButtons<buttonRay>(s, "smBack", "smGet_01", "smGet_02", "smGet_03", "smGet_04", "smGet_05", "smGet_06");
		AnimationRay ray = MenuRay(s);
		scene_getcoins c = s.AddComponent<scene_getcoins>();
		c.targetButtons = b[0].transform.parent;
		c.DisplayRay = ray;
		c.ThisScene = s;
	}

	static void RateScreen(GameObject s, GameObject zones)
	{
		GameObject[] b = MenuButtons<buttonRay>(s, "imRate", "imNever", "imSkip");
		AnimationRay ray = MenuRay(s);
		scene_rate c = s.AddComponent<scene_rate>();
		c.targetButtons = b[0].transform.parent;
		c.DisplayRay = ray;
		c.ThisScene = s;
		c.ZoneSelectScene = zones;
	}

	static void RecordsScreen(GameObject s, GameObject main)
	{
		GameObject[] b = MenuButtons<buttonRay>(s, "imBack", "imMe", "imTop", "imLeft", "imRight", "imUp", "imDown");
		// The score table, 8 lines of rank, player name and score, filled by the score server's answers.
		string[] columns = { "rank", "name", "score" };
		Transform[] table = new Transform[3];
		for (int k = 0; k < 3; k++)
		{
			GameObject column = Build.Child(s, columns[k] + "s");
			for (int line = 1; line <= 8; line++) Build.Text(column, columns[k] + "_" + line);
			table[k] = column.transform;
		}
		TextMesh zone = Build.Text(s, "text_Zone");
		AnimationRay ray = MenuRay(s);
		GUITexture gui = Build.Gui(s, "ScreenGui");
		scene_records c = s.AddComponent<scene_records>();
		c.targetButtons = b[0].transform.parent;
		// N, P and S receive the rank, name and score columns, in that order.
		c.targetTextN = table[0];
		c.targetTextP = table[1];
		c.targetTextS = table[2];
		c.textZone = zone;
		c.DisplayRay = ray;
		c.ScreenGui = gui;
		c.ThisScene = s;
		c.MainScene = main;
	}

	static void RemoveAdsScreen(GameObject s, GameObject main)
	{
		GameObject[] b = MenuButtons<buttonRay>(s, "rmCancel", "rmRemoveAds", "rmRestorePurchace");
		AnimationRay ray = MenuRay(s);
		scene_removeads c = s.AddComponent<scene_removeads>();
		c.targetButtons = b[0].transform.parent;
		c.DisplayRay = ray;
		c.ThisScene = s;
		c.MainScene = main;
	}
}
