using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class scene_record : MonoBehaviour {

	public AnimationRay DisplayRay;

	private GameObject Next;
	private GameObject Prev;

	public Transform targetButtons;
	public Transform targetText;

	private Array mButtons;
	private Array mText;

	private int index = 0;
	private int indexText  = 0;
	
	GameObject trans;
	
	/// <summary>
	/// Time at which Update fires its next random effect; it is pushed 5 seconds ahead after each
	/// effect and in setRay.
	/// </summary>
	float timeRand =0;
	
	public GameObject MainScene;
	public GameObject ThisScene;
	
	TextMesh textTemp;
	
	GameObject NewScene;

	Sound mSound;
	
	label_screen LoadingScene;

	bool isStart = false;
	
	ImportCs mImport;

	/// <summary>
	/// Fills mButtons and mText from the children of targetButtons and targetText, picking out Next
	/// and Prev by child name, and finds the Sound, label_screen and ImportCs instances. After a
	/// 0.1 s wait it sets LOAD_MENU[6], raises isStart and hides ThisScene, so OnEnable only calls
	/// setRay once this setup has finished.
	/// </summary>
	public virtual IEnumerator Start() {
		index = 0;
		mButtons = new Array();
		foreach( Transform child in targetButtons.transform ) {
			mButtons.Add(child.gameObject);
			if(child.name=="imNext") Next = child.gameObject;
			if(child.name=="imPrev") Prev = child.gameObject;
		}
		mText = new Array();
		foreach( Transform child in targetText.transform ) {
			mText.Add(child.gameObject);
		}
		mSound = (Sound)FindObjectOfType(typeof(Sound));
		LoadingScene = (label_screen)FindObjectOfType(typeof(label_screen));
		mImport = (ImportCs)FindObjectOfType(typeof(ImportCs));
		yield return new WaitForSeconds(0.1f);
		settings.LOAD_MENU[6] = 1;
		isStart = true;
		ThisScene.SetActiveRecursively(false);
	}
	public virtual void OnEnable() {
		// Without the isStart check, an activation before Start finished would call setRay with
		// mButtons and mImport still unset.
		if(isStart) if(settings.IS_LOADET) setRay();
	}
	public virtual void setNewScene(GameObject Scene) {
		NewScene = Scene;
	}
	public virtual void Update() {
		if(settings.IS_LOADET) {
			if(Time.time >= timeRand) {			
				// Random.Range on ints excludes the upper bound, so values 5 to 9 (five of ten)
				// replay the ray, and 0 to 4 flash one random button.
				if(Random.Range(0,10)>4) {
					DisplayRay.gameObject.active = true;
					DisplayRay.startRay();
					mSound.playRaySound();				
				} else {
					index =Random.Range(0, mButtons.length);
					StartCoroutine_Auto(setColor((GameObject)mButtons[index]));				
				}
				timeRand = Time.time + 5;
			}
		}
		readRay();
		// Escape runs the same exit steps as exitScene, plus a button sound.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			mSound.playButtonSound(1);
			closeComponent(mButtons);
			settings.saveData();
			exitScore();
			LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, MainScene));  
		}		
		if(((buttonRay)Next.GetComponent("buttonRay")).stateUp) {
			((buttonRay)Next.GetComponent("buttonRay")).stateUp = false;
			mSound.playButtonSound(1);
			mImport.NextRange();
		}
		if(((buttonRay)Prev.GetComponent("buttonRay")).stateUp) {
			((buttonRay)Prev.GetComponent("buttonRay")).stateUp = false;
			mSound.playButtonSound(1);
			mImport.PrevRange();
		}		
	}
	public virtual void readRay() {
		if(DisplayRay.gameObject.active) {			
				if(DisplayRay.offset >= 0.2f) {
					// The active check stops a new fade coroutine from starting each frame,
					// because openColor activates the object at once.
					if(!Next.active) StartCoroutine_Auto(openColor(Next));
				}
				if(DisplayRay.offset >= 0.6f) {
					if(!Prev.active) StartCoroutine_Auto(openColor(Prev));
				}
			
		}
	}
	public virtual void setRay() {
		mImport.doNotDisplayModuleAVKO();
		// The last RECORDS_ZONE entry works as a flag: once it is 1 and the TOS check fails, the
		// TOS is shown instead of the score. Otherwise the score is fetched and the flag is set.
		if(settings.RECORDS_ZONE[settings.RECORDS_ZONE.Length-1]==1 && !mImport.checkTOSStatus()) mImport.showTOS();
		else {
			mImport.getScore();
			settings.RECORDS_ZONE[settings.RECORDS_ZONE.Length-1] = 1;
		}
		openComponent(mButtons);		
		// Buttons are enabled but hidden, so readRay can reveal Next at ray offset 0.2 and Prev at
		// 0.6.
		for(int i=0;i<mButtons.length; i++){
			trans =(GameObject)mButtons[i];
			trans.active = false;
		}		
		DisplayRay.startRay();
		mSound.playRaySound();
		timeRand = Time.time + 5;
	}
	public virtual IEnumerator openColor(GameObject obj) {		
		obj.SetActiveRecursively(true);
		
		Color temp = obj.renderer.material.color;
		temp.a =0;
		obj.renderer.material.color = temp;
		
		float rand = 0;
		// Alpha rises at 1.5 per second, so the fade-in takes about 0.67 s. The grey then
		// brightens from its red value to 1 and settles back to 0.5.
		while(rand<1){
			rand+=1.5f * Time.deltaTime;
			Color color = obj.renderer.material.color;
			color.a = rand;
			obj.renderer.material.color = color;
			yield return null;
		}
		rand = obj.renderer.material.color.r;
		while(rand<1){
			rand+=1.5f * Time.deltaTime;
			obj.renderer.material.color = new Color(rand,rand,rand,1);
			yield return null;
		}
		while(rand>0.5f){
			rand-=1 * Time.deltaTime;
			obj.renderer.material.color = new Color(rand,rand,rand,1);
			yield return null;
		}
	}
	public virtual IEnumerator setColor(GameObject obj) {
		float rand = 0;		
		rand = obj.renderer.material.color.r;
		while(rand<1){
			rand+=1 * Time.deltaTime;
			obj.renderer.material.color = new Color(rand,rand,rand,1);
			yield return null;
		}
		// Dimming at 0.3 per second takes about 1.67 s to go from 1 to 0.5, slower than the
		// brightening.
		while(rand>0.5f){
			rand-=0.3f * Time.deltaTime;
			obj.renderer.material.color = new Color(rand,rand,rand,1);
			yield return null;
		}
	}
	public virtual void openComponent(Array Obj) {
		GameObject loopObj = null;
		for(int index = 0; index<Obj.length;index++) {
			loopObj = (GameObject)Obj[index];
			((buttonRay)loopObj.GetComponent("buttonRay")).enabled = true;			
		}
	}
	public virtual void closeComponent(Array Obj) {
		GameObject loopObj = null;
		for(int index = 0; index<Obj.length;index++) {
			loopObj = (GameObject)Obj[index];
			((buttonRay)loopObj.GetComponent("buttonRay")).enabled = false;
		}
	}
	public virtual void setScore(string str) {
		GameObject loopObj = null;
		// Slots are filled round-robin, and indexText wraps after 8, so the ninth call overwrites
		// slot 0.
		loopObj = (GameObject)mText[indexText];
		indexText++;
		if(indexText>=8) indexText = 0;
		
		textTemp = (TextMesh)loopObj.GetComponent("TextMesh");
		textTemp.text = str;
	}
	public virtual void resetScore(string str) {
		GameObject loopObj = null;
		for(int index = 0; index<mText.length;index++) {
			loopObj = (GameObject)mText[index];
			textTemp = (TextMesh)loopObj.GetComponent("TextMesh");
			textTemp.text = "-";
		}
		// Resetting the index makes the next setScore write slot 0 again.
		indexText = 0;
	}
	public virtual void exitScore() {
		resetScore(string.Empty);
		mImport.exitScore();
	}
	public virtual void exitScene(string str) {
		closeComponent(mButtons);
		settings.saveData();
		exitScore();
		LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, MainScene));  
	}
}
