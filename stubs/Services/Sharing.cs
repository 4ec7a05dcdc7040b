// Stand-in for the phone's sharing (Facebook, Twitter, mail from the result screen):
// it only hands the address it would open to Application.OpenURL, which prints it.
using System;
using UnityEngine;

namespace PhoneServices
{
	public static class Sharing
	{
		const string TEXT = "I finished a zone of a motorcycle tube racing game";

		public static void openFacebook()
		{
			Application.OpenURL("share://facebook?u=" + Uri.EscapeDataString(Store.PAGE));
		}

		public static void openTwitter()
		{
			Application.OpenURL("share://twitter?text=" + Uri.EscapeDataString(TEXT)
				+ "&url=" + Uri.EscapeDataString(Store.PAGE));
		}

		public static void openMail()
		{
			Application.OpenURL("mailto:?subject=" + Uri.EscapeDataString(TEXT)
				+ "&body=" + Uri.EscapeDataString(Store.PAGE));
		}
	}
}
