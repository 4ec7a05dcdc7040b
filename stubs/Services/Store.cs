// Stand-in for the phone's store app (the game's page, opened by the rate screen):
// it only hands the address to Application.OpenURL, which prints it.
using UnityEngine;

namespace PhoneServices
{
	public static class Store
	{
		public const string PAGE = "market://details?id=moto.tube.racing";

		public static void openMarket()
		{
			Application.OpenURL(PAGE);
		}
	}
}
