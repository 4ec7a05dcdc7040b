// Stand-in for the phone's ad network module (the "AVKO" banner plugin behind ImportCs):
// it draws nothing, it only remembers whether the banner is shown and where.
using UnityEngine;

namespace PhoneServices
{
	public static class Ads
	{
		static bool started;

		// True while the banner would be on the screen.
		public static bool shown { get; private set; }
		// The place the game last asked for (its two numbers, as the game passes them).
		public static int positionX { get; private set; }
		public static int positionY { get; private set; }

		// Loads the module; the banner stays hidden until a place is asked for.
		public static void initModuleAVKO()
		{
			started = true;
			shown = false;
		}

		public static void setPositionModuleAVKO(int x, int y)
		{
			if (!started)
			{
				Debug.Log("Ads: module not loaded, no banner");
				return;
			}
			positionX = x;
			positionY = y;
			shown = true;
		}

		public static void doNotDisplayModuleAVKO()
		{
			shown = false;
		}

		// The game quits: the module is unloaded.
		public static void finish()
		{
			shown = false;
			started = false;
		}
	}
}
