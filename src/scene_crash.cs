/*
 * Runs the results screen shown after a crash. Start collects the buttons under targetButtons,
 * finds the shared scene objects, then hides the screen and sets isStart. Each later OnEnable,
 * once isStart is set, fills the score and coin texts from scene_game's static values, adds the
 * total to settings.COINS, saves, and starts the ray sweep. While Time.timeScale is 0, Update
 * fires a ray or flashes a random button every five real seconds. It also reveals buttons as the
 * ray offset passes thresholds, and polls each button's stateUp flag to restart or to load
 * menu_scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scene_crash : MonoBehaviour
{

	public AnimationRayTime DisplayRay;
	public Transform targetButtons;
    private UnityScript.Lang.Array mButtons;
	private int index;
    private GameObject trans;
	
	public IEnumerator Start () 
	{
		index = 0;
				
		mButtons = new UnityScript.Lang.Array();
		foreach (Transform child in targetButtons.transform)
        {
			mButtons.Add(child.gameObject);
			// The child's name decides which field it fills. Update reads all three fields, so
			// each of these children must exist.
			if (child.name == "cmRestart") {ReplayObj = child.gameObject;}
			else if (child.name == "cmMainMenu") {MainObj = child.gameObject;}
            else if (child.name == "cmGarage") { GarageObj = child.gameObject; }
		}
		mSound = FindObjectOfType(typeof(Sound)) as Sound;
		LoadingScene = FindObjectOfType(typeof(label_screen)) as label_screen;
		GameScene = FindObjectOfType(typeof(scene_game)) as scene_game;
		mImport = FindObjectOfType(typeof(ImportCs)) as ImportCs;
		TextHave = (GameObject.Find("mtext_YouHave").GetComponent(typeof(TextMesh))) as TextMesh;
		
		yield return new WaitForSeconds(0.1f);
		timeRand = Time.realtimeSinceStartup + 5;
		
		// isStart is set before the screen is hidden, so every later OnEnable fills the results,
		// while any earlier one does nothing.
		isStart = true;
		ThisScene.SetActiveRecursively(false);
	}
	
	private GameObject ReplayObj, MainObj, GarageObj;
	
	public TextMesh TextProgress, TextBonus, TextMaxSpeed, CoinProgress, CoinBonus, CoinMaxSpeed, CoinTotal, TextHelp;
	
	 [System.NonSerialized]
	public static string[] TEXT_HELP = new string[] {"Buy Engine, Turbine and Nitro at the Garage.\nIt makes your bike faster.",
	 									"Buy Spoiler, Tires and Aerodynamic at the Garage.\nIt increases your bike control.",
	 									"Buy Shield and upgrade Titanic Body at the Garage.\nIt allows you to absorb more damage.",
	 									"Buy Slow Motion, Ghost or Flashback at the Garage."};
	
	private string StrTemp;
	private int total;
																			
	public void OnEnable()
	{
		if(isStart)
		{
			Camera_1.enabled = false;
			Camera_2.enabled = false;
			
			// Progress is (INDEX_LEVEL - 1) * 20 percent, so level 3 shows 40%.
			TextProgress.text = IntToString((scene_game.INDEX_LEVEL - 1) * 20) + "%";
			TextBonus.text = IntToString(scene_game.COUNT_BONUS);
			TextMaxSpeed.text = IntToString((int)(scene_game.MAX_SPEED_SAVE * 10));
			
			// Coins are 150 per passed level, 10 per bonus and max speed times ten, truncated. For
			// example, level 3 with 4 bonuses and MAX_SPEED_SAVE 12.5 gives 300 + 40 + 125 = 465.
			int coinP = (scene_game.INDEX_LEVEL - 1) * 150;
			StrTemp = IntToStringPoint(coinP);
			CoinProgress.text = StrTemp;
			
			int coinB = scene_game.COUNT_BONUS * 10;
			StrTemp = IntToStringPoint(coinB);
			CoinBonus.text = StrTemp;
			
			int coinMax = (int)(scene_game.MAX_SPEED_SAVE * 10);
			StrTemp = IntToStringPoint(coinMax);
			CoinMaxSpeed.text = StrTemp;
			total = coinP + coinB + coinMax;
			
			StrTemp = IntToStringPoint(total);
			CoinTotal.text = "total: " + StrTemp;
			// The total is added each time this block runs, and saveData at the end stores it.
			settings.COINS += total;
			
			StrTemp = IntToStringPoint(settings.COINS);
			TextHave.text = "you have: " + StrTemp;
			
			TextHelp.text = string.Empty;
			// The integer Range excludes its upper bound, so it returns 1 to 9 and the last tip
			// shows one time in nine. Otherwise the crash flags choose the tip, checking the door
			// flag first, then the hole flag, else the third tip.
			if(Random.Range(1, 10) == 1)
				TextHelp.text = TEXT_HELP[3];
				else if(scene_game.MOTO_CRASH_DOOR)
					TextHelp.text = TEXT_HELP[0];
				else if(scene_game.MOTO_CRASH_HOLE)
					TextHelp.text = TEXT_HELP[1];
				else
					TextHelp.text = TEXT_HELP[2];
			
			setRay();
			// Only the restart path in Update sets the volume back to 1.
			AudioListener.volume = 0;
			settings.saveData();
		}
		
		
	}
	
	 public GameObject ThisScene;
	 private Sound mSound;
	 private label_screen LoadingScene;	
	 private scene_game GameScene;
	 private bool isStart = false;
	 private TextMesh TextHave;
	 
	 public Camera Camera_1;
	 public Camera Camera_2;
	 
	 private ImportCs mImport;
	
	private float timeRand = 0;
	public void Update()
	{
		// Real time is used because scaled time stands still while timeScale is 0.
		if(Time.realtimeSinceStartup >= timeRand && isStart && Time.timeScale == 0)
		{
			// Range(0, 10) returns 0 to 9, so values 5 to 9 give the ray half the time.
			if(Random.Range(0, 10) > 4)
			{
				DisplayRay.gameObject.active = true;
				DisplayRay.startRay();
				mSound.playRaySound();
			}
			else
			{
				// The upper bound is exclusive, so any button index can be picked.
				index = Random.Range(0, mButtons.length);
				StartCoroutine(setColor((GameObject)mButtons[index]));
			}
			
			timeRand = Time.realtimeSinceStartup + 5;
		}
		
		readRay();
		
		// Clearing stateUp below makes the action run once per press. The N key also triggers a
		// restart.
		if((ReplayObj.GetComponent(typeof(buttonRay)) as buttonRay).stateUp || Input.GetKeyDown (KeyCode.N))
		{
			(ReplayObj.GetComponent(typeof(buttonRay)) as buttonRay).stateUp = false;
			// Input is switched off and time resumed before the game scene restarts and this
			// screen hides.
			closeComponent(mButtons);
			Time.timeScale = 1.0f;
			mSound.playButton();
			AudioListener.volume = 1;
			GameScene.Restart();
			Camera_1.enabled = true;
			Camera_2.enabled = true;
			mSound.stopRaySound();
			ThisScene.SetActiveRecursively(false);
		}
		
		if((MainObj.GetComponent(typeof(buttonRay)) as buttonRay).stateUp)
		{
			mImport.doNotDisplayModuleAVKO();
			
			(MainObj.GetComponent(typeof(buttonRay)) as buttonRay).stateUp = false;
			closeComponent(mButtons);
			Time.timeScale = 1.0f;
			mSound.playButton();
			mSound.stopSoundFon();
			mSound.stopRaySound();
			LoadingScene.StartCoroutine(LoadingScene.SceneMenuLoad(null, "menu_scene", 1));
		}
		
		if((GarageObj.GetComponent(typeof(buttonRay)) as buttonRay).stateUp)
		{
			mImport.doNotDisplayModuleAVKO();
			
			(GarageObj.GetComponent(typeof(buttonRay)) as buttonRay).stateUp = false;
			closeComponent(mButtons);
			Time.timeScale = 1.0f;
			mSound.playButton();
			mSound.stopSoundFon();
			mSound.stopRaySound();
			// Same scene as the main menu branch; only the last argument differs.
			LoadingScene.StartCoroutine(LoadingScene.SceneMenuLoad(null, "menu_scene", 4));
		}
	}
	
	public void readRay()
	{
		if(DisplayRay.gameObject.active)
		{
			// As the offset grows, Garage appears at 0.1, Main at 0.4 and Replay at 0.7. The
			// active check keeps a second fade from starting on a button already shown.
			if(DisplayRay.offset >= 0.7f && !ReplayObj.active)
				StartCoroutine(openColor(ReplayObj));
			
			if(DisplayRay.offset >= 0.4f && !MainObj.active)
				StartCoroutine(openColor(MainObj));
				
			if(DisplayRay.offset >= 0.1f && !GarageObj.active)
				StartCoroutine(openColor(GarageObj));
		}
	}
	
	public void setRay()
	{
		// Input is enabled but every button is hidden, so readRay can reveal them one by one as
		// the ray moves.
		openComponent(mButtons);
		closeObjects(mButtons);
		DisplayRay.startRay();
		mSound.playRaySound();
		
		// The next random event comes five real seconds later.
		timeRand = Time.realtimeSinceStartup + 5;
	}
	
	/// <summary>
	/// Fades in three phases: alpha goes from 0 to 1 at 1.5 per second, grey rises from the current
	/// red to white at 1.5 per second, then dims to 0.5 at 1 per second. Each step uses the real
	/// time since the previous frame.
	/// </summary>
	public IEnumerator openColor(GameObject obj)
	{
		obj.SetActiveRecursively(true);
		
		float fade = 0;
		Color alphaFromColor = obj.renderer.material.color;
		alphaFromColor.a = fade = 0;
		Color colorA = obj.renderer.material.color = alphaFromColor;
		
		float timeT = Time.realtimeSinceStartup;
		
		while(fade < 1)
		{
			fade += 1.5f * (Time.realtimeSinceStartup - timeT);
			colorA = obj.renderer.material.color;
			colorA.a = fade;
			colorA = obj.renderer.material.color = colorA;
			
			timeT = Time.realtimeSinceStartup;
			yield return null;
		}
		
		// The grey phase starts from the material's red channel.
		fade = obj.renderer.material.color.r;
		
		while(fade < 1)
		{
			fade += 1.5f * (Time.realtimeSinceStartup - timeT);
			obj.renderer.material.color = new Color(fade, fade, fade, 1);
			
			timeT = Time.realtimeSinceStartup;
			yield return null;
		}
		
		while(fade > 0.5f)
		{
			fade -= 1 * (Time.realtimeSinceStartup - timeT);
			obj.renderer.material.color = new Color(fade, fade, fade, 1);
			
			timeT = Time.realtimeSinceStartup;
			yield return null;
		}
	}
	
	/// <summary>
	/// Brightens to white at 1 per second, then dims to 0.5 at 0.3 per second. Starting from 0.5,
	/// that is about 0.5 s up and 1.7 s down.
	/// </summary>
	public IEnumerator setColor(GameObject obj)
	{
		float fade = obj.renderer.material.color.r;
		
		float timeT = Time.realtimeSinceStartup;
		
		while(fade < 1)
		{
			fade += 1 * (Time.realtimeSinceStartup - timeT);
			obj.renderer.material.color = new Color(fade, fade, fade, 1);
			
			timeT = Time.realtimeSinceStartup;
			yield return null;
		}
		
		while(fade > 0.5f)
		{
			fade -= 0.3f * (Time.realtimeSinceStartup - timeT);
			obj.renderer.material.color = new Color(fade, fade, fade, 1);
			
			timeT = Time.realtimeSinceStartup;
			yield return null;
		}
	}
	
	/// <summary>
	/// Alpha falls from 0.5 to 0 at 0.3 per second of Time.deltaTime, so it stalls while timeScale
	/// is 0. The texture is disabled afterwards.
	/// </summary>
	public IEnumerator setColorGui(GUITexture gui)
	{
		float fade = 0.5f;
		
		while(fade > 0)
		{
			fade -= 0.3f * Time.deltaTime;
			Color alphaFromColor = gui.color;
			alphaFromColor.a = fade;
			gui.color = alphaFromColor;
			
			yield return null; 
		}
		
		gui.enabled = false;
	}
	
	public void closeObjects(UnityScript.Lang.Array Obj)
	{
		GameObject temp;
		for(int i = 0; i < Obj.length; i++)
		{
			temp = (GameObject)Obj[i];
			temp.active = false;
		}
	}
	
	/// <summary>
	/// Each element must carry a buttonRay component.
	/// </summary>
	public void closeComponent(UnityScript.Lang.Array Obj)
	{
		GameObject temp;
		for(int i = 0; i < Obj.length; i++)
		{
			temp = (GameObject)Obj[i];
			(temp.GetComponent(typeof(buttonRay)) as buttonRay).enabled = false;
		}
	}
	
	public void openComponent(UnityScript.Lang.Array Obj)
	{
		GameObject temp;
		for(int i = 0; i < Obj.length; i++)
		{
			temp = (GameObject)Obj[i];
			(temp.GetComponent(typeof(buttonRay)) as buttonRay).enabled = true;
		}
	}
	
	/// <summary>
	/// Formats with no decimals and replaces each digit 0 with the letter o, so 40 becomes "4o".
	/// </summary>
	public string IntToString(int n)
	{
		string string_ = n.ToString("f0");
		string_ = string_.Replace("0", "o");
		
		return string_;
	}
	
	/// <summary>
	/// Recursively inserts a dot before each group of three digits: 12345 gives "12" + "." + "345"
	/// = "12.345", and 1000 gives "1.ooo".
	/// </summary>
	public string IntToStringPoint(int n)
	{
		string string_ = n.ToString("f0");
		string_ = string_.Replace("0", "o");
		
		if(string_.Length > 3)
		{
			string thousands = IntToStringPoint(n / 1000);
			string lastThree = string_.Substring(string_.Length - 3, 3);
			string_ = thousands + "." + lastThree;
		}
		
		return string_;
	}
}
