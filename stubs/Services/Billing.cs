// Stand-in for the phone's in-app billing plugin (coin packs and the remove-ads item).
// It answers UNPAID: a purchase the game asks for stays open and nothing is ever sent back,
// unless a test itself calls Billing.Pay(). Then the answer goes to the game the way the
// phone's plugin sends it: GameObject.Find(<settings object>).SendMessage("sendMsg", "<coins>")
// or SendMessage("removeAds", "").
using System.Globalization;
using UnityEngine;

namespace PhoneServices
{
	public static class Billing
	{
		// Coins in each pack of the get-coins screen (smGet_01..06 ask getInap(1..6)).
		// Neither the code nor the screens say the amounts: these are chosen.
		static readonly int[] COINS_PACK = { 5000, 10000, 25000, 50000, 100000, 250000 };

		const int NONE = 0;
		const int ADS = -1;

		static bool connected;
		static string receiver;
		static int asked = NONE; // 1..6 a coin pack, ADS the remove-ads item

		// The get-coins screen opens: connect; `settingsObject` is the name of the object
		// carrying the game's settings component, which receives the answers.
		public static void initInap(string settingsObject)
		{
			connected = true;
			receiver = settingsObject;
			asked = NONE;
		}

		public static void getInap(int pack)
		{
			if (!connected || pack < 1 || pack > COINS_PACK.Length)
			{
				Debug.Log("Billing: no purchase (not connected or no pack " + pack + ")");
				return;
			}
			asked = pack;
			Debug.Log("Billing: " + COINS_PACK[pack - 1] + " coins asked for, unpaid");
		}

		// The remove-ads screen's buy and restore buttons: connect and ask for the item.
		public static void initInapAds(string settingsObject)
		{
			connected = true;
			receiver = settingsObject;
			asked = ADS;
			Debug.Log("Billing: remove ads asked for, unpaid");
		}

		public static void disconectBilling()
		{
			connected = false;
			asked = NONE;
		}

		// For tests only: the purchase the game asked for is paid and answered.
		// Returns false when nothing is asked for or nobody receives the answer.
		public static bool Pay()
		{
			if (!connected || asked == NONE)
				return false;
			GameObject target = receiver == null ? null : GameObject.Find(receiver);
			if (target == null)
				return false;
			int item = asked;
			asked = NONE;
			if (item == ADS)
				target.SendMessage("removeAds", "");
			else
				target.SendMessage("sendMsg", COINS_PACK[item - 1].ToString(CultureInfo.InvariantCulture));
			return true;
		}
	}
}
