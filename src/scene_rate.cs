/*
 * Shows a rate-the-game prompt whose Rate, Never and Skip buttons fade in behind a ray animation,
 * timed with Time.time and Time.deltaTime. Start collects the buttons, sets LOAD_MENU[6] so the
 * preloader can finish, and hides the screen. OnEnable then runs setRay once loading is complete.
 * Each button saves settings and moves on to ZoneSelectScene. Rate and Never also set
 * settings.RATE_IT, and only Rate calls openMarket.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class scene_rate : MonoBehaviour {
	public AnimationRay DisplayRay;
	private GameObject Rate;
	private GameObject Never;
	private GameObject Skip;
    public Transform targetButtons;
	private UnityScript.Lang.Array mButtons;
	private int index;
	private GameObject trans;	
	private float timeRand;
	public GameObject ZoneSelectScene;
	public GameObject ThisScene;
	private GameObject NewScene;
    private Sound mSound;
    private label_screen LoadingScene;    	
	private bool isStart;
	private ImportCs mImport;
    public virtual IEnumerator Start() {
        index = 0;
        mButtons = new UnityScript.Lang.Array();
        foreach (Transform child in targetButtons.transform) {
            mButtons.Add(child.gameObject);
			if(child.name=="imRate"){
				Rate = child.gameObject;
			}else if(child.name=="imNever"){
				Never = child.gameObject;
			}else if(child.name=="imSkip"){
				Skip = child.gameObject;
			}
        }
        mSound = FindObjectOfType(typeof(Sound)) as Sound;
        LoadingScene = FindObjectOfType(typeof(label_screen)) as label_screen;
		mImport = (FindObjectOfType(typeof(ImportCs))) as ImportCs;
		yield return new WaitForSeconds(0.1f);
		// Marks this screen ready in the flag array that the preloader multiplies; the preloader
		// offers its tap prompt only once every flag is 1.
		settings.LOAD_MENU[6] = 1;
		isStart = true;
		ThisScene.SetActiveRecursively(false);
    }
	
	public virtual void OnEnable () {
		if (isStart && settings.IS_LOADET) 
		  	setRay();
	}
	
	public virtual void setNewScene ( GameObject Scene  ){
		NewScene = Scene;
	}	
	
	public virtual void  Update (){
		
		if (settings.IS_LOADET)
        if (Time.time >= timeRand) {
			if(UnityEngine.Random.Range(0,10) > 4)
			{
				DisplayRay.gameObject.active = true;				
				DisplayRay.startRay();			
				mSound.playRaySound();
			}else{
				index = UnityEngine.Random.Range(0,mButtons.length);
				StartCoroutine(setColor(((GameObject)mButtons[index])));
			}
			timeRand = Time.time+5;
		}
		
		readRay();

        // Skip and Escape save settings and leave without touching RATE_IT.
        if (((buttonRay)Skip.GetComponent(typeof(buttonRay))).stateUp || Input.GetKeyUp(KeyCode.Escape))
	  	  if(settings.IS_LOADET){	  
            ((buttonRay)Skip.GetComponent(typeof(buttonRay))).stateUp = false;
            mSound.playButtonSound(1);
			closeComponent(mButtons);
            settings.saveData();
			LoadingScene.StartCoroutine(LoadingScene.NewSceneOpen(ThisScene, ZoneSelectScene));
		}
		
        if (((buttonRay)Rate.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)Rate.GetComponent(typeof(buttonRay))).stateUp = false;
            mSound.playButtonSound(1);
			closeComponent(mButtons);
			settings.RATE_IT = true;
            settings.saveData();
			mImport.openMarket();
            LoadingScene.StartCoroutine(LoadingScene.NewSceneOpen(ThisScene, ZoneSelectScene));
		}
		
        if (((buttonRay)Never.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)Never.GetComponent(typeof(buttonRay))).stateUp = false;
            mSound.playButtonSound(1);
			closeComponent(mButtons);
            settings.RATE_IT = true;
            settings.saveData();
			LoadingScene.StartCoroutine(LoadingScene.NewSceneOpen(ThisScene, ZoneSelectScene));
		}
	}	
	
	/// <summary>
	/// Ray-offset thresholds are Skip at 0.2, Never at 0.4 and Rate at 0.5; the !active test starts
	/// openColor only once per button.
	/// </summary>
	public virtual void  readRay (){
		if (DisplayRay.gameObject.active)
		{
			if(DisplayRay.offset >= 0.5f && !Rate.active) StartCoroutine(openColor(Rate));
			if(DisplayRay.offset >= 0.4f && !Never.active) StartCoroutine(openColor(Never));
			if(DisplayRay.offset >= 0.2f && !Skip.active) StartCoroutine(openColor(Skip));
		}
	}
	
	/// <summary>
	/// Hides the ad module through ImportCs and enables every buttonRay. It then deactivates every
	/// button so readRay can reveal them again, restarts the ray and schedules the next tick 5 s
	/// ahead.
	/// </summary>
	public virtual void  setRay (){
		mImport.doNotDisplayModuleAVKO();
		openComponent(mButtons);
		for (int i = 0; i < mButtons.length; i++){
			trans = ((GameObject)mButtons[i]);
			trans.active = false;
		}
        
	  	DisplayRay.startRay();
		mSound.playRaySound();
		timeRand = Time.time+5;
	}	
		
	/// <summary>
	/// The same three phases as the pause menu's fade: alpha from 0 to 1 at 1.5/s, brightness from
	/// the red value to 1 at 1.5/s, then down to 0.5 at 1/s. Here each step uses Time.deltaTime, so
	/// the fade follows the game's time scale.
	/// </summary>
	public virtual IEnumerator openColor ( GameObject obj  ){
		obj.SetActiveRecursively(true);		
		Color color = obj.renderer.material.color;
		color.a = 0;
		obj.renderer.material.color = color;				
        float alpha = 0;		
		while(alpha < 1)
		{
			alpha += 1.5f*Time.deltaTime;
			color = obj.renderer.material.color;
            color.a = alpha;
			obj.renderer.material.color = color;			
			yield return null;
		}
		alpha = obj.renderer.material.color.r;
		
		while(alpha < 1)
		{
			alpha += 1.5f*Time.deltaTime;
			obj.renderer.material.color = new Color(alpha,alpha,alpha,1);			
			yield return null;
		}
		while(alpha > 0.5f)
		{
			alpha -= 1*Time.deltaTime;
			obj.renderer.material.color = new Color(alpha,alpha,alpha,1);			
			yield return null;			
		}		
	}
	
	/// <summary>
	/// Unlike the pause version, it does not skip inactive buttons; brightness climbs to 1 at 1/s
	/// and falls to 0.5 at 0.3/s, about 1.7 s.
	/// </summary>
	public virtual IEnumerator setColor ( GameObject obj  ){
        float alpha = obj.renderer.material.color.r;		
		
		while(alpha < 1)
		{
			alpha += 1*Time.deltaTime;
			obj.renderer.material.color = new Color(alpha,alpha,alpha,1);			
			yield return null;
		}
		while(alpha > 0.5f)
		{
            alpha -= 0.3f * Time.deltaTime;			
			obj.renderer.material.color = new Color(alpha,alpha,alpha,1);			
			yield return null;			
		}
		
	}
        	
	/// <summary>
	/// Toggles only buttonRay.enabled on each entry; visibility is handled by setRay and openColor.
	/// </summary>
	public virtual void openComponent ( UnityScript.Lang.Array Obj  ){
		GameObject obj = null;
        for (int i = 0; i < Obj.length; i++)
        {
            obj = (GameObject)Obj[i];
			((buttonRay)obj.GetComponent(typeof(buttonRay))).enabled = true;
        }		
	}
	
	public virtual void closeComponent ( UnityScript.Lang.Array Obj  ){
		GameObject obj = null;
        for (int i = 0; i < Obj.length; i++)
        {
            obj = (GameObject)Obj[i];
			((buttonRay)obj.GetComponent(typeof(buttonRay))).enabled = false;
        }		
	}
}
