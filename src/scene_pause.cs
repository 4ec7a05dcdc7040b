/*
 * Runs an in-game pause menu whose buttons fade in behind a sweeping ray animation and lead to
 * resume, restart or a load of the menu scene. Start collects the children of targetButtons and
 * hides the menu. Each later activation goes through OnEnable, which blanks both cameras, mutes
 * audio and calls setRay; setRay hides the buttons so readRay can reveal them as the ray's offset
 * grows. While Time.timeScale is zero, Update replays the ray or flashes a random button every
 * five seconds and polls each button's buttonRay.stateUp flag. All fades use
 * Time.realtimeSinceStartup, so they keep running at a zero time scale.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class scene_pause : MonoBehaviour {
	public AnimationRayTime DisplayRay;
    public Transform targetButtons;
	/// <summary>
	/// Every child GameObject of targetButtons, in hierarchy order; the random flash and the open
	/// and close helpers loop over it and cast each entry back to GameObject.
	/// </summary>
	private UnityScript.Lang.Array mButtons;
	private int index;
	private GameObject trans;	
	/// <summary>
	/// Real time at which Update next plays the ray or flashes a button; setRay and Update both
	/// push it five seconds ahead.
	/// </summary>
	private float timeRand;
    private GameObject Resume;
    private GameObject Restart;
    private GameObject MainMenu;
    private GameObject Garage;
    private GameObject Settings;
    private GameObject HelpMenu;	
    private GameObject RemoveAdsObj;	
	
	public GameObject ThisScene;	
	public GameObject RemoveAdsScene;
	
	private Sound mSound;
	private label_screen LoadingScene;
    private scene_game GameScene;
	/// <summary>
	/// Set at the end of Start, so the OnEnable call that Unity makes before Start leaves the
	/// cameras, audio and ray alone.
	/// </summary>
	private bool isStart;
	/// <summary>
	/// Set when a menu-scene load begins; from then on the Resume and Escape branch is skipped.
	/// </summary>
	private bool isFinish;
	private float timeTemp;
	
	public Camera Camera_1;
	public Camera Camera_2;
	
	private ImportCs mImport;
	
    public virtual IEnumerator Start() {
        index = 0;
        mButtons = new UnityScript.Lang.Array();
        foreach (Transform child in targetButtons.transform) {
            mButtons.Add(child.gameObject);
			
			if(child.name=="pmResume"){
				Resume = child.gameObject;
			}else if(child.name=="pmRestart"){
				Restart = child.gameObject;
			}else if(child.name=="pmMainMenu"){
				MainMenu = child.gameObject;
			}else if(child.name=="pmGarage"){
				Garage = child.gameObject;
			}else if(child.name=="pmSettings"){
				Settings = child.gameObject;
			}else if(child.name=="pmHelp"){
				HelpMenu = child.gameObject;
			}else if(child.name=="pmRemoveAds"){
				RemoveAdsObj = child.gameObject;
			}			
        }
        mSound = FindObjectOfType(typeof(Sound)) as Sound;
        LoadingScene = FindObjectOfType(typeof(label_screen)) as label_screen;
        GameScene = FindObjectOfType(typeof(scene_game)) as scene_game;
		mImport = (FindObjectOfType(typeof(ImportCs))) as ImportCs;
		// After a 0.1 s wait the menu marks itself started and hides ThisScene until a pause shows
		// it again.
		yield return new WaitForSeconds(0.1f);
		timeRand = Time.realtimeSinceStartup+5;		
		isStart = true;
		ThisScene.SetActiveRecursively(false);		
    }
	/// <summary>
	/// On every showing after setup, both cameras are switched off and global audio is muted;
	/// Resume and Restart turn them back on.
	/// </summary>
	public virtual void  OnEnable (){
	  if(isStart){
	    	Camera_1.enabled = false;
			Camera_2.enabled = false;	
			setRay();
			AudioListener.volume = 0;	
	  }
	}
	public virtual void  Update (){
        if (Time.realtimeSinceStartup >= timeRand)
		if (isStart && settings.IS_LOADET && Time.timeScale == 0) {
			// Range(0,10) returns 0 to 9, so the values 5 to 9 replay the ray and 0 to 4 flash a
			// random button, an even split.
			if(UnityEngine.Random.Range(0,10) > 4)
			{
				DisplayRay.gameObject.active = true;				
				DisplayRay.startRay();
				mSound.playRaySound();
			}else{
				index = UnityEngine.Random.Range(0,mButtons.length);
				StartCoroutine(setColor(((GameObject)mButtons[index])));
			}
			timeRand = Time.realtimeSinceStartup+5;	
		}
		
		// Runs every frame, not only on the timer, so buttons keep appearing while a sweep is in
		// progress.
		readRay();

	  // The stateUp reset sits inside the inner guard, so a press made before IS_LOADET is set, or
	  // after isFinish, leaves stateUp true.
	  if(((buttonRay)Resume.GetComponent(typeof(buttonRay))).stateUp || Input.GetKeyUp(KeyCode.Escape))
	  if(!isFinish  && settings.IS_LOADET){	  
			((buttonRay)Resume.GetComponent(typeof(buttonRay))).stateUp = false;
			closeComponent(mButtons);
            // Restores the time scale saved in settings.TIMESCALE_TEMP instead of forcing 1,
            // unlike Restart and the menu buttons.
            Time.timeScale = settings.TIMESCALE_TEMP;
			mSound.playButton();
			AudioListener.volume = 1;
			Camera_1.enabled = true;
			Camera_2.enabled = true;	
			mSound.stopRaySound();
            scene_game.IS_PAUSE = false;
			ThisScene.SetActiveRecursively(false);
		}
		
	  // Restart also answers the N key and has no IS_LOADET or isFinish check.
	  if(((buttonRay)Restart.GetComponent(typeof(buttonRay))).stateUp || Input.GetKeyDown(KeyCode.N)){
			((buttonRay)Restart.GetComponent(typeof(buttonRay))).stateUp = false;
			closeComponent(mButtons);
            Time.timeScale = 1;
			mSound.playButton();
            GameScene.Restart();
			Camera_1.enabled = true;
			Camera_2.enabled = true;			
			mSound.stopRaySound();
			AudioListener.volume = 1;
            scene_game.IS_PAUSE = false;
			ThisScene.SetActiveRecursively(false);
			
		}
		
	  // The four menu-scene buttons share one sequence and differ only in the last SceneMenuLoad
	  // argument: 1 for main menu, 2 for settings, 3 for help and 4 for garage.
	  if(((buttonRay)MainMenu.GetComponent(typeof(buttonRay))).stateUp){
			mImport.doNotDisplayModuleAVKO();		
			isFinish = true;
			((buttonRay)MainMenu.GetComponent(typeof(buttonRay))).stateUp = false;
			closeComponent(mButtons);
            Time.timeScale = 1;
			mSound.playButton();
			mSound.stopSoundFon();
			mSound.stopRaySound();
            scene_game.IS_PAUSE = false;			
			LoadingScene.StartCoroutine(LoadingScene.SceneMenuLoad(null,"menu_scene", 1));
			
		}
		
	  if(((buttonRay)Settings.GetComponent(typeof(buttonRay))).stateUp){
			mImport.doNotDisplayModuleAVKO();		
			isFinish = true;
			((buttonRay)Settings.GetComponent(typeof(buttonRay))).stateUp = false;
			closeComponent(mButtons);
            Time.timeScale = 1;
			mSound.playButton();
			mSound.stopSoundFon();
			mSound.stopRaySound();
            scene_game.IS_PAUSE = false;	
			LoadingScene.StartCoroutine(LoadingScene.SceneMenuLoad(null,"menu_scene", 2));			
		}
		
	  if(((buttonRay)HelpMenu.GetComponent(typeof(buttonRay))).stateUp){
			mImport.doNotDisplayModuleAVKO();		
			isFinish = true;
			((buttonRay)HelpMenu.GetComponent(typeof(buttonRay))).stateUp = false;
			closeComponent(mButtons);
            Time.timeScale = 1;
			mSound.playButton();
			mSound.stopSoundFon();
			mSound.stopRaySound();
            scene_game.IS_PAUSE = false;			
			LoadingScene.StartCoroutine(LoadingScene.SceneMenuLoad(null,"menu_scene", 3));
		}
		
	  if(((buttonRay)Garage.GetComponent(typeof(buttonRay))).stateUp){
			mImport.doNotDisplayModuleAVKO();		
			isFinish = true;
			((buttonRay)Garage.GetComponent(typeof(buttonRay))).stateUp = false;
			closeComponent(mButtons);
            Time.timeScale = 1;
			mSound.playButton();
			mSound.stopSoundFon();
			mSound.stopRaySound();
            scene_game.IS_PAUSE = false;			
			LoadingScene.StartCoroutine(LoadingScene.SceneMenuLoad(null,"menu_scene", 4));			
		}
		
	     // Remove Ads leaves the time scale, cameras, audio and IS_PAUSE unchanged and has
	     // LoadingScene switch from ThisScene to RemoveAdsScene.
	     if(((buttonRay)RemoveAdsObj.GetComponent(typeof(buttonRay))).stateUp){
			((buttonRay)RemoveAdsObj.GetComponent(typeof(buttonRay))).stateUp = false;
			closeComponent(mButtons);
			mSound.playButton();
			mSound.stopRaySound();
			LoadingScene.StartCoroutine(LoadingScene.NewSceneOpenTime(ThisScene, RemoveAdsScene));
			
		}
		
	}
	
	/// <summary>
	/// Fades in each hidden button once the ray offset reaches its threshold: Help at 0.2, Settings
	/// at 0.7 and the rest at 0.5. The !active test starts only one openColor per button, because
	/// openColor activates the object at once. Remove Ads appears only while settings.REMOVE_ADS is
	/// false.
	/// </summary>
	public virtual void  readRay (){
		if (DisplayRay.gameObject.active)
		{
			if(DisplayRay.offset >= 0.5f && !Resume.active) StartCoroutine(openColor(Resume));
			if(DisplayRay.offset >= 0.5f && !Restart.active) StartCoroutine(openColor(Restart));
			if(DisplayRay.offset >= 0.5f && !MainMenu.active) StartCoroutine(openColor(MainMenu));
			if(DisplayRay.offset >= 0.5f && !Garage.active) StartCoroutine(openColor(Garage));
			if(DisplayRay.offset >= 0.5f && !RemoveAdsObj.active && !settings.REMOVE_ADS) StartCoroutine(openColor(RemoveAdsObj));
			
			if(DisplayRay.offset >= 0.7f && !Settings.active) StartCoroutine(openColor(Settings));
			if(DisplayRay.offset >= 0.2f && !HelpMenu.active) StartCoroutine(openColor(HelpMenu));
		}
	}
	/// <summary>
	/// The order matters: the buttonRay scripts are enabled first, then every button is deactivated
	/// so that readRay can reveal each one again as the restarted ray passes.
	/// </summary>
	public virtual void  setRay (){
        scene_game.IS_PAUSE = true;
		openComponent(mButtons);		
		closeObjects(mButtons);
	  	DisplayRay.startRay();
		mSound.playRaySound();
		timeRand = Time.realtimeSinceStartup+5;
	}
	
	/// <summary>
	/// Fades a button in and pulses it in three phases: alpha goes from 0 to 1 at 1.5 per second,
	/// about 0.67 s; brightness rises from the material's red value to 1 at 1.5 per second; then it
	/// sinks to 0.5 at 1 per second. With a starting red of 0.5, the brightening takes about 0.33 s
	/// and the dimming 0.5 s.
	/// </summary>
	public virtual IEnumerator openColor ( GameObject obj  ){
		obj.SetActiveRecursively(true);		
		Color color = obj.renderer.material.color;
		color.a = 0;
		obj.renderer.material.color = color;
		// timeT is refreshed on every frame, so each step adds only the real time since the
		// previous frame; Time.deltaTime would be zero at a zero time scale.
		float timeT =  Time.realtimeSinceStartup;				
        float alpha = 0;		
		while(alpha < 1)
		{
			alpha += 1.5f*(Time.realtimeSinceStartup - timeT);
			color = obj.renderer.material.color;
            color.a = alpha;
			obj.renderer.material.color = color;
			timeT =  Time.realtimeSinceStartup;	
			yield return null;
		}
		alpha = obj.renderer.material.color.r;
		
		while(alpha < 1)
		{
			alpha += 1.5f*(Time.realtimeSinceStartup - timeT);
			obj.renderer.material.color = new Color(alpha,alpha,alpha,1);
			timeT =  Time.realtimeSinceStartup;
			yield return null;
		}
		while(alpha > 0.5f)
		{
			alpha -= 1*(Time.realtimeSinceStartup - timeT);
			obj.renderer.material.color = new Color(alpha,alpha,alpha,1);
			timeT =  Time.realtimeSinceStartup;
			yield return null;
			
		}
		
	}
	
	/// <summary>
	/// Pulses one button: brightness climbs from its red value to 1 at 1 per real second, then
	/// falls to 0.5 at 0.3 per second, which takes about 1.7 s. Inactive buttons are skipped, so a
	/// flash never shows a button that readRay has not revealed yet.
	/// </summary>
	public virtual IEnumerator setColor ( GameObject obj  ){
        if (!obj.active) yield break;
        float alpha = obj.renderer.material.color.r;		
		float timeT =  Time.realtimeSinceStartup;
		
		while(alpha < 1)
		{
			alpha += 1*(Time.realtimeSinceStartup - timeT);
			obj.renderer.material.color = new Color(alpha,alpha,alpha,1);
			timeT =  Time.realtimeSinceStartup;
			yield return null;
		}
		while(alpha > 0.5f)
		{
            alpha -= 0.3f * (Time.realtimeSinceStartup - timeT);			
			obj.renderer.material.color = new Color(alpha,alpha,alpha,1);
			timeT =  Time.realtimeSinceStartup;
			yield return null;
			
		}
		
	}
	
	/// <summary>
	/// Fades a GUITexture's alpha from 0.5 to 0 at 0.3 per scaled second, about 1.7 s, and then
	/// disables it.
	/// </summary>
	public virtual IEnumerator setColorGui ( GUITexture gui  ){
		float alpha = 0.5f;
		while(alpha > 0)
		{			
			alpha -= 0.3f * Time.deltaTime;
			Color color = gui.color;
			color.a = alpha;
			gui.color = color;
			yield return null;
			
		}
        gui.enabled = false;
	}
	
    /// <summary>
    /// Deactivates every entry; an entry that is not a GameObject makes the cast throw.
    /// </summary>
    public virtual void closeObjects(UnityScript.Lang.Array Obj)
    {
		GameObject obj = null;
        for (int i = 0; i < Obj.length; i++)
        {
            obj = (GameObject)Obj[i];
			obj.active = false;
        }
		
	}
	
    /// <summary>
    /// Activates every entry and resets it to mid grey, the resting brightness that the pulse
    /// coroutines return to.
    /// </summary>
    public virtual void openObjects(UnityScript.Lang.Array Obj)
    {
		GameObject obj = null;
        for (int i = 0; i < Obj.length; i++)
        {
            obj = (GameObject)Obj[i];
			obj.active = true;
			obj.renderer.material.color = new Color(0.5f,0.5f,0.5f,1);
        }		
	}
	
    /// <summary>
    /// Switches only the buttonRay scripts; each GameObject keeps its active state.
    /// </summary>
    public virtual void closeComponent(UnityScript.Lang.Array Obj)
    {
		GameObject obj = null;
        for (int i = 0; i < Obj.length; i++)
        {
            obj = (GameObject)Obj[i];
			((buttonRay)obj.GetComponent(typeof(buttonRay))).enabled = false;
        }
		
	}
	
    public virtual void openComponent(UnityScript.Lang.Array Obj)
    {
		GameObject obj = null;
        for (int i = 0; i < Obj.length; i++)
        {
            obj = (GameObject)Obj[i];
			((buttonRay)obj.GetComponent(typeof(buttonRay))).enabled = true;
        }		
	}
	
	/// <summary>
	/// The string argument is not read; the call re-enables input and shows every button at once in
	/// grey, with no ray sweep.
	/// </summary>
	public virtual void sendSetRay ( string str  ){		
		openComponent(mButtons);		
		openObjects(mButtons);
	}
}
