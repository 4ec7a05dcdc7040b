/*
 * Runs the settings screen. Start sorts the children of targetButtons by name into per-button
 * fields, hides the popup parts, covers the screen with an opaque GUI texture and starts
 * DisplayRay. readRay then fades each button in, and fades the cover out, as the ray's offset
 * passes fixed thresholds. Update polls the buttonRayMouse.stateUp flag of each button, clears it,
 * and acts: it toggles settings statics, opens the volume popup or the reset-progress
 * confirmation, or saves and hands off to LoadingScene. Whether LableFon is active, together with
 * isPopupReset, decides which set of buttons Update polls.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class scene_settings : MonoBehaviour
{
	 /// <summary>
	 /// Its offset drives the reveal thresholds in readRay. It is restarted in Start, in setRay and
	 /// by the idle effect in Update.
	 /// </summary>
	 public AnimationRay DisplayRay; 
	 private GameObject ResetProgresObj; 
	 private GameObject BackObj; 
	 private GameObject CameraPersonObj; 
	 private GameObject SoundEffectObj; 
	 private GameObject VibrationObj; 
	 private GameObject ResetObj; 
	 private GameObject MusicObj; 
	
	 /// <summary>
	 /// Only direct children are collected into mButtons. A child whose name matches none in Start
	 /// still gets random highlights, but Update has no handler for it.
	 /// </summary>
	 public Transform targetButtons; 
	 private Array mButtons; 
	 private int indexRand; 
	 private GameObject trans; 
	 /// <summary>
	 /// The Time.time at which the next idle effect fires. It is pushed 5 seconds ahead each time
	 /// one fires or a reveal starts.
	 /// </summary>
	 private float timeRand; 
	
	 /// <summary>
	 /// Its children are hidden while any popup is open and shown again when the popup closes.
	 /// </summary>
	 public Transform targetCloseObj; 
	 private Array mObj; 
	
	 public GameObject ControllerS; 
	 public GameObject MusicB; 
	 public GameObject SoundB; 
	 public GameObject LableFon; 
	 public GameObject BackFon; 
	 public GameObject YesB; 
	 public GameObject NoB; 
	 public GameObject TextResetPro; 
	 /// <summary>
	 /// True only while the reset-progress confirmation is shown. With LableFon active it separates
	 /// that popup from the volume popup.
	 /// </summary>
	 private bool isPopupReset; 
	
	 private GameObject TextSound; 
	 private GameObject TextMusic; 
	 private GameObject TextVibration; 
	 private GameObject TextCamera; 
	
	 public GameObject ThisScene; 
	 public GameObject MainScene; 
	 public GUITexture ScreenGui; 
	 private Sound mSound; 
	 private label_screen LoadingScene; 
	
	 /// <summary>
	 /// The last volume seen. Update compares it to settings so the Sound setters run only when the
	 /// value changes. Start and setRay overwrite the initial 1f.
	 /// </summary>
	 private float MusicTemp= 1f; 
	 private float SoundTemp= 1f; 
	 /// <summary>
	 /// Set only after Start's delay. Because of this, OnEnable runs setRay only on later enables,
	 /// when mButtons and mImport are already filled.
	 /// </summary>
	 private bool isStart; 
	 private ImportCs mImport; 
	
	public virtual IEnumerator Start()
	{
		mImport= FindObjectOfType(typeof(ImportCs)) as ImportCs;
		mButtons= new Array();
		// A child matching a name overwrites the field, so with duplicate names the last child
		// wins.
		foreach (Transform child in targetButtons.transform)
		{
			mButtons.Add(child.gameObject);
			if (child.name == "smRestProgres")
			{
				ResetProgresObj= child.gameObject;
			} else if (child.name == "smBack") {
				BackObj= child.gameObject;
			} else if (child.name == "smCamera") {
				CameraPersonObj= child.gameObject;
			} else if (child.name == "smSound") {
				SoundEffectObj= child.gameObject;
			} else if (child.name == "smVibration") {
				VibrationObj= child.gameObject;
			} else if (child.name == "smReset") {
				ResetObj= child.gameObject;
			} else if (child.name == "smMusic") {
				MusicObj= child.gameObject;
			}
		}
		mObj= new Array();
		foreach (Transform childT in targetCloseObj.transform)
		{
			mObj.Add(childT.gameObject);
		}
		TextSound= GameObject.Find("text_Sound");
		TextMusic= GameObject.Find("text_Music");
		TextVibration= GameObject.Find("text_Vibration");
		TextCamera= GameObject.Find("text_Camera");
		mSound= FindObjectOfType(typeof(Sound)) as Sound;
		LoadingScene= FindObjectOfType(typeof(label_screen)) as label_screen;
		// The popup overlay, the volume controller and its buttons, and the confirmation parts all
		// start hidden.
		LableFon.SetActiveRecursively(false);
		ControllerS.SetActiveRecursively(false);
		MusicB.SetActiveRecursively(false);
		SoundB.SetActiveRecursively(false);
		BackFon.SetActiveRecursively(false);
		YesB.SetActiveRecursively(false);
		NoB.SetActiveRecursively(false);
		TextResetPro.SetActiveRecursively(false);
		MusicTemp= settings.VOLUME_MUSIC;
		SoundTemp= settings.VOLUME_SOUND;
		ScreenGui.enabled= true;
		// With zero position and scale, pixelInset alone sets the texture's screen rectangle, here
		// the whole screen.
		ScreenGui.gameObject.transform.position= Vector3.zero;
		ScreenGui.gameObject.transform.localScale= Vector3.zero;
		Color color1= ScreenGui.color;
		// Full opacity matters because readRay starts the cover fade only while alpha equals
		// exactly 1.
		color1.a= 1f;
		ScreenGui.color= color1;
		ScreenGui.pixelInset= new Rect(0, 0, Screen.width, Screen.height);
		DisplayRay.startRay();
		timeRand= Time.time + 5;
		// ThisScene is deactivated only after this short wait, once LOAD_MENU[2] and isStart are
		// set.
		yield return new WaitForSeconds(0.1f);
		settings.LOAD_MENU[2]= 1;
		isStart= true;
		ThisScene.SetActiveRecursively(false);
	}
	
	public virtual void OnEnable()
	{
		// Each re-entry replays the reveal, but only after Start has finished and settings report
		// loaded.
		if (isStart && settings.IS_LOADET) setRay();
	}
	
	public virtual void Update()
	{
		// Random.Range with ints returns 0 to 9, so values 5 to 9 (half the cases) replay the ray
		// with sound. Otherwise one random button is highlighted. No idle effect runs while a
		// popup is open.
		if (settings.IS_LOADET && Time.time >= timeRand && !LableFon.active)
		{
			if (Random.Range(0, 10) > 4)
			{
				DisplayRay.gameObject.active= true;
				DisplayRay.startRay();
				mSound.playRaySound();
			} else {
				indexRand= Random.Range(0, mButtons.length);
				StartCoroutine_Auto(setColor((GameObject)mButtons[indexRand]));
			}
			timeRand= Time.time + 5;
		}
		readRay();
		// A volume changed elsewhere, for example by the popup controller, reaches the Sound
		// component on the next frame.
		if (MusicTemp != settings.VOLUME_MUSIC)
		{
			MusicTemp= settings.VOLUME_MUSIC;
			mSound.setVolumeMusic();
		}
		if (SoundTemp != settings.VOLUME_SOUND)
		{
			SoundTemp= settings.VOLUME_SOUND;
			mSound.setVolumeSound();
		}
		// Escape has three outcomes. With no popup it saves and loads MainScene. In the
		// confirmation it closes the popup the same way No does. In the volume popup it closes the
		// popup the same way BackFon does, music stop included.
		if (Input.GetKeyDown(KeyCode.Escape) && settings.IS_LOADET)
		{
			mSound.playButtonSound(1);
			if (!LableFon.active)
			{
				settings.saveData();
				LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, MainScene));
			} else if (isPopupReset) {
				isPopupReset= false;
				LableFon.SetActiveRecursively(false);
				YesB.SetActiveRecursively(false);
				NoB.SetActiveRecursively(false);
				TextResetPro.SetActiveRecursively(false);
				openObjects(mObj);
				openComponent(mButtons);
			} else {
				mSound.setMusicOff();
				LableFon.SetActiveRecursively(false);
				ControllerS.SetActiveRecursively(false);
				MusicB.SetActiveRecursively(false);
				SoundB.SetActiveRecursively(false);
				BackFon.SetActiveRecursively(false);
				openObjects(mObj);
				openComponent(mButtons);
			}
		}
		// Without a popup, each label's texture offset y is set to 0.5 when its flag is on and 0
		// when off. The offset is checked first so the material is not reassigned every frame.
		if (!LableFon.active)
		{
			if (settings.SOUND_ON)
			{
				if (TextSound.renderer.material.mainTextureOffset.y != 0.5f) TextSound.renderer.material.mainTextureOffset= new Vector2(0, 0.5f);
				((AnimationJs)SoundEffectObj.GetComponent(typeof(AnimationJs))).isAnimation= true;
			} else {
				if (TextSound.renderer.material.mainTextureOffset.y != 0) TextSound.renderer.material.mainTextureOffset= new Vector2(0, 0);
				((AnimationJs)SoundEffectObj.GetComponent(typeof(AnimationJs))).setFrame(0, 0);
				((AnimationJs)SoundEffectObj.GetComponent(typeof(AnimationJs))).isAnimation= false;
			}
			if (settings.MUSIC_ON)
			{
				if (TextMusic.renderer.material.mainTextureOffset.y != 0.5f) TextMusic.renderer.material.mainTextureOffset= new Vector2(0, 0.5f);
				((AnimationJs)MusicObj.GetComponent(typeof(AnimationJs))).isAnimation= true;
			} else {
				if (TextMusic.renderer.material.mainTextureOffset.y != 0) TextMusic.renderer.material.mainTextureOffset= new Vector2(0, 0);
				((AnimationJs)MusicObj.GetComponent(typeof(AnimationJs))).isAnimation= false;
			}
			if (settings.CAMERA_FIRST)
			{
				if (TextCamera.renderer.material.mainTextureOffset.y != 0.5f) TextCamera.renderer.material.mainTextureOffset= new Vector2(0, 0.5f);
			} else if (TextCamera.renderer.material.mainTextureOffset.y != 0) TextCamera.renderer.material.mainTextureOffset= new Vector2(0, 0);
			if (settings.VIBRO_ON)
			{
				if (TextVibration.renderer.material.mainTextureOffset.y != 0.5f) TextVibration.renderer.material.mainTextureOffset= new Vector2(0, 0.5f);
				((AnimationJs)VibrationObj.GetComponent(typeof(AnimationJs))).isAnimation= true;
			} else {
				if (TextVibration.renderer.material.mainTextureOffset.y != 0) TextVibration.renderer.material.mainTextureOffset= new Vector2(0, 0);
				((AnimationJs)VibrationObj.GetComponent(typeof(AnimationJs))).isAnimation= false;
			}
			// Each handler clears stateUp first, so one release is acted on only once.
			if (((buttonRayMouse)SoundEffectObj.GetComponent(typeof(buttonRayMouse))).stateUp)
			{
				((buttonRayMouse)SoundEffectObj.GetComponent(typeof(buttonRayMouse))).stateUp= false;
				mSound.playButtonSound(1);
				// The popup activates every button, since some may still be hidden mid-reveal, but
				// closeComponent disables their buttonRayMouse so they ignore input behind the
				// overlay.
				LableFon.SetActiveRecursively(true);
				ControllerS.SetActiveRecursively(true);
				((SoundController)ControllerS.GetComponentInChildren(typeof(SoundController))).sound= true;
				((SoundController)ControllerS.GetComponentInChildren(typeof(SoundController))).SetState(settings.VOLUME_SOUND);
				SoundB.SetActiveRecursively(true);
				BackFon.SetActiveRecursively(true);
				closeObjects(mObj);
				openObjects(mButtons);
				closeComponent(mButtons);
			}
			if (((buttonRayMouse)MusicObj.GetComponent(typeof(buttonRayMouse))).stateUp)
			{
				((buttonRayMouse)MusicObj.GetComponent(typeof(buttonRayMouse))).stateUp= false;
				mSound.playButtonSound(1);
				// Music is switched on while its volume popup is open. The paths that close the
				// volume popup call setMusicOff.
				mSound.setMusicOn();
				LableFon.SetActiveRecursively(true);
				ControllerS.SetActiveRecursively(true);
				((SoundController)ControllerS.GetComponentInChildren(typeof(SoundController))).sound= false;
				((SoundController)ControllerS.GetComponentInChildren(typeof(SoundController))).SetState(settings.VOLUME_MUSIC);
				MusicB.SetActiveRecursively(true);
				BackFon.SetActiveRecursively(true);
				closeObjects(mObj);
				openObjects(mButtons);
				closeComponent(mButtons);
			}
			if (((buttonRayMouse)CameraPersonObj.GetComponent(typeof(buttonRayMouse))).stateUp)
			{
				((buttonRayMouse)CameraPersonObj.GetComponent(typeof(buttonRayMouse))).stateUp= false;
				mSound.playButtonSound(1);
				// The camera animation is driven by hand here. Frame and rowFrameStart are 0 when
				// CAMERA_FIRST is true and 2 otherwise.
				settings.CAMERA_FIRST = !settings.CAMERA_FIRST;
				if (settings.CAMERA_FIRST)
				{
					((AnimationJs)CameraPersonObj.GetComponent(typeof(AnimationJs))).setFrame(0, 0);
					((AnimationJs)CameraPersonObj.GetComponent(typeof(AnimationJs))).rowFrameStart= 0;
				} else {
					((AnimationJs)CameraPersonObj.GetComponent(typeof(AnimationJs))).setFrame(0, 2);
					((AnimationJs)CameraPersonObj.GetComponent(typeof(AnimationJs))).rowFrameStart= 2;
				}
			}
			if (((buttonRayMouse)VibrationObj.GetComponent(typeof(buttonRayMouse))).stateUp)
			{
				((buttonRayMouse)VibrationObj.GetComponent(typeof(buttonRayMouse))).stateUp= false;
				mSound.playButtonSound(1);
				settings.VIBRO_ON = !settings.VIBRO_ON;
				mSound.StartCoroutine_Auto(mSound.playVibro(0.5f));
			}
			if (((buttonRayMouse)BackObj.GetComponent(typeof(buttonRayMouse))).stateUp)
			{
				((buttonRayMouse)BackObj.GetComponent(typeof(buttonRayMouse))).stateUp= false;
				mSound.playButtonSound(1);
				// Settings are saved before the scene switch starts.
				settings.saveData();
				LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, MainScene));
			}
			if (((buttonRayMouse)ResetObj.GetComponent(typeof(buttonRayMouse))).stateUp)
			{
				((buttonRayMouse)ResetObj.GetComponent(typeof(buttonRayMouse))).stateUp= false;
				mSound.playButtonSound(1);
				mSound.setMusicOn();
				// The labels and other animations follow the restored defaults through the checks
				// above on the next frame. The camera animation is not covered there, so it is
				// re-synced here.
				settings.setDefault();
				if (settings.CAMERA_FIRST)
				{
					((AnimationJs)CameraPersonObj.GetComponent(typeof(AnimationJs))).setFrame(0, 0);
					((AnimationJs)CameraPersonObj.GetComponent(typeof(AnimationJs))).rowFrameStart= 0;
				} else {
					((AnimationJs)CameraPersonObj.GetComponent(typeof(AnimationJs))).setFrame(0, 2);
					((AnimationJs)CameraPersonObj.GetComponent(typeof(AnimationJs))).rowFrameStart= 2;
				}
			}
			// Nothing is reset yet; settings.resetProgress runs only from the Yes button.
			if (((buttonRayMouse)ResetProgresObj.GetComponent(typeof(buttonRayMouse))).stateUp)
			{
				((buttonRayMouse)ResetProgresObj.GetComponent(typeof(buttonRayMouse))).stateUp= false;
				mSound.playButtonSound(1);
				isPopupReset= true;
				LableFon.SetActiveRecursively(true);
				YesB.SetActiveRecursively(true);
				NoB.SetActiveRecursively(true);
				TextResetPro.SetActiveRecursively(true);
				closeObjects(mObj);
				openObjects(mButtons);
				closeComponent(mButtons);
			}
		} else if (LableFon.active && isPopupReset) {
			if (((buttonRayMouse)NoB.GetComponent(typeof(buttonRayMouse))).stateUp)
			{
				((buttonRayMouse)NoB.GetComponent(typeof(buttonRayMouse))).stateUp= false;
				mSound.playButtonSound(1);
				isPopupReset= false;
				LableFon.SetActiveRecursively(false);
				YesB.SetActiveRecursively(false);
				NoB.SetActiveRecursively(false);
				TextResetPro.SetActiveRecursively(false);
				openObjects(mObj);
				openComponent(mButtons);
			}
			if (((buttonRayMouse)YesB.GetComponent(typeof(buttonRayMouse))).stateUp)
			{
				((buttonRayMouse)YesB.GetComponent(typeof(buttonRayMouse))).stateUp= false;
				mSound.playButtonSound(1);
				isPopupReset= false;
				LableFon.SetActiveRecursively(false);
				YesB.SetActiveRecursively(false);
				NoB.SetActiveRecursively(false);
				TextResetPro.SetActiveRecursively(false);
				openObjects(mObj);
				openComponent(mButtons);
				// The UI is restored before the progress reset runs.
				settings.resetProgress();
			}
		} else {
			// This branch is the volume popup. Its button switches between silent and full: a
			// sound volume of 0.3 becomes 0 with SOUND_ON false, and 0 becomes 1 with SOUND_ON
			// true. The controller is then set to the new value.
			if (((buttonRayMouse)SoundB.GetComponent(typeof(buttonRayMouse))).stateUp)
			{
				((buttonRayMouse)SoundB.GetComponent(typeof(buttonRayMouse))).stateUp= false;
				if (settings.VOLUME_SOUND > 0)
				{
					settings.VOLUME_SOUND= 0;
					settings.SOUND_ON= false;
				} else {
					settings.VOLUME_SOUND= 1f;
					settings.SOUND_ON= true;
				}
				((SoundController)ControllerS.GetComponentInChildren(typeof(SoundController))).SetState(settings.VOLUME_SOUND);
				mSound.playButtonSound(1);
			}
			if (((buttonRayMouse)MusicB.GetComponent(typeof(buttonRayMouse))).stateUp)
			{
				((buttonRayMouse)MusicB.GetComponent(typeof(buttonRayMouse))).stateUp= false;
				if (settings.VOLUME_MUSIC > 0)
				{
					settings.VOLUME_MUSIC= 0;
					settings.MUSIC_ON= false;
				} else {
					settings.VOLUME_MUSIC= 1f;
					settings.MUSIC_ON= true;
				}
				((SoundController)ControllerS.GetComponentInChildren(typeof(SoundController))).SetState(settings.VOLUME_MUSIC);
				mSound.playButtonSound(1);
			}
			// BackFon acts as the popup's close button and undoes what opening the popup did.
			if (((buttonRayMouse)BackFon.GetComponent(typeof(buttonRayMouse))).stateUp)
			{
				((buttonRayMouse)BackFon.GetComponent(typeof(buttonRayMouse))).stateUp= false;
				mSound.playButtonSound(1);
				mSound.setMusicOff();
				LableFon.SetActiveRecursively(false);
				ControllerS.SetActiveRecursively(false);
				MusicB.SetActiveRecursively(false);
				SoundB.SetActiveRecursively(false);
				BackFon.SetActiveRecursively(false);
				openObjects(mObj);
				openComponent(mButtons);
			}
			// The popup's button animations follow the on flags, just as the main labels do.
			if (settings.SOUND_ON)
			{
				((AnimationJs)SoundB.GetComponent(typeof(AnimationJs))).isAnimation= true;
			} else {
				((AnimationJs)SoundB.GetComponent(typeof(AnimationJs))).setFrame(0, 0);
				((AnimationJs)SoundB.GetComponent(typeof(AnimationJs))).isAnimation= false;
			}
			if (settings.MUSIC_ON)
			{
				((AnimationJs)MusicB.GetComponent(typeof(AnimationJs))).isAnimation= true;
			} else ((AnimationJs)MusicB.GetComponent(typeof(AnimationJs))).isAnimation= false;
		}
	}
	
	/// <summary>
	/// Each button starts fading in once its threshold is passed. openColor activates it at once,
	/// so the !active test stops a second start. In offset order: cover fade at 0.2, reset progress
	/// at 0.35, vibration at 0.45, sound at 0.5, camera and reset at 0.6, music at 0.65 and back at
	/// 0.7.
	/// </summary>
	public virtual void readRay()
	{
		if (DisplayRay.gameObject.active && !LableFon.active)
		{
			if (DisplayRay.offset >= 0.35f && !ResetProgresObj.active) StartCoroutine_Auto(openColor(ResetProgresObj));
			if (DisplayRay.offset >= 0.7f && !BackObj.active) StartCoroutine_Auto(openColor(BackObj));
			if (DisplayRay.offset >= 0.45f && !VibrationObj.active) StartCoroutine_Auto(openColor(VibrationObj));
			if (DisplayRay.offset >= 0.5f && !SoundEffectObj.active) StartCoroutine_Auto(openColor(SoundEffectObj));
			if (DisplayRay.offset >= 0.6f && !CameraPersonObj.active) StartCoroutine_Auto(openColor(CameraPersonObj));
			if (DisplayRay.offset >= 0.6f && !ResetObj.active) StartCoroutine_Auto(openColor(ResetObj));
			if (DisplayRay.offset >= 0.65f && !MusicObj.active) StartCoroutine_Auto(openColor(MusicObj));
			// setColorGui drops alpha below 1 on its first step, so this starts only one fade per
			// reveal.
			if (DisplayRay.offset >= 0.2f) if (ScreenGui.color.a == 1) StartCoroutine_Auto(setColorGui(ScreenGui));
		}
	}
	
	/// <summary>
	/// Returns the screen to the start of the reveal. It hides every popup part, re-syncs the
	/// volume caches, re-enables and then deactivates every button so readRay can fade them in
	/// again, makes the cover opaque, and restarts the ray, its sound and the idle timer.
	/// </summary>
	public virtual void setRay()
	{
		mImport.doNotDisplayModuleAVKO();
		LableFon.SetActiveRecursively(false);
		ControllerS.SetActiveRecursively(false);
		MusicB.SetActiveRecursively(false);
		SoundB.SetActiveRecursively(false);
		BackFon.SetActiveRecursively(false);
		YesB.SetActiveRecursively(false);
		NoB.SetActiveRecursively(false);
		TextResetPro.SetActiveRecursively(false);
		MusicTemp= settings.VOLUME_MUSIC;
		SoundTemp= settings.VOLUME_SOUND;
		openComponent(mButtons);
		closeObjects(mButtons);
		ScreenGui.enabled= true;
		Color color1= ScreenGui.color;
		color1.a= 1f;
		ScreenGui.color= color1;
		DisplayRay.startRay();
		mSound.playRaySound();
		timeRand= Time.time + 5;
	}
	
	/// <summary>
	/// Fades alpha from 0 to 1 at 1.5 per second, about 0.67 s. Grey then rises from the material's
	/// red to 1 at 1.5 per second and falls to 0.5 at 1 per second. From a red of 0.5 that takes
	/// about 0.33 s up and 0.5 s down.
	/// </summary>
	public virtual IEnumerator openColor(GameObject obj)
	{
		obj.SetActiveRecursively(true);
		Color color1= obj.renderer.material.color;
		color1.a= 0f;
		obj.renderer.material.color= color1;
		float c= 0f;
		while (c < 1)
		{
			c += 1.5f * Time.deltaTime;
			Color color2= obj.renderer.material.color;
			color2.a= c;
			obj.renderer.material.color= color2;
			yield return null;
		}
		// The alpha loop leaves c at 1 or more, so c is restarted from the red channel before the
		// brightening loop.
		c= obj.renderer.material.color.r;
		while (c < 1)
		{
			c += 1.5f * Time.deltaTime;
			obj.renderer.material.color= new Color(c, c, c, 1);
			yield return null;
		}
		while (c > 0.5f)
		{
			c -= 1 * Time.deltaTime;
			obj.renderer.material.color= new Color(c, c, c, 1);
			yield return null;
		}
	}
	
	/// <summary>
	/// Brightens to white at 1 per second, then dims to 0.5 grey at 0.3 per second, about 1.7 s.
	/// Alpha is forced to 1 throughout.
	/// </summary>
	public virtual IEnumerator setColor(GameObject obj)
	{
		float c= obj.renderer.material.color.r;
		while (c < 1)
		{
			c += 1 * Time.deltaTime;
			obj.renderer.material.color= new Color(c, c, c, 1);
			yield return null;
		}
		while (c > 0.5f)
		{
			c -= 0.3f * Time.deltaTime;
			obj.renderer.material.color= new Color(c, c, c, 1);
			yield return null;
		}
	}
	
	public virtual IEnumerator setColorGui(GUITexture gui)
	{
		// Starts at 0.5 whatever the current alpha, so the cover first drops from 1 to about 0.5,
		// then fades to 0 over about 1.7 s before the texture is disabled.
		float c= 0.5f;
		while (c > 0)
		{
			c -= 0.3f * Time.deltaTime;
			Color color1= gui.color;
			color1.a= c;
			gui.color= color1;
			yield return null;
		}
		gui.enabled= false;
	}
	
	/// <summary>
	/// Each element must be a GameObject. Only that object's own active flag is changed.
	/// </summary>
	public virtual void closeObjects(Array Obj)
	{
		GameObject obj= null;
		for (int i= 0; i < Obj.length; i++)
		{
			obj= (GameObject)Obj[i];
			obj.active= false;
		}
	}
	
	public virtual void openObjects(Array Obj)
	{
		GameObject obj= null;
		for (int i= 0; i < Obj.length; i++)
		{
			obj= (GameObject)Obj[i];
			obj.active= true;
		}
	}
	
	/// <summary>
	/// Disables the buttonRayMouse component on each element.
	/// </summary>
	public virtual void closeComponent(Array Obj)
	{
		GameObject obj= null;
		for (int i= 0; i < Obj.length; i++)
		{
			obj= (GameObject)Obj[i];
			((buttonRayMouse)obj.GetComponent(typeof(buttonRayMouse))).enabled= false;
		}
	}
	
	public virtual void openComponent(Array Obj)
	{
		GameObject obj= null;
		for (int i= 0; i < Obj.length; i++)
		{
			obj= (GameObject)Obj[i];
			((buttonRayMouse)obj.GetComponent(typeof(buttonRayMouse))).enabled= true;
		}
	}
	
	public virtual void Main() {}
}
