/*
 * Holds the game's global state as static fields: audio and camera options, vehicle stats with
 * their upgrade tiers, consumable counts, coins, zone unlocks, progress and records, and two
 * jagged tables, openObj and buyObj, shaped by COUNT_OBJ. Awake keeps the object alive across
 * scene loads and fills every field with starting values through resetData. It then overwrites
 * those values from PlayerPrefs through loadData, but only when a COINS key exists, so a first run
 * keeps the defaults. saveData writes the same fields back under matching keys and flushes them to
 * disk. resetProgress restores starting values for gameplay progress but keeps coins, audio
 * options, records and purchase flags, then saves at once.
 */
using UnityEngine;

public class settings : MonoBehaviour {


	/// <summary>
	/// Set by removeAds and stored as 1 or 0 under the REMOVE_ADS key; neither reset method clears
	/// it.
	/// </summary>
	[System.NonSerialized]
	public static bool REMOVE_ADS;

	[System.NonSerialized]
	public static bool RATE_IT;

	[System.NonSerialized]
	public static int RATE_IT_COUNT;
	
	
	[System.NonSerialized]
	public static bool SOUND_ON = true;
	
	[System.NonSerialized]
	public static bool MUSIC_ON = true;
	
	[System.NonSerialized]
	public static bool VIBRO_ON;
	
	[System.NonSerialized]
	public static bool CAMERA_FIRST;
	
	[System.NonSerialized]
	public static float VOLUME_MUSIC = 1;
	
	[System.NonSerialized]
	public static float VOLUME_SOUND = 1;
	
	/// <summary>
	/// Current nitro amount; setDefaultValue refills it to 100 when USE_NITRO is set, and both
	/// reset methods set it to 0.
	/// </summary>
	[System.NonSerialized]
	public static float NITRO;
	
	[System.NonSerialized]
	public static bool IS_NITRO;
	
	[System.NonSerialized]
	public static bool USE_NITRO = false;
	
	[System.NonSerialized]
	public static float NITRO_STOPTIME;
	
	[System.NonSerialized]
	public static int TSCALE_COUNT = 0;
	
	[System.NonSerialized]
	public static float TSCALE_STOPTIME;
	
	[System.NonSerialized]
	public static bool IS_TSCALE;
	
	[System.NonSerialized]
	public static int TIMEREWIND_COUNT = 0;
	
	[System.NonSerialized]
	public static bool IS_TIMEREWIND;
	
	
	[System.NonSerialized]
	public static int GHOST_COUNT = 0;
	
	[System.NonSerialized]
	public static float GHOST_STOPTIME;
	
	[System.NonSerialized]
	public static bool IS_GHOST;
	
	[System.NonSerialized]
	public static bool IS_GHOST_TEMP;
	
	/// <summary>
	/// Drives HP through setDefaultValue as HP_COUNT * 20, so the starting count of 2 gives the
	/// starting HP of 40.
	/// </summary>
	[System.NonSerialized]
	public static int HP_COUNT = 2;
	
	[System.NonSerialized]
	public static int SHIELD_COUNT = 1;
	
	[System.NonSerialized]
	public static int NITRO_COUNT = 1;
	
	
	[System.NonSerialized]
	public static float HP = 40;//+20 per count
	
	[System.NonSerialized]
	public static float SHIELD = 100f;
	
	[System.NonSerialized]
	public static float NITRO_TIME = 4f;
	
	[System.NonSerialized]
	public static float NITRO_SPEED_REGENERATION = 0.5f;

	[System.NonSerialized]
	public static float NITRO_ACCEL_PLUS = 6;

	[System.NonSerialized]
	public static float NITRO_DELTA = 0.6f;

	[System.NonSerialized]
	public static int TSCALE_TIME = 5;
	
	[System.NonSerialized]
	public static int TIMEREWIND_TIME = 7;
	
	[System.NonSerialized]
	public static int GHOST_TIME = 5;

	/// <summary>
	/// When false, setDefaultValue leaves SHIELD at its current value instead of refilling it to
	/// 100.
	/// </summary>
	[System.NonSerialized]
	public static bool USE_SHIELD = true;
	
	[System.NonSerialized]
	public static float ARMOR = 2;
	
	[System.NonSerialized]
	public static float MAX_SPEED_X = 50;
	
	[System.NonSerialized]
	public static float MAX_SPEED = 15;
	
	[System.NonSerialized]
	public static float MAX_SPEED_R = 10;
	
	[System.NonSerialized]
	public static float DELTA_SPEED = 8;
	
	[System.NonSerialized]
	public static float DELTA_SPEED_R = 30f;
	
	[System.NonSerialized]
	public static int COINS = 100;
	
	[System.NonSerialized]
	public static float COINS_SELL = 0.75f;
	
	[System.NonSerialized]
	public static float TIMESCALE_TEMP = 1;
	
	[System.NonSerialized]
	public static int[] LOAD_MENU = new int[8];
	
	[System.NonSerialized]
	public static int ZONE_N = 1;
	
	[System.NonSerialized]
	public static int ZONE_COUNT = 4;
	
	[System.NonSerialized]
	public static int SCORE;
	
	[System.NonSerialized]
	public static int TEMP_SCORE;
	
	[System.NonSerialized]
	public static int COINS_PLUS;
	
	/// <summary>
	/// Holds one unlock flag per zone, saved as OPEN_ZONE_0 to OPEN_ZONE_9. Both reset methods
	/// reopen zones 0 and 5, while this initializer opens only zone 0.
	/// </summary>
	[System.NonSerialized]
	public static bool[] OPEN_ZONE = new bool[10] {true,false,false,false,false,false,false,false,false,false};
	
	[System.NonSerialized]
	public static int[] PROGRESS_ZONE = new int[10];
	
	[System.NonSerialized]
	public static int[] RECORDS_ZONE = new int[10];
	
	[System.NonSerialized]
	public static string[] NAME_ZONE = new string[6] {"Tutorial","Pilot","Fastest","Trap","Spiral",""};
	
	[System.NonSerialized]
	public static bool IS_LOADET;
	
	[System.NonSerialized]
	public static bool LOAD_GAME;
	
	[System.NonSerialized]
	public static bool IS_POPUP;
	
	[System.NonSerialized]
	public static int INDEX_ZONE;
	
	/// <summary>
	/// Jagged table with one UnityScript Array per COUNT_OBJ group. resetData builds it, and
	/// loadData writes into it in place, so it must exist before loading.
	/// </summary>
	[System.NonSerialized]
	public static UnityScript.Lang.Array[] openObj;
	[System.NonSerialized]
	public static UnityScript.Lang.Array[] buyObj;
	
	/// <summary>
	/// Sets the entry count of each openObj and buyObj group: 11 groups holding 19 entries in all,
	/// with one PlayerPrefs key per entry. Changing a count changes which keys are saved and read.
	/// </summary>
	[System.NonSerialized]
	private static readonly int[] COUNT_OBJ = new int[11] {3,3,3,1,1,1,3,1,1,1,1};
	
	//shop---
	[System.NonSerialized]
	public static int[] SHIELD_ARMOR = new int[4] {2,3,4,5};
	
	/// <summary>
	/// Each upgrade table has four tiers, indexed 0 to 3. The starting MAX_SPEED of 15 and
	/// DELTA_SPEED of 8 equal tier 0 of this table and of TURBINE_ACCELERATION.
	/// </summary>
	[System.NonSerialized]
	public static int[] ENGINE_MAX_SPEED = new int[4] {15,18,22,25};
	
	[System.NonSerialized]
	public static int[] TURBINE_ACCELERATION = new int[4] {8,12,14,16};
	
	/// <summary>
	/// The reset values NITRO_ACCEL_PLUS 3 and NITRO_DELTA 0.4 match tier 1 of this table and of
	/// NITRO_DELTA_ARR, not the field initializers 6 and 0.6.
	/// </summary>
	[System.NonSerialized]
	public static int[] NITRO_ACCEL_PLUS_ARR = new int[4] {2,3,6,10};
	
	[System.NonSerialized]
	public static float[] NITRO_DELTA_ARR = new float[4] {0.2f,0.4f,0.6f,0.8f};
	
	/// <summary>
	/// slider_control copies entry HANDLING of this table into MAX_SPEED_R, and the same entry of
	/// HANDLING_DELTA_SPEED_R into DELTA_SPEED_R. Tier 0 gives the starting values 10 and 30.
	/// </summary>
	[System.NonSerialized]
	public static int[] HANDLING_MAX_SPEED_R = new int[4] {10,12,14,15};
	
	[System.NonSerialized]
	public static int[] HANDLING_DELTA_SPEED_R = new int[4] {30,32,34,35};
	
	[System.NonSerialized]
	public static string[] TEXT_ENGINE = new string[4] {"200 bhp","300 bhp","400 bhp","700 bhp"};
	
	[System.NonSerialized]
	public static string[] TEXT_NITRO_DURATION = new string[4] {"0 sec","3 sec","5 sec","10 sec"};
	
	[System.NonSerialized]
	public static string[] TEXT_NITRO_POWER = new string[4] {"+0 bhp","+100 bhp","+150 bhp","+200 bhp"};
	
	[System.NonSerialized]
	public static string[] TEXT_TURBINE = new string[4] {"+0%","+20%","+50%","+80%"};
	
	[System.NonSerialized]
	public static string[] TEXT_SHIELD = new string[4] {"0 HP","200 HP","1000 HP","2000 HP"};

	[System.NonSerialized]
	public static string[] TEXT_HP = new string[5] {"500","1000","1500","2000","2000"};

	/// <summary>
	/// Highest handling level unlocked, from 0 to 3. slider_control shows this many slider steps
	/// beyond the first and clamps HANDLING to it.
	/// </summary>
	[System.NonSerialized]
	public static int HANDLING_MAX = 0;
	
	/// <summary>
	/// Selected handling level, from 0 to HANDLING_MAX. It indexes the handling tables and
	/// slider_control's marker positions.
	/// </summary>
	[System.NonSerialized]
	public static int HANDLING = 0;
	
	/// <summary>
	/// Scratch value reused by the reset, save and load loops; it carries nothing between calls.
	/// </summary>
	[System.NonSerialized]
	private static int item = 0;
		 

	/// <summary>
	/// Order matters here. resetData must run before loadData because it creates the openObj and
	/// buyObj tables that loadData fills in place. DontDestroyOnLoad keeps these settings alive as
	/// scenes change.
	/// </summary>
	public void Awake () {
		DontDestroyOnLoad (this.transform.gameObject);
		
		
		// On screens wider than 1000 pixels, switches to fullscreen at 80% of the current size;
		// 1920x1080 becomes 1536x864, and the casts drop any fraction.
		if(Screen.width>1000)
		Screen.SetResolution((int)(Screen.width * 0.8f),(int)(Screen.height * 0.8f), true);
		resetData();
		print("Load");
		// saveData writes a COINS key, so its presence marks an earlier save; without it the
		// defaults from resetData stay in effect.
		if(PlayerPrefs.HasKey("COINS"))loadData();
	}


	/// <summary>
	/// Restores only the audio, vibration and camera options to their starting values; nothing is
	/// saved here.
	/// </summary>
	public static void setDefault(){
		SOUND_ON = true;
		MUSIC_ON = true;
		VIBRO_ON = false;
		CAMERA_FIRST = false;
		VOLUME_MUSIC = 1;
		VOLUME_SOUND = 1;
	}
	
	/// <summary>
	/// Refills the per-run values from the current stats; with HP_COUNT 3, HP becomes 60. Shield
	/// and nitro are refilled to 100 only when their USE flags are set.
	/// </summary>
	public static void setDefaultValue(){
		HP = HP_COUNT * 20;
		if(USE_SHIELD)SHIELD = 100;
		if(USE_NITRO)NITRO = 100;
	}

	/// <summary>
	/// Sets the same starting values as resetData for stats, zones and the object tables. COINS,
	/// the audio and camera options, RECORDS_ZONE, REMOVE_ADS and the rate fields keep their
	/// values. It ends by saving, so the reset survives a restart.
	/// </summary>
	public static void resetProgress(){

		HP_COUNT = 2;

		SHIELD_COUNT = 1;

		NITRO_COUNT = 1;

		HP = 40;//+20 per count

		SHIELD = 100f;

		NITRO = 0;

		USE_NITRO = false;

		NITRO_ACCEL_PLUS = 3;

		NITRO_DELTA = 0.4f;

		USE_SHIELD = true;

		ARMOR = 2;

		TSCALE_COUNT = 0;

		TIMEREWIND_COUNT = 0;

		GHOST_COUNT = 0;

		MAX_SPEED = 15;
	
		MAX_SPEED_R = 10;
	
		DELTA_SPEED = 8;
	
		DELTA_SPEED_R = 30;
	
		HANDLING_MAX = 0;
	
		HANDLING = 0;
	
		COINS_PLUS = 0;

		ZONE_N = 1;

		INDEX_ZONE = 0;
		
		// Every zone is locked first, then zones 0 and 5 are reopened.
		for (int i=0; i<OPEN_ZONE.Length; i++)OPEN_ZONE[i] = false;
		OPEN_ZONE[0] = true;
		OPEN_ZONE[5] = true;
		
		for (int i=0; i<PROGRESS_ZONE.Length; i++)PROGRESS_ZONE[i] = 0;
		
		
		
		// Each group gets COUNT_OBJ[i] zeros, which is the shape that saveData and loadData walk.
		openObj = new UnityScript.Lang.Array[COUNT_OBJ.Length];
		item = 0;
		for (int i=0; i<COUNT_OBJ.Length; i++){
			openObj[i] = new UnityScript.Lang.Array();
			for (int j=0; j<COUNT_OBJ[i]; j++)openObj[i].Add(item);
			
		}
		
		
		buyObj = new UnityScript.Lang.Array[COUNT_OBJ.Length];
		item = 0;
		for (int i=0; i<COUNT_OBJ.Length; i++){
			buyObj[i] = new UnityScript.Lang.Array();
			for (int j=0; j<COUNT_OBJ[i]; j++)buyObj[i].Add(item);
		}		
		
		// After the zero fill, the first entry of groups 3 to 5 and 7 to 10 gets a nonzero
		// starting value; groups 0, 1, 2 and 6 stay all zero.
		buyObj[3][0] = 6;
		buyObj[4][0] = 6;
		buyObj[5][0] = 6;
		
		buyObj[7][0] = 2;
		buyObj[8][0] = 4;
		buyObj[9][0] = 4;
		buyObj[10][0] = 4;
		
		saveData();
	}

	/// <summary>
	/// Puts every saved field except REMOVE_ADS and the rate fields back to its starting value,
	/// including COINS 100 and the audio options, and rebuilds both object tables. Unlike
	/// resetProgress it does not save, which lets Awake follow it with loadData.
	/// </summary>
	public void resetData(){
		HP_COUNT = 2;

		SHIELD_COUNT = 1;

		NITRO_COUNT = 1;

		HP = 40;//+20 per count

		SHIELD = 100f;

		NITRO = 0;

		USE_NITRO = false;

		NITRO_ACCEL_PLUS = 3;

		NITRO_DELTA = 0.4f;

		USE_SHIELD = true;

		ARMOR = 2;

		TSCALE_COUNT = 0;

		TIMEREWIND_COUNT = 0;

		GHOST_COUNT = 0;

		MAX_SPEED = 15;
	
		MAX_SPEED_R = 10;
	
		DELTA_SPEED = 8;
	
		DELTA_SPEED_R = 30;
	
		HANDLING_MAX = 0;
	
		HANDLING = 0;
	
		COINS = 100;
	
		COINS_PLUS = 0;
	
		SOUND_ON = true;
	
		MUSIC_ON = true;
	
		VIBRO_ON = false;
	
		CAMERA_FIRST = false;
	
		VOLUME_MUSIC = 1;
	
		VOLUME_SOUND = 1;

		ZONE_N = 1;

		INDEX_ZONE = 0;
		
		for (int i=0; i<OPEN_ZONE.Length; i++)OPEN_ZONE[i] = false;
		OPEN_ZONE[0] = true;
		OPEN_ZONE[5] = true;
		
		for (int i=0; i<PROGRESS_ZONE.Length; i++)PROGRESS_ZONE[i] = 0;
		for (int i=0; i<RECORDS_ZONE.Length; i++)RECORDS_ZONE[i] = 0;
		
		
		openObj = new UnityScript.Lang.Array[COUNT_OBJ.Length];
		item = 0;
		for (int i=0; i<COUNT_OBJ.Length; i++){
			openObj[i] = new UnityScript.Lang.Array();
			for (int j=0; j<COUNT_OBJ[i]; j++)openObj[i].Add(item);
			
		}
		
		
		buyObj = new UnityScript.Lang.Array[COUNT_OBJ.Length];
		item = 0;
		for (int i=0; i<COUNT_OBJ.Length; i++){
			buyObj[i] = new UnityScript.Lang.Array();
			for (int j=0; j<COUNT_OBJ[i]; j++)buyObj[i].Add(item);
		}		
		
		
		buyObj[3][0] = 6;
		buyObj[4][0] = 6;
		buyObj[5][0] = 6;
		
		buyObj[7][0] = 2;
		buyObj[8][0] = 4;
		buyObj[9][0] = 4;
		buyObj[10][0] = 4;
	}

	/// <summary>
	/// Stores bools as int 1 or 0; loadData reads back true only for 1. Every key here must match
	/// the one loadData reads.
	/// </summary>
	public static void saveData(){
		PlayerPrefs.SetInt("HP_COUNT",HP_COUNT);
		PlayerPrefs.SetInt("SHIELD_COUNT",SHIELD_COUNT);
		PlayerPrefs.SetInt("NITRO_COUNT",NITRO_COUNT);
		
		PlayerPrefs.SetFloat("HP",HP);
		PlayerPrefs.SetFloat("SHIELD",SHIELD);
		PlayerPrefs.SetFloat("NITRO",NITRO);
		
		if(USE_NITRO)
			PlayerPrefs.SetInt("USE_NITRO",1);
		else
			PlayerPrefs.SetInt("USE_NITRO",0);

		PlayerPrefs.SetFloat("NITRO_ACCEL_PLUS",NITRO_ACCEL_PLUS);

		PlayerPrefs.SetFloat("NITRO_DELTA",NITRO_DELTA);

		if(USE_SHIELD)
			PlayerPrefs.SetInt("USE_SHIELD",1);
		else
			PlayerPrefs.SetInt("USE_SHIELD",0);
		
		PlayerPrefs.SetFloat("ARMOR",ARMOR);
		PlayerPrefs.SetInt("TSCALE_COUNT",TSCALE_COUNT);
		PlayerPrefs.SetInt("TIMEREWIND_COUNT",TIMEREWIND_COUNT);
		PlayerPrefs.SetInt("GHOST_COUNT",GHOST_COUNT);
		
		PlayerPrefs.SetFloat("MAX_SPEED",MAX_SPEED);
		PlayerPrefs.SetFloat("MAX_SPEED_R",MAX_SPEED_R);
		PlayerPrefs.SetFloat("DELTA_SPEED",DELTA_SPEED);
		PlayerPrefs.SetFloat("DELTA_SPEED_R",DELTA_SPEED_R);
		
		PlayerPrefs.SetInt("HANDLING_MAX",HANDLING_MAX);
		PlayerPrefs.SetInt("HANDLING",HANDLING);
		
		PlayerPrefs.SetInt("COINS",COINS);
		PlayerPrefs.SetInt("COINS_PLUS",COINS_PLUS);

		if(REMOVE_ADS)
			PlayerPrefs.SetInt("REMOVE_ADS",1);
		else{
			PlayerPrefs.SetInt("REMOVE_ADS",0);
		}
		
		if(RATE_IT)
			PlayerPrefs.SetInt("RATE_IT",1);
		else{
			PlayerPrefs.SetInt("RATE_IT",0);
		}
		
		PlayerPrefs.SetInt("RATE_IT_COUNT",RATE_IT_COUNT);
		
		if(SOUND_ON)
			PlayerPrefs.SetInt("SOUND_ON",1);
		else
			PlayerPrefs.SetInt("SOUND_ON",0);
		
		if(MUSIC_ON)
			PlayerPrefs.SetInt("MUSIC_ON",1);
		else
			PlayerPrefs.SetInt("MUSIC_ON",0);
		
		if(VIBRO_ON)
			PlayerPrefs.SetInt("VIBRO_ON",1);
		else
			PlayerPrefs.SetInt("VIBRO_ON",0);
		
		if(CAMERA_FIRST)
			PlayerPrefs.SetInt("CAMERA_FIRST",1);
		else
			PlayerPrefs.SetInt("CAMERA_FIRST",0);
		
		PlayerPrefs.SetFloat("VOLUME_MUSIC",VOLUME_MUSIC);
		PlayerPrefs.SetFloat("VOLUME_SOUND",VOLUME_SOUND);
		
		PlayerPrefs.SetInt("ZONE_N",ZONE_N);
		PlayerPrefs.SetInt("INDEX_ZONE",INDEX_ZONE);
		
		// i.ToString("f0") yields a plain integer, so the zone keys run from OPEN_ZONE_0 to
		// OPEN_ZONE_9.
		for (int i=0; i<OPEN_ZONE.Length; i++)
			if(OPEN_ZONE[i])PlayerPrefs.SetInt("OPEN_ZONE_"+i.ToString("f0"), 1);
			else PlayerPrefs.SetInt("OPEN_ZONE_"+i.ToString("f0"), 0);
			
		for (int i=0; i<PROGRESS_ZONE.Length; i++)
			PlayerPrefs.SetInt("PROGRESS_ZONE_"+i.ToString("f0"), PROGRESS_ZONE[i]);
			
		// Record keys have no underscore before the index, as in RECORDS_ZONE0, and loadData reads
		// the same form.
		for (int i=0; i<RECORDS_ZONE.Length; i++)
			PlayerPrefs.SetInt("RECORDS_ZONE"+i.ToString("f0"), RECORDS_ZONE[i]);
		
		// Entries are boxed inside UnityScript Arrays, hence the cast to int. Keys look like
		// openObj_6_2 for group 6, entry 2. This loop needs openObj and buyObj to be built first.
		for (int i=0; i<COUNT_OBJ.Length; i++){
			for (int j=0; j<COUNT_OBJ[i]; j++){
				item = (int)openObj[i][j];			
				PlayerPrefs.SetInt("openObj_"+i.ToString("f0")+"_"+j.ToString("f0"), item);		
			}
		}
		
		for (int i=0; i<COUNT_OBJ.Length; i++){
			for (int j=0; j<COUNT_OBJ[i]; j++){
				item = (int)buyObj[i][j];					
				PlayerPrefs.SetInt("buyObj_"+i.ToString("f0")+"_"+j.ToString("f0"), item);		
			}
		}
		// Flushes the preferences to disk so the values survive an abrupt exit.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A missing key reads as 0 or 0f. A partial save therefore yields false flags, zero stats and
	/// zero volumes rather than the values set by resetData.
	/// </summary>
	public void loadData(){
		HP_COUNT = PlayerPrefs.GetInt("HP_COUNT");
		SHIELD_COUNT = PlayerPrefs.GetInt("SHIELD_COUNT");
		NITRO_COUNT = PlayerPrefs.GetInt("NITRO_COUNT");
		
		HP = PlayerPrefs.GetFloat("HP");
		SHIELD = PlayerPrefs.GetFloat("SHIELD");
		NITRO = PlayerPrefs.GetFloat("NITRO");
		
		if(PlayerPrefs.GetInt("USE_NITRO")==1)
			USE_NITRO = true;
		else
			USE_NITRO = false;

		NITRO_ACCEL_PLUS = PlayerPrefs.GetFloat("NITRO_ACCEL_PLUS");

		NITRO_DELTA = PlayerPrefs.GetFloat("NITRO_DELTA");
		
		if(PlayerPrefs.GetInt("USE_SHIELD")==1)
			USE_SHIELD = true;
		else
			USE_SHIELD = false;
		
		ARMOR = PlayerPrefs.GetFloat("ARMOR");
		TSCALE_COUNT = PlayerPrefs.GetInt("TSCALE_COUNT");
		TIMEREWIND_COUNT = PlayerPrefs.GetInt("TIMEREWIND_COUNT");
		GHOST_COUNT = PlayerPrefs.GetInt("GHOST_COUNT");
		
		MAX_SPEED = PlayerPrefs.GetFloat("MAX_SPEED");
		MAX_SPEED_R = PlayerPrefs.GetFloat("MAX_SPEED_R");
		DELTA_SPEED = PlayerPrefs.GetFloat("DELTA_SPEED");
		DELTA_SPEED_R = PlayerPrefs.GetFloat("DELTA_SPEED_R");
		
		HANDLING_MAX = PlayerPrefs.GetInt("HANDLING_MAX");
		HANDLING = PlayerPrefs.GetInt("HANDLING");
		
		COINS = PlayerPrefs.GetInt("COINS");
		COINS_PLUS = PlayerPrefs.GetInt("COINS_PLUS");

		if(PlayerPrefs.GetInt("REMOVE_ADS")==1)
			REMOVE_ADS = true;
		else{
			REMOVE_ADS = false;
		}
		
		if(PlayerPrefs.GetInt("RATE_IT")==1)
			RATE_IT = true;
		else{
			RATE_IT = false;
		}
		RATE_IT_COUNT = PlayerPrefs.GetInt("RATE_IT_COUNT");
		
		if(PlayerPrefs.GetInt("SOUND_ON")==1)
			SOUND_ON = true;
		else
			SOUND_ON = false;
		
		if(PlayerPrefs.GetInt("MUSIC_ON")==1)
			MUSIC_ON = true;
		else
			MUSIC_ON = false;
		
		if(PlayerPrefs.GetInt("VIBRO_ON")==1)
			VIBRO_ON = true;
		else
			VIBRO_ON = false;
		
		if(PlayerPrefs.GetInt("CAMERA_FIRST")==1)
			CAMERA_FIRST = true;
		else
			CAMERA_FIRST = false;
		
		VOLUME_MUSIC = PlayerPrefs.GetFloat("VOLUME_MUSIC");
		VOLUME_SOUND = PlayerPrefs.GetFloat("VOLUME_SOUND");
		
		ZONE_N = PlayerPrefs.GetInt("ZONE_N");
		INDEX_ZONE = PlayerPrefs.GetInt("INDEX_ZONE");
		
		for (int i=0; i<OPEN_ZONE.Length; i++)
			if(PlayerPrefs.GetInt("OPEN_ZONE_"+i.ToString("f0"))==1)
				OPEN_ZONE[i] = true;
			else
				OPEN_ZONE[i] = false;
			
		for (int i=0; i<PROGRESS_ZONE.Length; i++)
			PROGRESS_ZONE[i] = PlayerPrefs.GetInt("PROGRESS_ZONE_"+i.ToString("f0"));
			
		for (int i=0; i<RECORDS_ZONE.Length; i++)
			RECORDS_ZONE[i] = PlayerPrefs.GetInt("RECORDS_ZONE"+i.ToString("f0"));
		
		// Writes into the tables in place, so each group must already hold COUNT_OBJ[i] entries;
		// resetData provides that shape.
		for (int i=0; i<COUNT_OBJ.Length; i++){
			for (int j=0; j<COUNT_OBJ[i]; j++){
				item = PlayerPrefs.GetInt("openObj_"+i.ToString("f0")+"_"+j.ToString("f0"));	
				openObj[i][j] = item;
			}
		}
		
		for (int i=0; i<COUNT_OBJ.Length; i++){
			for (int j=0; j<COUNT_OBJ[i]; j++){
				item = PlayerPrefs.GetInt("buyObj_"+i.ToString("f0")+"_"+j.ToString("f0"));					
				buyObj[i][j] = item;
			}
		}
	}

	/// <summary>
	/// Adds a coin amount given as a decimal string, so "250" raises COINS by 250; int.Parse throws
	/// on any other text. COINS reaches PlayerPrefs only when saveData runs next.
	/// </summary>
	public void sendMsg (string str){		
		COINS += int.Parse(str);	
	}
	
	/// <summary>
	/// Sets the flag, then closes whichever of the two remove-ads scene components sits on the
	/// object named OptionsRemoveAds. The flag reaches PlayerPrefs only through a later saveData.
	/// </summary>
	public void removeAds (string str){	
		REMOVE_ADS = true;
		
		scene_removeads _scene_removeads = (scene_removeads)GameObject.Find("OptionsRemoveAds").GetComponent(typeof(scene_removeads));		
		if(_scene_removeads!=null)
			_scene_removeads.exitScene("");
		
		scene_removeads_game _scene_removeads_game = (scene_removeads_game)GameObject.Find("OptionsRemoveAds").GetComponent(typeof(scene_removeads_game));		
		if(_scene_removeads_game!=null)
			_scene_removeads_game.exitScene("");
	}
}
