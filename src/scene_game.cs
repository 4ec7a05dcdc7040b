/*
 * Runs one timed attempt through a zone. Start caches scene objects, resets shared state and
 * builds the bike mesh from the unlocked parts. FixedUpdate then counts the level timer down,
 * reacts to level changes, and drives the damage, game-over and alarm effects from public static
 * flags. Timed power-ups are switched on by their set methods and off by FixedUpdate once their
 * stop times in settings pass. Restart calls setStart, bumps REPLAY_COUNT so running coroutines
 * quit, and puts every object back to its starting pose.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scene_game : MonoBehaviour {
	
	public static int ZONE = 1;
	
	public static int COUNT_LEVEL = 5;
	/// <summary>
	/// Level time limits, one row per zone and one entry per level. FixedUpdate reads [ZONE -
	/// 1][INDEX_LEVEL - 1], so ZONE runs 1 to 4 and levels run 1 to 5. For example, zone 2, level 3
	/// gives 20 seconds plus TIME_PLUS.
	/// </summary>
	public static float[][] TIME_LEVEL = new float[][]{new float[]{45, 70, 47, 52, 87},new float[]{25, 50, 20, 41, 60},new float[]{50, 50, 80, 65, 80},new float[]{22, 45, 50, 40, 35}};
	
	public static bool MOTO_CONTROL = true;
	public static int TRIGGER_ZONE;
	
	public static int INDEX_LEVEL;
	/// <summary>
	/// A value here that differs from INDEX_LEVEL is picked up once by FixedUpdate, which copies it
	/// across and starts that level's timer.
	/// </summary>
	public static int INDEX_LEVEL_TEMP;
	public static float TIME_TEMP;
	public static float TIME_PLUS;
	public static bool START_ZONE;
	public static bool IN_LEVEL;
	public static bool IS_PAUSE;
	private float timeSave;
	public static int COUNT_BONUS;
	public static float MAX_SPEED_SAVE;
	
	public static bool MOTO_CRASH_HOLE;
	public static bool MOTO_CRASH_DOOR;
	public static bool MOTO_DAMAGE;
	public static bool ELECTRO_DAMAGE;
	public static float ELECTRO_STOPTIME;
	/// <summary>
	/// Shield value saved by setElectro and given back by offsetElectro.
	/// </summary>
	private float TEMP_SHIELD;
	public static bool MOTO_ALARM;
	private bool MOTO_DAMAGE_TEMP;
	public static bool GAME_OVER;
	private bool GAME_OVER_TEMP;
	public static float TIME_STOP;
	public static bool ALARM;
	/// <summary>
	/// Restart increments this. Each coroutine copies it when it starts and stops early once it no
	/// longer matches, so effects from a previous attempt don't touch the new one.
	/// </summary>
	public static int REPLAY_COUNT;
	/// <summary>
	/// Base top speed, read from settings in Start. offsetNitro and Restart put settings.MAX_SPEED
	/// back to it.
	/// </summary>
	public float MAX_SPEED_TEMP = 15;

	private GameObject[] tZones;
	private GameObject[] tTriggerS;
	public int index;
	public int d;
	private int item;
	public Transform targetObjBody;
	public Transform targetObjElement;
	/// <summary>
	/// One list per child of targetObjBody, holding that child's own children in order. CombineMoto
	/// indexes it as [group][variant].
	/// </summary>
	private UnityScript.Lang.Array[] objB;
	private GameObject transB;
	private UnityScript.Lang.Array objE;
	private GameObject transE;
	/// <summary>
	/// The elements CombineMoto chose. The ghost effect hides and shows exactly these.
	/// </summary>
	public UnityScript.Lang.Array openE;
	private CombineChildrenPro Combine;
	private GameObject Moto;
	private bool isShield;
	private AudioSource audioAlarm;
	private AudioSource audioNoise;
	public AudioClip SoundGameOver;
	private AudioSource audioTScale;
	public AudioClip soundTScale1;
	public AudioClip soundTScale2;
	private AudioSource audioGhost;
	public AudioClip soundGhost1;
	private AudioSource audioFon;
	private AudioSource audioElectro;
	private AudioSource audioNitro;
	private Light GlobalLightDown;
	private Light GlobalLightUp;
	private Color startColor;
	private Color alarmColor = new Color(1f, 0f, 0f, 1f);
	/// <summary>
	/// Time.time at which the alarm lights next flip; the flips are 0.5 s apart.
	/// </summary>
	private float timeStop;
	public GameObject LightingCircle;
	public GameObject NitroScreen;
	public GameObject NitroParticle;
	public GameObject ScreenNoise;
	public GameObject ScreenNoiseCamera;
	public GameObject TextLevelC;
	private Texture2D LabelTex;
	private Color mColor;
	private float speed;
	private float hLabelTop;
	private float yLabelDown;
	private float hLabelDown;
	public GameObject ResultScene;
	public GameObject CrashScene;
	public GameObject PauseScene;
	public GameObject RemoveAdsScene;
	private buttonRay Pause;
	public Material MaterialBase;
	public Material MaterialGhost;
	private Sound mSound;
	private label_screen LoadingScene;
	private TimeRewind mTimeRewind;
	private camera_transform CameraTransform;
	private follow_ground FollowGround;
	private controller_animation AnimationMoto;
	private controller Controller;
	private collision_manager CollisionManager;
	private GameObject ControllerObj;
	private GameObject Motorcycle;
	private GameObject TriggerCamera;
	private GameObject TriggerMoto;
	private Vector3 startPositionC;
	private Quaternion startRotationC;
	private Vector3 startPositionCT;
	private Quaternion startRotationCT;
	private Vector3 startPositionM;
	private Quaternion startRotationM;
	private TextMesh TextTime;
	private TextMesh TextSpeed;
	private bool isStart;
	
	public Transform targetDoor;
	public Transform targetStage;
	private GameObject transRestart;
	private ImportCs mImport;
	
	public IEnumerator Start(){
		// Every scene object below is found by name, so renaming one in the scene breaks these
		// lookups.
		audioAlarm = (AudioSource)GameObject.Find("audio_alarm").GetComponent(typeof(AudioSource));
		audioTScale = (AudioSource)GameObject.Find("audio_timescale").GetComponent(typeof(AudioSource));
		audioGhost = (AudioSource)GameObject.Find("audio_ghost").GetComponent(typeof(AudioSource));
		audioFon = (AudioSource)GameObject.Find("audio_fon").GetComponent(typeof(AudioSource));
		audioElectro = (AudioSource)GameObject.Find("audio_electro").GetComponent(typeof(AudioSource));
		audioNitro = (AudioSource)GameObject.Find("audio_nitro").GetComponent(typeof(AudioSource));
		
		GlobalLightDown = (Light)GameObject.Find("global_light_down").GetComponent(typeof(Light));
		GlobalLightUp = (Light)GameObject.Find("global_light_up").GetComponent(typeof(Light));
		
		Moto = GameObject.Find("motomesh");
		
		audioNoise = (AudioSource)GameObject.Find("audio_noise").GetComponent(typeof(AudioSource));
		Controller = (controller)GameObject.Find("controller_transform").GetComponent(typeof(controller));
		Pause = (buttonRay)GameObject.Find("gmPause").GetComponent(typeof(buttonRay));
		mSound = GameObject.FindObjectOfType(typeof(Sound)) as Sound;
		LoadingScene = GameObject.FindObjectOfType(typeof(label_screen)) as label_screen;
		
		TextTime = (TextMesh)GameObject.Find("m_text_Time").GetComponent(typeof(TextMesh));
		TextSpeed = (TextMesh)GameObject.Find("m_text_Speed").GetComponent(typeof(TextMesh));
		
		mTimeRewind = (TimeRewind)GameObject.Find("controller_transform").GetComponent(typeof(TimeRewind));
		
		CameraTransform = (camera_transform)GameObject.Find("Camera").GetComponent(typeof(camera_transform));
		FollowGround = (follow_ground)GameObject.Find("controller_transform").GetComponent(typeof(follow_ground));
		AnimationMoto = (controller_animation)GameObject.Find("motorcycle").GetComponent(typeof(controller_animation));
		CollisionManager = (collision_manager)GameObject.Find("controller_transform").GetComponent(typeof(collision_manager));
		Motorcycle = GameObject.Find("motorcycle");
		TriggerCamera = GameObject.Find("trigger_camera");
		TriggerMoto = GameObject.Find("trigger_moto");
		
		ControllerObj = GameObject.Find("controller");
		
		mImport = GameObject.FindObjectOfType(typeof(ImportCs)) as ImportCs;
		
		AudioListener.volume = 1;
		
		mSound.playSoundFon(2);
		
		ScreenNoise.SetActiveRecursively(false);
		// Only these three sources are scaled by the sound volume setting here.
		audioElectro.volume = audioElectro.volume * settings.VOLUME_SOUND;
		audioTScale.volume = audioTScale.volume * settings.VOLUME_SOUND;
		audioGhost.volume = audioGhost.volume * settings.VOLUME_SOUND;
		
		// One-pixel texture filled with mColor and set to repeat, so it can stretch over any
		// rectangle.
		LabelTex = new Texture2D(1, 1);
		mColor = new Color(0.04f, 0, .16f, 1);
		LabelTex.SetPixel(0, 0, mColor);
		LabelTex.SetPixel(1, 0, mColor);
		LabelTex.SetPixel(1, 1, mColor);
		LabelTex.SetPixel(0, 1, mColor);
		LabelTex.Apply();
		LabelTex.wrapMode = TextureWrapMode.Repeat;
		speed = Screen.height * 1f;
		hLabelTop = 0;
		yLabelDown = 0;
		hLabelDown = 0;
		
		GlobalLightUp.enabled = false;
		// The normal light colour, restored when the alarm ends.
		startColor = GlobalLightDown.color;
		
		// Starting poses kept so Restart can put the controller objects back.
		startPositionC = ControllerObj.transform.position;
		startRotationC = ControllerObj.transform.rotation;
		startPositionCT = Controller.gameObject.transform.position;
		startRotationCT = Controller.gameObject.transform.rotation;
		startPositionM = Motorcycle.transform.position;
		startRotationM = Motorcycle.transform.rotation;
		
		REPLAY_COUNT = 0;
		MAX_SPEED_TEMP = settings.MAX_SPEED;
		
		ZONE = settings.ZONE_N;
		index = 0;
		d = 0;
		item = 0;
		
		openE = new UnityScript.Lang.Array();
		objE = new UnityScript.Lang.Array();
		
		int i = 0;
		// Element objects are gathered and all hidden; CombineMoto later shows only the chosen
		// ones.
		foreach (Transform child in targetObjElement.transform){
			objE.Add(child.gameObject);
		}
		for (i=0;i<objE.length;i++){
			transE = (GameObject)objE[i];
			transE.SetActiveRecursively(false);
		}
		
		// objB gets one list per body group, each holding that group's variants in child order.
		objB = new UnityScript.Lang.Array[targetObjBody.childCount];
		i = 0;
		foreach (Transform child in targetObjBody.transform){
			objB[i] = new UnityScript.Lang.Array();
			foreach (Transform childT in child.transform){
				objB[i].Add(childT.gameObject);
			}
			i++;	
		}
		
		// State is reset first, then the bike mesh is built from the unlocked parts.
		setStart();
		CombineMoto();
		
		isStart = true;
		// Waits three scaled seconds before the final call.
		yield return new WaitForSeconds(3f);
		mImport.setPositionModuleAVKO(2,23);
	}
	
	
	
	
// Update is called once per frame
	public void Update (){
		// Pausing works only once loading is done, and only when no pause, result, crash or
		// remove-ads overlay is open. The current time scale is kept in settings.TIMESCALE_TEMP so
		// it can be restored, then time is frozen at 0.
		if (settings.IS_LOADET){
			if(Input.GetKeyUp(KeyCode.P) || Pause.stateUp || Input.GetKeyUp(KeyCode.Escape))
				if (!PauseScene.active && !ResultScene.active && !CrashScene.active && !RemoveAdsScene.active){
					// Clears the button flag so one press pauses once.
					Pause.stateUp = false;
					settings.TIMESCALE_TEMP = Time.timeScale;
					Time.timeScale = 0;
					PauseScene.SetActiveRecursively(true);
				}
		}
		
	}
	
	public void FixedUpdate (){
		// HUD text is refreshed at most every 0.04 s rather than on every physics step. Speed
		// shows movSpeed times ten, rounded, so 4.56 reads 46.
		if (Time.time > timeSave){
			TextTime.text = TIME_TEMP.ToString("f2");
			TextSpeed.text = (Controller.movSpeed * 10).ToString("f0");
			timeSave = Time.time + 0.04f;
		}
		if (INDEX_LEVEL != INDEX_LEVEL_TEMP){
			INDEX_LEVEL = INDEX_LEVEL_TEMP;
			TIME_TEMP = (TIME_LEVEL[ZONE - 1][INDEX_LEVEL - 1] + TIME_PLUS);
			
			// Progress is 20 per finished level, with a floor of 5 on the first level so entering
			// a zone still counts. Level 4 gives 60. The stored value only ever rises.
			int progress = (INDEX_LEVEL - 1) * 20;
			if (progress == 0)
				progress = 5;
			if (settings.PROGRESS_ZONE[ZONE] < progress)
				settings.PROGRESS_ZONE[ZONE] = progress;
			// Each new level resets the rewind state and fades the background back in with that
			// level's sound.
			mTimeRewind.resetState();
			
			mSound.setVolumeFonValue(0.4f);
			mSound.playLevelSound(INDEX_LEVEL);
			mSound.StartCoroutine(mSound.setVolumeFon(1f, 0.3f));
		}
		
		if (INDEX_LEVEL > 0 && IN_LEVEL){
			// The timer counts down only inside a level and stops at 0 rather than going negative.
			if (TIME_TEMP - Time.deltaTime >= 0)
				TIME_TEMP -= Time.deltaTime;
			else
				TIME_TEMP = 0;
		}
		
		// GAME_OVER_TEMP latches, so the game-over sequence starts once per attempt; setStart
		// clears it.
		if (GAME_OVER && !GAME_OVER_TEMP){
			GAME_OVER_TEMP = true;
			StartCoroutine(GameOver());
		}
		
		// The damage screen follows MOTO_DAMAGE edges only. While electro is active it owns the
		// noise screen, so these edges start nothing.
		if (MOTO_DAMAGE && !MOTO_DAMAGE_TEMP){
			MOTO_DAMAGE_TEMP = true;
			if (!ELECTRO_DAMAGE)
				StartCoroutine(MotoDamageOpen());
		}else if(!MOTO_DAMAGE && MOTO_DAMAGE_TEMP){
			MOTO_DAMAGE_TEMP = false;
			if (!ELECTRO_DAMAGE)
				StartCoroutine(MotoDamageClose());
		}
		
		// The alarm starts once the timer reaches 10 s or less. MOTO_ALARM stops it from starting
		// again after the timer has run out. The lights turn red now and flip every 0.5 s in the
		// next branch.
		if (!ALARM && !MOTO_ALARM && IN_LEVEL && INDEX_LEVEL > 0 && TIME_TEMP <= 10){
			ALARM = true;
			mSound.playLevelSound(0);
			mSound.StartCoroutine(mSound.setVolumeFon(0.3f, 0.7f));
			mSound.StartCoroutine(mSound.playAudioSource(audioAlarm, 0.7f, 0.7f));
			
			GlobalLightDown.color = alarmColor;
			GlobalLightUp.enabled = true;
			timeStop = Time.time + 0.5f;
		}else if(ALARM && Time.time >= timeStop && TIME_TEMP > 0){
			if (GlobalLightDown.color == alarmColor){
				GlobalLightDown.color = startColor;
				GlobalLightUp.enabled = false;
			}
			else{
				GlobalLightDown.color = alarmColor;
				GlobalLightUp.enabled = true;
			}
			timeStop = Time.time + 0.5f;
		}else if (ALARM && TIME_TEMP <= 0){
			ALARM = false;
			MOTO_ALARM = true;
			audioAlarm.Stop();
			
			GlobalLightDown.color = alarmColor;
			GlobalLightUp.enabled = true;
		}
		// Leaving the level during the alarm fades the sounds back and restores the light.
		if (ALARM && !IN_LEVEL){
			ALARM = false;
			mSound.StartCoroutine(mSound.setVolumeFon(1f, 0.7f));
			mSound.StartCoroutine(mSound.stopAudioSource(audioAlarm, 1f));
			GlobalLightDown.color = startColor;
			GlobalLightUp.enabled = false;
		}
		
		// Each power-up is turned off once its stop time passes. Time scale is checked against
		// real time, since game time is slowed while it runs. offsetGhost and offsetTScale clear
		// their flags at once, so each starts only once.
		if (settings.IS_GHOST_TEMP && Time.time >= settings.GHOST_STOPTIME){
			StartCoroutine(offsetGhost());
		}
		if (settings.IS_TSCALE && Time.realtimeSinceStartup >= settings.TSCALE_STOPTIME){
			StartCoroutine(offsetTScale());
		}
		if (settings.IS_NITRO && Time.time >= settings.NITRO_STOPTIME){
			offsetNitro();
		}
		if (ELECTRO_DAMAGE && Time.time >= ELECTRO_STOPTIME){
			offsetElectro();
		}
	}
	
	public void setGameFinish (){
		// The reward and unlock happen only the first time the zone reaches 100. Zone 2 grants
		// COINS_PLUS = 10000 and opens zone 3 if ZONE_COUNT allows. Time is frozen either way
		// while the result screen shows.
		if (settings.PROGRESS_ZONE[ZONE] < 100){
			settings.PROGRESS_ZONE[ZONE] = 100;
			if (ZONE + 1 <= settings.ZONE_COUNT)
				settings.OPEN_ZONE[ZONE + 1] = true;
			settings.COINS_PLUS = ZONE * 5000;
		}
		Time.timeScale = 0;
		ResultScene.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Fades the noise screen's blue from 0 to 0.7 at 0.7 per second, about one second, and leaves
	/// it showing. A restart mid-fade hides the screen and stops.
	/// </summary>
	public IEnumerator MotoDamageOpen(){
		int replayCount = REPLAY_COUNT;
		ScreenNoise.SetActiveRecursively(true);
		ScreenNoise.renderer.material.color = new Color(0, 0, 0, 1);
		float d = 0;
		while (d < 0.7f){
			if (replayCount != REPLAY_COUNT){
				ScreenNoise.SetActiveRecursively(false);
				yield break;
			}
			d += 0.7f * Time.deltaTime;
			ScreenNoise.renderer.material.color = new Color(0, 0, d, 1);
			yield return null;
		}
	}
	
	/// <summary>
	/// Reverse fade from 0.7 to 0 over about one second, then hides the screen.
	/// </summary>
	public IEnumerator MotoDamageClose(){
		int replayCount = REPLAY_COUNT;
		ScreenNoise.renderer.material.color = new Color(0, 0, 0.7f, 1);
		float d = 0.7f;
		while (d > 0){
			if (replayCount != REPLAY_COUNT){
				ScreenNoise.SetActiveRecursively(false);
				yield break;
			}
			d -= 0.7f * Time.deltaTime;
			ScreenNoise.renderer.material.color = new Color(0, 0, d, 1);
			yield return null;
		}
		ScreenNoise.SetActiveRecursively(false);
	}
	
	public IEnumerator GameOver(){
		int replayCount = REPLAY_COUNT;
		if (!ScreenNoise.active)
			ScreenNoise.SetActiveRecursively(true);
		
		// Starts from whatever blue the damage fade reached, so a screen already at 0.7 has only
		// 0.3 to go. The sound fade values grow with that starting value.
		float d = ScreenNoise.renderer.material.color.b;
		mSound.StartCoroutine(mSound.playAudioSource(audioNoise, 0.3f, 0.5f + d / 2));
		mSound.StartCoroutine(mSound.stopAudioSource(audioFon, 0.3f + d / 2));
		
		while (d < 1){
			if (replayCount != REPLAY_COUNT){
				ScreenNoise.SetActiveRecursively(false);
				yield break;
			}
			d += 0.7f * Time.deltaTime;
			ScreenNoise.renderer.material.color = new Color(0, 0, d, 1);
			yield return null;
		}
		d = 0;
		// The second stage raises red and green at 1.3 per second, about 0.77 s, turning the
		// screen from blue toward white.
		while (d < 1){
			if (replayCount != REPLAY_COUNT){
				ScreenNoise.SetActiveRecursively(false);
				yield break;
			}
			d += 1.3f * Time.deltaTime;
			ScreenNoise.renderer.material.color = new Color(d, d, 1, 1);
			yield return null;
		}
		
		audioNoise.Stop();
		mSound.playNewSound(SoundGameOver, 1f, 1f);
		// Waits for the loading label to close, then checks REPLAY_COUNT again, since a restart
		// may have happened during the wait.
		yield return LoadingScene.StartCoroutine(LoadingScene.CloseLabel(1f));
		if (replayCount != REPLAY_COUNT){
			ScreenNoise.SetActiveRecursively(false);
			yield break;
		}
		// Control is cut and time frozen before the crash screen shows; the old scale is kept in
		// TIMESCALE_TEMP.
		MOTO_CONTROL = false;
		ScreenNoise.SetActiveRecursively(false);
		settings.TIMESCALE_TEMP = Time.timeScale;
		Time.timeScale = 0;
		CrashScene.SetActiveRecursively(true);
	}
	
	public void setGhost(float time){
		// Applies only when ghost is off or the new end time is later. With ghost running until 20
		// s, a call at 12 s with time 5 is ignored, while time 10 extends it to 22 s. When it
		// applies, it swaps the material, ignores collisions between layers 11 and 22, and hides
		// the openE elements.
		if (!settings.IS_GHOST || (settings.IS_GHOST && settings.GHOST_STOPTIME < Time.time + time)){
			settings.IS_GHOST = true;
			settings.IS_GHOST_TEMP = true;
			audioGhost.clip = soundGhost1;
			audioGhost.Play();
			Moto.renderer.material = MaterialGhost;
			Physics.IgnoreLayerCollision(11, 22, true);
			settings.GHOST_STOPTIME = Time.time + time;
			for (int i = 0; i < openE.length; i++){
				transE = (GameObject)openE[i];
				transE.SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// IS_GHOST_TEMP is cleared first so FixedUpdate starts this only once. The bike then blinks
	/// between materials three times, about 0.3 scaled seconds per blink.
	/// </summary>
	public IEnumerator offsetGhost(){
		int replayCount = REPLAY_COUNT;
		settings.IS_GHOST_TEMP = false;
		int i;
		for (int count = 3;count > 0;count--){
			if (replayCount != REPLAY_COUNT){
				Moto.renderer.material = MaterialBase;
				for (i = 0; i < openE.length; i++){
					transE = (GameObject)openE[i];
					transE.SetActiveRecursively(true);
				}
				Physics.IgnoreLayerCollision(11, 22, false);
				yield break;
			}
			Moto.renderer.material = MaterialBase;
			for (i = 0; i < openE.length; i++){
				transE = (GameObject)openE[i];
				transE.SetActiveRecursively(true);
			}
			yield return new WaitForSeconds(0.15f);
			Moto.renderer.material = MaterialGhost;
			for (i = 0; i < openE.length; i++){
				transE = (GameObject)openE[i];
				transE.SetActiveRecursively(false);
			}
			yield return new WaitForSeconds(0.15f);
			
			yield return null;
		}
		// A setGhost call during the blinking sets IS_GHOST_TEMP again, so ghost stays on and the
		// next expiry handles the ending.
		if (settings.IS_GHOST_TEMP) yield break;
		settings.IS_GHOST = false;
		Moto.renderer.material = MaterialBase;
		for (i = 0; i < openE.length; i++){
			transE = (GameObject)openE[i];
			transE.SetActiveRecursively(true);
		}
		audioGhost.clip = soundGhost1;
		audioGhost.Play();
		Physics.IgnoreLayerCollision(11, 22, false);
	}
	
	/// <summary>
	/// Ends ghost at once, without the blinking.
	/// </summary>
	public void offsetGhostNow(){
		settings.IS_GHOST = false;
		settings.IS_GHOST_TEMP = false;
		Moto.renderer.material = MaterialBase;
		for (int i = 0; i < openE.length; i++){
				transE = (GameObject)openE[i];
				transE.SetActiveRecursively(true);
		}
		audioGhost.clip = soundGhost1;
		audioGhost.Play();
		Physics.IgnoreLayerCollision(11, 22, false);
	}
	public IEnumerator setTScale(int time){
		int replayCount = REPLAY_COUNT;
		settings.IS_TSCALE = true;
		// The stop time uses real seconds, since game time runs at 0.2 while this lasts.
		settings.TSCALE_STOPTIME = Time.realtimeSinceStartup + time;
		mSound.setVolumeFonValue(0.1f);
		audioTScale.clip = soundTScale1;
		audioTScale.Play();
		
		float timeScale = 1;
		float intensity = 0.9f;
		while (timeScale > 0.2f){
			if (replayCount != REPLAY_COUNT){
				timeScale = 1;
				Time.timeScale = timeScale;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				intensity = 0.9f;
				GlobalLightDown.intensity = intensity;
				GlobalLightUp.intensity = intensity;
				yield break;
			}
			Time.timeScale = timeScale;
			// The physics step scales with the time scale, so fixed updates per real second stay
			// the same as at scale 1.
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			GlobalLightDown.intensity = intensity;
			GlobalLightUp.intensity = intensity;
			// Time.deltaTime is already scaled, so dividing by timeScale gives real seconds. The
			// scale drops 5 per real second, from 1 to 0.2 in about 0.16 s, and light intensity
			// drops 7 per second from 0.9.
			timeScale -= 5 * (Time.deltaTime / Time.timeScale);
			intensity -= 7 * (Time.deltaTime / Time.timeScale);
			yield return null;
		}
		// Snaps to the exact end values, since the loop stops slightly past them.
		timeScale = 0.2f;
		Time.timeScale = timeScale;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		intensity = 0;
		GlobalLightDown.intensity = intensity;
		GlobalLightUp.intensity = intensity;
	}
	
	/// <summary>
	/// Reverse ramp from 0.2 back to 1 at 3 per real second, about 0.27 s. Intensity climbs 5 per
	/// second but never past 0.9. A restart snaps both back to normal.
	/// </summary>
	public IEnumerator offsetTScale(){
		int replayCount = REPLAY_COUNT;
		settings.IS_TSCALE = false;
		settings.TSCALE_STOPTIME = 0;
		mSound.StartCoroutine(mSound.setVolumeFon(1f, 0.5f));
		audioTScale.clip = soundTScale2;
		audioTScale.Play();
		float timeScale = 0.2f;
		float intensity = 0;
		while (timeScale < 1f){
			if (replayCount != REPLAY_COUNT){
				timeScale = 1;
				Time.timeScale = timeScale;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				intensity = 0.9f;
				GlobalLightDown.intensity = intensity;
				GlobalLightUp.intensity = intensity;
				yield break;
			}
			Time.timeScale = timeScale;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			GlobalLightDown.intensity = intensity;
			GlobalLightUp.intensity = intensity;
			timeScale += 3 * Time.deltaTime / Time.timeScale;
			
			if (intensity + 5 * (Time.deltaTime / Time.timeScale) <= 0.9f)
				intensity += 5 * (Time.deltaTime / Time.timeScale);
			yield return null;
		}
		timeScale = 1f;
		Time.timeScale = timeScale;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		intensity = 0.9f;
		GlobalLightDown.intensity = intensity;
		GlobalLightUp.intensity = intensity;
	}
	
	/// <summary>
	/// Opens nearby zones and starts the controller's rewind with the same time value;
	/// offsetTRewind closes the zones again.
	/// </summary>
	public void setTRewind(int time){
		StartCoroutine(openTriggerZone(time));
		Controller.StartCoroutine(Controller.rewindTime(time));
	}
	public void offsetTRewind(int time) {
		closeTriggerZone(time);
	}
	
	public void setNitro(){		
		settings.IS_NITRO = true;
		// Top speed is raised by NITRO_DELTA times itself, so 0.2 turns 15 into 18. The duration
		// scales with the NITRO charge out of 100, and the whole charge is spent.
		settings.MAX_SPEED += settings.MAX_SPEED * settings.NITRO_DELTA;
		Controller.ACCEL_PLUS = settings.NITRO_ACCEL_PLUS;
		settings.NITRO_STOPTIME = Time.time + settings.NITRO_TIME / 100 * (settings.NITRO);
		settings.NITRO = 0;
		mSound.StartCoroutine(mSound.playAudioSource(audioNitro, 1f, 5f));
		
		// The effect depends on camera mode: particles normally, a screen overlay when
		// CAMERA_FIRST is set.
		if (!settings.CAMERA_FIRST){
			if (!NitroParticle.active)
				NitroParticle.active = true;
		}else{
			if (!NitroScreen.active)
				NitroScreen.active = true;
		}
	}
	public void offsetNitro() {
		settings.IS_NITRO = false;
		// Speed goes back to the base saved in Start, not to the value before this boost.
		settings.MAX_SPEED = MAX_SPEED_TEMP;
		Controller.ACCEL_PLUS = 0;
		mSound.StartCoroutine(mSound.stopAudioSource(audioNitro, 5f));
		
		if (NitroParticle.active)
			NitroParticle.active = false;
		if (NitroScreen.active)
			NitroScreen.active = false;
	}
	
	public void setElectro() {
		// The shield is saved only on the first hit, so a second hit while active doesn't
		// overwrite it with the 0 set below. Each call restarts the 10 s timer.
		if (!ELECTRO_DAMAGE) TEMP_SHIELD = settings.SHIELD;
		ELECTRO_DAMAGE = true;
		LightingCircle.SetActiveRecursively(true);
		settings.SHIELD = 0;
		ELECTRO_STOPTIME = Time.time + 10;
		audioElectro.Play();
		// The damage screen starts only if neither the damage flag nor game over already drives
		// it.
		if (!MOTO_DAMAGE_TEMP && !GAME_OVER_TEMP)
			StartCoroutine(MotoDamageOpen());
	}
	public void offsetElectro() {
		ELECTRO_DAMAGE = false;
		LightingCircle.SetActiveRecursively(false);
		settings.SHIELD = TEMP_SHIELD;
		audioElectro.Stop();
		if (!MOTO_DAMAGE_TEMP && !GAME_OVER_TEMP)
			StartCoroutine(MotoDamageClose());
	}
	
	/// <summary>
	/// Fills both arrays by the 1-based number each child's name carries after its first 5 or 9
	/// characters. A child numbered 3 lands in slot 2 whatever its order. countChild must cover the
	/// highest number.
	/// </summary>
	public void setTriggerZone(GameObject zones, GameObject trigger, int countChild) {
		tZones = new GameObject[countChild];
		foreach (Transform transZone in zones.transform){
			tZones[int.Parse(transZone.name.Substring(5)) - 1] = (transZone.gameObject);
		}
		
		tTriggerS = new GameObject[countChild];
		foreach (Transform transTrigger in trigger.transform){
			tTriggerS[int.Parse(transTrigger.name.Substring(9)) - 1] = (transTrigger.gameObject);
		}
	}
	
	/// <summary>
	/// Ignores collisions between layers 11 and 24, waits 0.1 scaled seconds, then shows zones and
	/// triggers from TRIGGER_ZONE + 1 down to TRIGGER_ZONE - time, skipping negative slots. With
	/// TRIGGER_ZONE 4 and time 2, that is slots 5, 4, 3 and 2.
	/// </summary>
	public IEnumerator openTriggerZone(int time){
		Physics.IgnoreLayerCollision(11, 24, true);
		yield return new WaitForSeconds(0.1f);
		
		int count = time;
		GameObject transZone = null;
		for (int i = -1; i <= count; i++){
			if (TRIGGER_ZONE - i >= 0){
				transZone = tZones[TRIGGER_ZONE - i];
				transZone.SetActiveRecursively(true);
				transZone = tTriggerS[TRIGGER_ZONE - i];
				transZone.SetActiveRecursively(true);
			}
		}
	}
	
	/// <summary>
	/// Restores layer collisions, then finds which nearby trigger's bounds hold the controller.
	/// trig is that trigger's 1-based number, or 0 if none does.
	/// </summary>
	public void closeTriggerZone(int time){
		Physics.IgnoreLayerCollision(11, 24, false);
		int count = time;
		GameObject transZone = null;
		Bounds boundsN;
		int trig = 0;
		int i;
		for (i = -1; i <= count; i++){
			if (TRIGGER_ZONE - i >= 0){
				transZone = tTriggerS[TRIGGER_ZONE - i];
				boundsN = transZone.collider.bounds;
				if (boundsN.Contains(Controller.gameObject.transform.position))
					trig = int.Parse(transZone.name.Substring(9));
			}
		}
		
		// Zones numbered trig, trig + 1 or trig + 2 stay shown; the other slots from TRIGGER_ZONE
		// to TRIGGER_ZONE + 2 are hidden. With trig 3, numbers 3 to 5 (slots 2 to 4) survive.
		for (i = 0; i < 3; i++){
			if (TRIGGER_ZONE + 1 + i != trig && TRIGGER_ZONE + 1 + i != trig + 1 && TRIGGER_ZONE + 1 + i != trig + 2){
				transZone = tZones[TRIGGER_ZONE + i];
				transZone.SetActiveRecursively(false);
				transZone = tTriggerS[TRIGGER_ZONE + i];
				transZone.SetActiveRecursively(false);
			}
		}
		// Same rule over the range openTriggerZone opened. Kept zones only have their own trigger
		// object switched off.
		for (i = -1; i <= count; i++){
			if (TRIGGER_ZONE + 1 - i != trig && TRIGGER_ZONE + 1 - i != trig + 1 && TRIGGER_ZONE + 1 - i != trig + 2 && TRIGGER_ZONE - i >= 0){
				transZone = tZones[TRIGGER_ZONE - i];
				transZone.SetActiveRecursively(false);
				transZone = tTriggerS[TRIGGER_ZONE - i];
				transZone.SetActiveRecursively(false);
			}else if(TRIGGER_ZONE - i >= 0){
				transZone = tTriggerS[TRIGGER_ZONE - i];
				transZone.active = false;
			}
			
		}
	}
	
	/// <summary>
	/// Resets the per-attempt counters and flags; Start and Restart both call it.
	/// </summary>
	public void setStart(){
		index = 0;
		d = 0;
		item = 0;
		timeSave = 0;
		
		ZONE = settings.ZONE_N;
		INDEX_LEVEL = 0;
		INDEX_LEVEL_TEMP = 0;
		TIME_TEMP = 0;
		TIME_PLUS = 0;
		TIME_STOP = 0;
		TRIGGER_ZONE = 0;
		
		START_ZONE = false;
		
		IN_LEVEL = false;
		ALARM = false;
		
		MOTO_CRASH_HOLE = false;
		MOTO_CRASH_DOOR = false;
		MOTO_ALARM = false;
		GAME_OVER = false;
		GAME_OVER_TEMP = false;
		MOTO_DAMAGE = false;
		MOTO_DAMAGE_TEMP = false;
		
		ELECTRO_DAMAGE = false;
		ELECTRO_STOPTIME = 0;
		MOTO_CONTROL = true;
		COUNT_BONUS = 0;
		MAX_SPEED_SAVE = 0;
		
		// HP is 20 per HP_COUNT, so 3 gives 60. Shield and nitro start full only when their
		// options are on.
		settings.HP = settings.HP_COUNT * 20;
		if (settings.USE_SHIELD)
			settings.SHIELD = 100;
		if (settings.USE_NITRO)
			settings.NITRO = 100;
	}
	
	public void Restart(){
		setStart();
		// REPLAY_COUNT rises after setStart, so any coroutine still running sees a new value and
		// quits at its next check.
		REPLAY_COUNT++;
		
		// The motorcycle's physics parts are removed and the trigger objects reactivated before
		// its local pose is reset.
		if(Motorcycle.GetComponent(typeof(CapsuleCollider)))
			Destroy(Motorcycle.GetComponent(typeof(CapsuleCollider)));
		if(Motorcycle.GetComponent(typeof(Rigidbody)))
			Destroy(Motorcycle.GetComponent(typeof(Rigidbody)));
		
		TriggerCamera.active = true;
		TriggerMoto.active = true;
		
		Motorcycle.transform.localPosition = new Vector3(0,0.35f,0);
		Motorcycle.transform.localEulerAngles = new Vector3(270,90,0);
		
		Controller.gameObject.transform.position = startPositionCT;
		Controller.gameObject.transform.rotation = startRotationCT;
		ControllerObj.transform.position = startPositionC;
		ControllerObj.transform.rotation = startRotationC;
		Controller.movSpeed = 0;
		Controller.movSpeedR = 0;
		
		CollisionManager.setRestart();
		
		Controller.enabled = true;
		FollowGround.enabled = true;
		FollowGround.setRestart();
		AnimationMoto.enabled = true;
		CameraTransform.setRestart();
		
		LightingCircle.SetActiveRecursively(false);
		ScreenNoise.SetActiveRecursively(false);
		audioElectro.Stop();
		
		GameObject ScoreCircle = GameObject.Find("ScoreCircle");
		foreach (Transform child in ScoreCircle.transform){
			child.gameObject.SetActiveRecursively(false);
		}
		
		// Ghost, time scale and nitro are undone inline, matching offsetGhostNow, the end state of
		// offsetTScale, and offsetNitro with a longer fade.
		settings.IS_GHOST = false;
		settings.IS_GHOST_TEMP = false;
		Moto.renderer.material = MaterialBase;
		int i;
		for (i = 0; i < openE.length; i++){
			transE = (GameObject)openE[i];
			transE.SetActiveRecursively(true);
		}
		Physics.IgnoreLayerCollision(11, 22, false);
		
		settings.IS_TSCALE = false;
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		GlobalLightDown.intensity = 0.9f;
		GlobalLightUp.intensity = 0.9f;
		
		settings.IS_NITRO = false;
		settings.MAX_SPEED = MAX_SPEED_TEMP;
		Controller.ACCEL_PLUS = 0;
		mSound.StartCoroutine(mSound.stopAudioSource(audioNitro, 10f));
		
		if (NitroParticle.active)
			NitroParticle.active = false;
		if (NitroScreen.active)
			NitroScreen.active = false;
		
		mSound.StartCoroutine(mSound.setVolumeFon(1f, 0.7f));
		mSound.StartCoroutine(mSound.stopAudioSource(audioAlarm, 1f));
		GlobalLightDown.color = startColor;
		GlobalLightUp.enabled = false;
		mSound.playSoundNextFon();
		
		// Each child of targetDoor must carry door_level, and each child of targetStage must carry
		// stage_complete.
		foreach (Transform trans in targetDoor){
			transRestart = trans.gameObject;
			((door_level)transRestart.GetComponent(typeof(door_level))).setRestart();
		}
		
		foreach (Transform trans in targetStage){
			transRestart = trans.gameObject;
			((stage_complete)transRestart.GetComponent(typeof(stage_complete))).setRestart();
		}
		
		GameObject transObj = null;
		// Only the first two zones stay shown. The first two triggers get their children
		// activated, but the trigger objects themselves are left off. This needs setTriggerZone to
		// have run with at least two slots.
		for (i = 0; i < tZones.Length; i++){
			transObj = tZones[i];
			transObj.SetActiveRecursively(false);
		}
		transObj = tZones[0];
		transObj.SetActiveRecursively(true);
		transObj = tZones[1];
		transObj.SetActiveRecursively(true);
		for (i = 0; i < tTriggerS.Length; i++){
			transObj = tTriggerS[i];
			transObj.SetActiveRecursively(false);
		}
		transObj = tTriggerS[0];
		transObj.SetActiveRecursively(true);
		transObj.active = false;
		transObj = tTriggerS[1];
		transObj.SetActiveRecursively(true);
		transObj.active = false;
	}
	
	/// <summary>
	/// Clears the mesh's materials and hides all parts. It then shows one variant per body group,
	/// chosen from the settings.openObj flags. Finally it merges the shown children with
	/// CombineChildrenPro and gives the result MaterialBase.
	/// </summary>
	public void CombineMoto(){
		if (Moto.GetComponent(typeof(Renderer)) != null)
			Moto.renderer.materials = new Material[0];
		
		int i;
		for (i = 0; i < objB.Length; i++){
			for (int j = 0; j < objB[i].length; j++){
				transB = (GameObject)objB[i][j];
				transB.SetActiveRecursively(false);
				// Parts with no renderer of their own have their children's renderers enabled
				// instead.
				if (transB.GetComponent(typeof(Renderer)) != null)
					transB.renderer.enabled = true;
				else
					foreach (Transform child in transB.transform){
						child.gameObject.renderer.enabled = true;
					}
			}
		}
		for (i = 0; i < objE.length; i++){
			transE = (GameObject)objE[i];
			transE.SetActiveRecursively(false);
		}
		
		transB = (GameObject)objB[0][0];
		transB.SetActiveRecursively(true);
		// openObj[5][0] picks variant 1 of group 1 with element 9; otherwise variant 0 with
		// element 8. Either element joins openE.
		if (System.Convert.ToInt32(settings.openObj[5][0]) == 1){
			transB = (GameObject)objB[1][1];
			transB.SetActiveRecursively(true);
			
			transE = (GameObject)objE[9];
			transE.SetActiveRecursively(true);
			openE.Add(transE);
		}else{
			transB = (GameObject)objB[1][0];
			transB.SetActiveRecursively(true);
			
			transE = (GameObject)objE[8];
			transE.SetActiveRecursively(true);
			openE.Add(transE);
		}
		
		// For group 2 the highest unlocked variant wins, checked from 2 down to 0; nothing is
		// shown if no flag is set.
		if (System.Convert.ToInt32(settings.openObj[2][2]) == 1){
			transB = (GameObject)objB[2][2];
			transB.SetActiveRecursively(true);
		}else if (System.Convert.ToInt32(settings.openObj[2][1]) == 1){
			transB = (GameObject)objB[2][1];
			transB.SetActiveRecursively(true);
		}else if (System.Convert.ToInt32(settings.openObj[2][0]) == 1){
			transB = (GameObject)objB[2][0];
			transB.SetActiveRecursively(true);
		}
		
		if (System.Convert.ToInt32(settings.openObj[3][0]) == 1){
			transB = (GameObject)objB[3][0];
			transB.SetActiveRecursively(true);
		}
		
		if (System.Convert.ToInt32(settings.openObj[4][0]) == 1){
			transB = (GameObject)objB[4][0];
			transB.SetActiveRecursively(true);
		}
			
		transE = (GameObject)objE[0];
		transE.SetActiveRecursively(true);
		// Element 0's texture offset moves 0.1 per HP_COUNT, so HP_COUNT 3 gives y = 0.2.
		float val = (0.5f - (settings.HP_COUNT * 0.1f));
		Vector2 offset = transE.renderer.material.mainTextureOffset;
		offset.y = val;
		transE.renderer.material.mainTextureOffset = offset;
		openE.Add(transE);
		// With any openObj[6] flag set, the shield element depends on the group 2 and 3 unlocks.
		// Neither gives element 1, group 2 only gives 2, group 3 only gives 3, and both give 4.
		if (System.Convert.ToInt32(settings.openObj[6][0]) == 1 || System.Convert.ToInt32(settings.openObj[6][1]) == 1 || System.Convert.ToInt32(settings.openObj[6][2]) == 1){
			isShield = true;
			int count = 0;
			for (int c2 = 0; c2 < settings.openObj[2].length; c2++){
				item = System.Convert.ToInt32(settings.openObj[2][c2]);
				count += item;
			}
			if (count == 0 && System.Convert.ToInt32(settings.openObj[3][0]) == 0){
				transE = (GameObject)objE[1];
				openE.Add(transE);
			}else if (count > 0 && System.Convert.ToInt32(settings.openObj[3][0]) == 0){
				transE = (GameObject)objE[2];
				openE.Add(transE);
			}else if (count == 0 && System.Convert.ToInt32(settings.openObj[3][0]) == 1){
				transE = (GameObject)objE[3];
				openE.Add(transE);
			}else{
				transE = (GameObject)objE[4];
				openE.Add(transE);
			}
			transE.SetActiveRecursively(true);
			
			((controller_value)GameObject.Find("controller_transform").GetComponent(typeof(controller_value))).setMotoShield(transE);
		}
		// Combine is disabled after its one merge.
		Combine = (CombineChildrenPro)Moto.GetComponent(typeof(CombineChildrenPro));
		Combine.Combine();
		Combine.enabled = false;
		Moto.renderer.material = MaterialBase;
	}
	
	/// <summary>
	/// Blanks the text first, then writes str 0.1 scaled seconds later.
	/// </summary>
	public IEnumerator setTextMesh(TextMesh transText, string str){
		transText.text = string.Empty;
		yield return new WaitForSeconds(0.1f);
		transText.text = str;
	}
	
}
