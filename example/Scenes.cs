// The host's scene builder: it stands for Unity's scene files and project settings (layer names).
// Each scene the scripts load is built as plain objects by a method of this class.
using System;
using UnityEngine;

static partial class Scenes
{
	/// <summary>The project's layer names: the scripts use 8 (tube walls), 9 (Ground), 10 (tube rotation), 11 (bike), 22 and 24 by number.</summary>
	public static void Layers()
	{
		Host.LayerNames[9] = "Ground";
		Host.LayerNames[12] = "GameMenu";
		Host.LayerNames[13] = "HelpMenu";
		Host.LayerNames[14] = "NewMenu";
	}

	public static void Load(string scene)
	{
		switch (scene)
		{
			case "preloader": Preloader(); break;
			case "menu_scene": Menu(); break;
			case "zone_1": Zone(1); break;
			case "zone_2": Zone(2); break;
			case "zone_3": Zone(3); break;
			case "zone_4": Zone(4); break;
			case "tutorial_scene": Tutorial(); break;
			default: throw new ArgumentException("no scene " + scene);
		}
	}
}
