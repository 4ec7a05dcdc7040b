/*
 * Shows a loading screen while menu_scene loads asynchronously, then waits for a tap before
 * handing over to the menu. The loader's root object is kept across the load, and a red bar tracks
 * progress. Once the level is done, Update waits until the settings.LOAD_MENU flags multiply to 1
 * before it shows a tap prompt. The tap sets settings.IS_LOADET, which the pause and rate screens
 * check before they act.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class scene_preloader : MonoBehaviour {

	private AsyncOperation LoadingLevel;
	private GameObject RootObj;
	public TextMesh Text;
	public AnimationClip ClipAlpha;
	private bool start;
	private bool isLoadet1;
	private bool isLoadet2;
	private float tempProgress;
	private scene_menu MenuScene;
	private Sound mSound;
	private label_screen LoadingScene;
	private ImportCs mImport;
	public GUITexture ScreenGui;
	public GUITexture BgGui;
    private int n = 1;
    public virtual IEnumerator Start() {
		float cof = 0.8f;
		RootObj = transform.parent.gameObject;
        // The root must survive the level change, because this script keeps polling the load and
        // later passes RootObj to NewSceneStart.
        UnityEngine.Object.DontDestroyOnLoad(RootObj);
		Text.text = "loading ...";
		LoadingScene = FindObjectOfType(typeof(label_screen)) as label_screen;
		mSound = FindObjectOfType(typeof(Sound)) as Sound;		
		tempProgress = 0;
		ScreenGui.color = new Color(1,0,0,0.7f);
		ScreenGui.pixelInset = new Rect(0,0,0,0);
		
		int w = 1;
		int h = 1;
		if(Screen.width > 1000){
			w = (int)cof;
			h = (int)cof;
		}
		int WinW = Screen.width*w;		
		int WinH = Screen.height*h;	
		float resultWidth = (WinH* 1300f/690f);
		BgGui.pixelInset = new Rect(-(resultWidth-WinW)/2,0,resultWidth,WinH);	
		BgGui.pixelInset = new Rect(0,0,0,0);
		yield return new WaitForSeconds(0.1f);		
		start = true;
				
		WinW = Screen.width;		
		WinH = Screen.height;	
		// The background is sized to a 1300:690 aspect at full screen height and centred with a
		// negative x offset: at 1280x720 it is about 1357 px wide, with x near -38.
		resultWidth = (WinH* 1300f/690f);
		BgGui.pixelInset = new Rect(-(resultWidth-WinW)/2,0,resultWidth,Screen.height);				
		
	}
	
	/// <summary>
	/// The bar takes the reported progress and also creeps up by 0.01 per second on its own, though
	/// the creep never pushes it past 0.9. It spans that fraction of the screen width at 2% of the
	/// screen height and collapses to zero once the load is done.
	/// </summary>
	public virtual void  Preloader (){	
        
		if (LoadingLevel != null && !isLoadet1){
			if(tempProgress < LoadingLevel.progress) tempProgress = LoadingLevel.progress;
			if(tempProgress + 0.01f * Time.deltaTime <= 0.9f) tempProgress += 0.01f * Time.deltaTime;
			ScreenGui.pixelInset = new Rect(0,0,Screen.width*tempProgress,Screen.height*0.02f);
        }else ScreenGui.pixelInset = new Rect(0,0,0,0);
       
    }
	
	public virtual void  Update (){
		Preloader();
		if(start){
			start = false;
			StartCoroutine(LoadNewLevel("menu_scene"));
		}
		if (LoadingLevel != null && !isLoadet1)
		if(LoadingLevel.isDone)
		{
			isLoadet1 = true;		
			MenuScene = (scene_menu) GameObject.Find("OptionsMenu").GetComponent(typeof(scene_menu));
		}
		
		if(isLoadet1 && !isLoadet2)
		{	
            n = 1;                        
            // n is the product of all LOAD_MENU entries; with 0 and 1 flags it stays 1 only when
            // each is 1, and with an empty array it is 1 at once.
            for (int i = 0; i < settings.LOAD_MENU.Length; i++)
				n *= settings.LOAD_MENU[i];
			
			if(n == 1)
			{
				isLoadet2 = true;
				Text.text = "Tap the screen to continue";
				Animation animation = (Animation) Text.transform.gameObject.GetComponent(typeof(Animation));
				animation.AddClip(ClipAlpha,"clip_alpha");
				animation["clip_alpha"].speed = 1;
				animation["clip_alpha"].wrapMode = WrapMode.PingPong;
				animation.Play("clip_alpha");	
				// The flags are cleared once they are consumed, and the tap handler then reads the
				// mImport found here.
				for (int i = 0; i < settings.LOAD_MENU.Length; i++)
					settings.LOAD_MENU[i] = 0;	

				mImport = FindObjectOfType(typeof(ImportCs)) as ImportCs;
				mImport.initScoreLoopCore();				
			}
		}
		
		if(Input.GetMouseButtonUp(0) && isLoadet2)
		{			
			mSound.playButtonSound(1);
			mImport.initModuleAVKO();	
			Text.text = string.Empty;
			settings.IS_LOADET = true;
			LoadingScene.StartCoroutine(LoadingScene.NewSceneStart(RootObj, MenuScene.MainScene));
		}
		
	}
	
	/// <summary>
	/// Loads at low background priority and yields on the operation, while Update watches isDone
	/// itself.
	/// </summary>
	public virtual IEnumerator LoadNewLevel ( string nameLevel  ){
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		LoadingLevel = Application.LoadLevelAsync(nameLevel);		
		yield return LoadingLevel;
	}
	
}
