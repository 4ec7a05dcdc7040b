/// <summary>
/// Shows the price of the selected upgrade and the player's coin count. Each FixedUpdate reads the
/// price from Matrix using index and d from the scene_upgrade on the same GameObject, and rolls the
/// shown coin count toward settings.COINS. IntToString separates thousands with dots and writes 'o'
/// for each zero.
/// </summary>
[System.Serializable] public class scene_upgrate_cost : UnityEngine.MonoBehaviour
{
	private UnityEngine.TextMesh TextCost;
	private UnityEngine.TextMesh TextHave;
	private UnityEngine.GameObject CoinHave;
	private float CoinHaveStartX;
	private int costTemp;
	private int haveTemp;
	private string StrTemp;
	private scene_upgrade Upgrade;
	/// <summary>
	/// Prices indexed by Upgrade.index, then Upgrade.d; rows hold three or one entries, so d must
	/// stay inside its row or the lookup throws.
	/// </summary>
	public int[][] Matrix;
										public scene_upgrate_cost ()
	{
		Matrix = new int[][]{new int[]{7000, 13500, 25000}, new int[]{1000, 3200, 8500}, new int[]{3500, 7500, 12000}, new int[]{3000}, new int[]{6300}, new int[]{10700}, new int[]{500, 8100, 17500}, new int[]{3500}, new int[]{1100}, new int[]{6500}, new int[]{200}};
	}
			public virtual void Start()
	{
		TextCost = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("text_Cost").GetComponent(typeof(UnityEngine.TextMesh));
		TextHave = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("text_YouHave").GetComponent(typeof(UnityEngine.TextMesh));
		CoinHave = UnityEngine.GameObject.Find("coin_have");
		Upgrade = (scene_upgrade)GetComponent(typeof(scene_upgrade));
		CoinHaveStartX = CoinHave.transform.localPosition.x;
		// No price is 0, so the first FixedUpdate always writes the cost text.
		costTemp = 0;
		haveTemp = settings.COINS;
		StrTemp = IntToString(haveTemp);
		TextHave.text = "you have: " + StrTemp;
	}
			public virtual void FixedUpdate()
	{
		if (costTemp != Matrix[Upgrade.index][Upgrade.d])
		{
			costTemp = Matrix[Upgrade.index][Upgrade.d];
			StrTemp = IntToString(costTemp);
			// The coroutine blanks the text and writes the new price 0.1 s later.
			StartCoroutine_Auto(setTextMesh(TextCost, "cost: " + StrTemp));
		}
		if (haveTemp != settings.COINS)
		{
			haveTemp = (int)offsetCoins(haveTemp, settings.COINS);
			StrTemp = IntToString(haveTemp);
			TextHave.text = string.Empty;
			TextHave.text = "you have: " + StrTemp;
		}
	}
			public virtual string IntToString(int n)
	{
		// Example: 13500 gives "135oo"; that is longer than three, so the result is
		// IntToString(13) + "." + "5oo" = "13.5oo".
		string s = n.ToString("f0");
		s = s.Replace("0", "o");
		if (s.Length > 3)
		{
			string thousands = IntToString(n / 1000);
			string lastThree = s.Substring(s.Length - 3, 3);
			s = thousands + "." + lastThree;
		}
		return s;
	}
			public virtual float offsetCoins(float offsetTemp, float offsetFinish)
	{
		int sign1;
		// The 50000 floor closes any gap within a few steps: 1000 toward 5000 at deltaTime 0.02
		// steps by 1080, to 2080.
		float speed = (System.Math.Abs(offsetTemp - offsetFinish) + 50000);
		if (offsetTemp <= offsetFinish)
		{
			sign1 = 1;
		}
		else
		{
			sign1 = -1;
		}
		if (((sign1 * offsetTemp) + ((sign1 * speed) * UnityEngine.Time.deltaTime)) <= (sign1 * offsetFinish))
		{
			offsetTemp += ((sign1 * speed) * UnityEngine.Time.deltaTime);
		}
		else
		{
			offsetTemp = offsetFinish;
		}
		return offsetTemp;
	}
			public virtual System.Collections.IEnumerator setTextMesh(UnityEngine.TextMesh transText, string str)
	{
		transText.text = string.Empty;
		yield return new UnityEngine.WaitForSeconds(0.10f);
		transText.text = str;
	}
			public virtual void Main()
	{
	}
}
