/*
 * Runs an upgrade shop for a motorcycle model found by name: the player steps left and right
 * through item categories shown on a rotating pivot, and buys, sells or equips items. Start caches
 * the children of several scene roots into per-category lists once, and setRay resets the whole
 * view each time the scene is enabled again. Every frame, Update reads the buttonRayMouse flags,
 * changes the shared purchase and equip arrays and the stats in settings, and then picks the
 * preview objects and button states again. Coroutines slide, fade and shift textures. The
 * GLOBAL_HP, GLOBAL_SHIELD and GLOBAL_OBJ fields let a newer action stop an older animation.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Start looks up scene_upgrade_value and scene_upgrate_cost on the same GameObject, and the first
/// ImportCs, slider_control, Sound and label_screen found in the scene, so all of these must exist
/// before the scene first runs.
/// </summary>
[System.Serializable] public class scene_upgrade : MonoBehaviour {	
	/// <summary>
	/// Each child of this root is one category and each grandchild one item. Child order must match
	/// the rows and columns of settings.buyObj, settings.openObj and UpgradeCost.Matrix, because
	/// every lookup pairs them by the same [category][item] indices.
	/// </summary>
	public Transform targetObj; //Ссылка на обЪект назначения
	/// <summary>
	/// Children are grouped into objM exactly like targetObj, as the parts shown on the bike. Group
	/// 7 item 0 carries the texture whose vertical offset follows HP_COUNT.
	/// </summary>
	public Transform targetObjMoto; //Ссылка на обЪект назначения
	/// <summary>
	/// Grouped into objB, the body pieces that CombineMoto switches on before combining. Groups 0
	/// to 4 are indexed directly there, so at least five groups with the used items must exist.
	/// </summary>
	public Transform targetObjBody; //Ссылка на обЪект назначения
	/// <summary>
	/// Flat list objE: entry 0 is the overlay whose texture offset tracks HP, entry 1 supplies the
	/// base shield colour, and entries 1 to 4 are the shield variants chosen by turbine and spoiler
	/// state.
	/// </summary>
	public Transform targetObjElement; //Ссылка на обЪект назначения
	/// <summary>
	/// Its children form objText, indexed directly by category, so it needs one child per category.
	/// </summary>
	public Transform targetText; //Ссылка на обЪект назначения
	/// <summary>
	/// Its children form objTextU, indexed by the indexText mapping used in Update, in which
	/// categories 3 to 5 share a single entry.
	/// </summary>
	public Transform targetTextU; //Ссылка на обЪект назначения
	/// <summary>
	/// Its children form objIndicator, indexed through the same indexText mapping as objTextU.
	/// </summary>
	public Transform targetIndicator; //Ссылка на обЪект назначения
	/// <summary>
	/// Shows TSCALE_COUNT as "x" plus IntToString of the count; refreshed in setRay and after each
	/// purchase in category 8.
	/// </summary>
	public TextMesh textTScale;
	public TextMesh textGhost; //Ссылка на объект показывающий кол-во невидимости
	public TextMesh textTRewind; //Ссылка на объект показывающий кол-во перемоток времени
	/// <summary>
	/// Scene root handed to LoadingScene when the player runs short of coins or presses GetCoins.
	/// </summary>
	public GameObject GetCoinsScene; //GetCoinsScene
	/// <summary>
	/// Its children named pmYes and pmNo become Yes and No; child TextMesh 0 and 1 receive the
	/// question and the price in the Sell handler.
	/// </summary>
	public GameObject Popup; //Вывод PopUp

	private GameObject Yes;
	private GameObject No;	
	/// <summary>
	/// One target pivot rotation in Euler angles per category. Its length sets CountU, and with it
	/// how index wraps; Update eases tempV toward the entry for the current index.
	/// </summary>
	private Vector3[] RotationU = new Vector3[] { new Vector3(43.62f, 160.9f, 346.6f), new Vector3(2.4f, 190.7f, 341.26f), new Vector3(-19.34f, 152.28f, 344.8f), 
	new Vector3(28.7f, 133.1f, 337), new Vector3(44.2f, 148.8f, 342.3f), new Vector3(63.81f, 74.499f, 65.7f), new Vector3(20, -32, 7.4f), new Vector3(71.2f, 99, 265),
	new Vector3(30, 184, 354), new Vector3(30, 184, 354), new Vector3(30, 184, 354) };
	/// <summary>
	/// Number of categories, taken from RotationU.Length in Start. Navigation wraps index modulo
	/// this value.
	/// </summary>
	private int CountU;
	private Transform MotoPivot;
	/// <summary>
	/// Euler angles currently applied to MotoPivot. Update eases this value toward RotationU[index]
	/// each frame instead of snapping to it.
	/// </summary>
	private Vector3 tempV;
	
	/// <summary>
	/// Current category, kept in 0..CountU-1 by the modulo wrap in the Left and Right handlers.
	/// </summary>
	public int index;
	/// <summary>
	/// Position inside the current category's item list. Stat and text arrays in settings are read
	/// at d + 1, while buyObj, openObj, objU and objM use d directly.
	/// </summary>
	public int d;
	
	/// <summary>
	/// Scratch integer written into settings.buyObj and settings.openObj entries; it holds no state
	/// between steps.
	/// </summary>
	private int item;
	
	/// <summary>
	/// Per-category lists of preview items. Only one is active at a time, and transU keeps the one
	/// last shown.
	/// </summary>
	private Array[] objU; //массив обЪекта назначения
	private GameObject transU;

	/// <summary>
	/// Per-category lists of the children named mark, read as [category][item] alongside buyObj, so
	/// each item must hold exactly one mark child in the same order.
	/// </summary>
	private Array[] objMark; //массив обЪекта назначения
	private GameObject transMark;

	/// <summary>
	/// Per-category lists of bike parts. transM is the part currently switched on for the browsed
	/// category.
	/// </summary>
	private Array[] objM; //массив обЪекта назначения
	private GameObject transM;

	/// <summary>
	/// Body pieces grouped like targetObjBody, rebuilt into one model by CombineMoto.
	/// </summary>
	private Array[] objB; //массив обЪекта назначения
	private GameObject transB;

	/// <summary>
	/// Flat list of targetObjElement children; see targetObjElement for the role of each index.
	/// </summary>
	private Array objE; //массив обЪекта назначения
	private GameObject transE;

	/// <summary>
	/// Category title objects, one per category; transText holds the active one.
	/// </summary>
	private Array objText; //массив обЪекта назначения
	private GameObject transText;
	
	/// <summary>
	/// Secondary text objects reached through indexText; transTextU holds the active one.
	/// </summary>
	private Array objTextU; //массив обЪекта назначения
	private GameObject transTextU;
	
	/// <summary>
	/// Indicator objects reached through indexText; transIndicator holds the active one.
	/// </summary>
	private Array objIndicator; //массив обЪекта назначения
	private GameObject transIndicator;
	
	/// <summary>
	/// Its offset drives readRay's staged reveal of the buttons and the fade of ScreenGui.
	/// </summary>
	public AnimationRay DisplayRay;
	
	private GameObject Left;
	private GameObject Right;
	public GameObject Buy;
	public GameObject Sell;
	public GameObject Use;
	private GameObject Back;
	private GameObject GetCoins;
	
	public Transform targetButtons; //Ссылка на обЪект назначения
	/// <summary>
	/// Only the buttons found under targetButtons. The random flash in Update and closeObjects in
	/// setRay use this list.
	/// </summary>
	private Array mButtons; //массив обЪекта назначения
	/// <summary>
	/// mButtons plus Buy, Sell and Use. The popup disables and re-enables buttonRayMouse on every
	/// entry, so each must carry that component.
	/// </summary>
	private Array mButtonsAll; //массив обЪекта назначения
	
	private int indexRand;
	private GameObject trans;
	/// <summary>
	/// Time.time after which Update fires the next random ray or button flash, pushed 5 s ahead
	/// each time.
	/// </summary>
	private float timeRand;

	/// <summary>
	/// Full-screen overlay that starts opaque and is faded away by setColorGui once the ray has
	/// advanced.
	/// </summary>
	public GUITexture ScreenGui; //Ссылка на текуший спрайт

	private CombineChildrenPro Combine;	
	private GameObject Moto;
	public Material Material0;

	/// <summary>
	/// True while a shield item is equipped. CombineMoto and the Use handler show a shield variant
	/// only when it is set.
	/// </summary>
	private bool isShield;
	/// <summary>
	/// Base colour read from objE[1] in Start. colorObj scales it by the shield value over 100.
	/// </summary>
	private Color colorShield;
	
	private scene_upgrade_value UpgradeVALUE;
	private scene_upgrate_cost UpgradeCost;
	
	private slider_control SliderControl;

	private bool disable;

	public GameObject ThisScene;
	public GameObject ZoneSelectScene;

	private Sound mSound;
	private label_screen LoadingScene;
	/// <summary>
	/// Set at the end of Start, so OnEnable does not run setRay during the first activation.
	/// </summary>
	private bool isStart;

	/// <summary>
	/// Public switch that stops Update from writing the pivot rotation. Navigation clears it and
	/// reseeds tempV from the pivot, so easing starts from wherever the model was left.
	/// </summary>
	public bool freeRotate;
	
	/// <summary>
	/// Generation token. Each HP change flips its sign, and any offsetObj coroutine that captured
	/// the old value stops on its next frame, so two offset animations never fight.
	/// </summary>
	private int GLOBAL_HP = 1;
	/// <summary>
	/// Generation token for colorObj. Flipping it in the Use handler stops any shield fade still
	/// running.
	/// </summary>
	private int GLOBAL_SHIELD = 1;
	/// <summary>
	/// Preview item whose slide-in must be cut short. enableObj compares against it every frame
	/// and, on a match, resets and hides the item.
	/// </summary>
	private GameObject GLOBAL_OBJ;
	
	private int MAX_SHIELD_COUNT = 20;
	private int SHIELD_DELTA = 100 / 20;
	
	private int[] SHIELD_PLUS = new int[] {2,4,5};
	
	private TextMesh textValue;
	private TextMesh textValueItem;
	
	/// <summary>
	/// Target vertical texture offset for the HP parts: 0.5 - HP_COUNT * 0.1, so HP_COUNT 3 gives
	/// 0.2 and HP_COUNT 5 gives 0.
	/// </summary>
	private float ValueOffset;
	/// <summary>
	/// Time before which Left and Right presses are ignored; set 0.3 s ahead on each accepted
	/// press.
	/// </summary>
	private float timeSave;
	private ImportCs mImport;
	
	/// <summary>
	/// Caches every object list, shows the first item of category 0, builds the bike once, then
	/// waits 0.1 s and deactivates the scene root. Later entries into the scene go through OnEnable
	/// and setRay.
	/// </summary>
	public IEnumerator Start () {
		mImport = FindObjectOfType(typeof(ImportCs)) as ImportCs;
		
		mButtons = new Array();
		mButtonsAll = new Array();
		
		// Sorts the button children by exact name into the four navigation buttons. Every child,
		// matched or not, still goes into both lists.
		foreach (Transform mTranform in targetButtons.transform) {
			mButtons.Add(mTranform.gameObject);
			mButtonsAll.Add(mTranform.gameObject);

			if (mTranform.name == "umLeft") {
				Left = mTranform.gameObject;
			}
			else if (mTranform.name == "umRight") {
				Right = mTranform.gameObject;
			}
			else if (mTranform.name == "umBack") {
				Back = mTranform.gameObject;
			}
			else if (mTranform.name == "umGetCoins") {
				GetCoins = mTranform.gameObject;
			}
		}
		
		// Buy, Sell and Use are added only to mButtonsAll, so the random flash and the hide step
		// in setRay never touch them.
		mButtonsAll.Add(Buy);
		mButtonsAll.Add(Sell);
		mButtonsAll.Add(Use);
		
		foreach (Transform mTranform in Popup.transform) {
			if(mTranform.name == "pmYes") {
				Yes = mTranform.gameObject;
			}
			else if(mTranform.name == "pmNo") {
				No = mTranform.gameObject;
			}		
		}
		
		// Find returns null when no object has that name, so both pivot_moto and motorcycle must
		// exist in the loaded scene.
		MotoPivot = GameObject.Find("pivot_moto").GetComponent<Transform>();
		Moto = GameObject.Find("motorcycle");
		
		UpgradeVALUE = GetComponent<scene_upgrade_value>();
		UpgradeCost = GetComponent<scene_upgrate_cost>();
		
		SliderControl = FindObjectOfType(typeof(slider_control)) as slider_control;
		mSound = FindObjectOfType(typeof(Sound)) as Sound;
		LoadingScene = FindObjectOfType(typeof(label_screen)) as label_screen;
		
		// With position and scale set to zero, pixelInset alone places the texture, here over the
		// whole screen at full alpha. readRay later fades it out.
		ScreenGui.enabled = true;
		ScreenGui.gameObject.transform.position = Vector3.zero;
		ScreenGui.gameObject.transform.localScale = Vector3.zero;
		Color guiColor = ScreenGui.color;
		guiColor.a = 1;						
		ScreenGui.color = guiColor;
		ScreenGui.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		
		Popup.SetActiveRecursively(false);

		CountU = RotationU.Length;
		
		index = 0;
		d = 0;
		
		item = 0;
		
		// The first rotation is applied directly rather than eased, so the model does not swing in
		// from an old angle.
		tempV = RotationU[index];
		Quaternion rotU = MotoPivot.rotation;
		rotU.eulerAngles = tempV;
		MotoPivot.rotation = rotU;
		
		// Builds one list per category from the grandchildren of targetObj, in hierarchy order.
		objU = new Array[targetObj.childCount];
		int i = 0;
		foreach (Transform mTranform in targetObj.transform) {
			objU[i] = new Array();
			foreach (Transform mT in mTranform.transform) {
				objU[i].Add(mT.gameObject);
			}
			i++;
		}
		// Hides every preview item and then shows only [0][0], matching index = 0 and d = 0.
		for (i = 0; i < objU.Length; i++) {
			for (int j = 0; j < objU[i].length; j++) {
				transU = (GameObject)objU[i][j];
				transU.SetActiveRecursively(false);
			}
		}
		
		transU = (GameObject)objU[index][d];
		transU.SetActiveRecursively(true);
		
		// Walks the same hierarchy one level deeper and keeps only children named mark.
		objMark = new Array[targetObj.childCount];
		i = 0;
		foreach (Transform mTranform in targetObj.transform) {
			objMark[i] = new Array();
			foreach (Transform mT in mTranform.transform) {
				foreach (Transform mTr in mT.transform) {
					if (mTr.name == "mark") {
						objMark[i].Add(mTr.gameObject);
					}					
				}
			}
			i++;
		}
		for (i = 0; i < objMark.Length; i++) {
			for (int j = 0; j < objMark[i].length; j++) {
				transMark = (GameObject)objMark[i][j];
				
				// Here a mark is lit only for entries equal to 1; the purchase branches in Update
				// light marks for the other codes.
				if (IsValue(settings.buyObj[i][j], 1)) {
					transMark.renderer.enabled = true;
				}
				else {
					transMark.renderer.enabled = false;
				}
			}
		}
		
		
		//отображение выбранного двигателя мото	
		
		objM = new Array[targetObjMoto.childCount];
		// Groups the bike parts exactly like objU, one list per child of targetObjMoto.
		i = 0;
		foreach (Transform mTranform in targetObjMoto.transform) {
			objM[i] = new Array();
			foreach (Transform mT in mTranform.transform) {
				objM[i].Add(mT.gameObject);
			}
			i++;
		}
		for (i = 0;  i< objM.Length; i++) {
			for (int j = 0; j < objM[i].length; j++) {
				transM = (GameObject)objM[i][j];
				transM.SetActiveRecursively(false);
			}
		}
		
		// Shows every part of category 0 whose openObj entry is 1, so the equipped engine is
		// visible on first display.
		for (int j = 0; j < settings.openObj[index].length; j++) {
			if (IsValue(settings.openObj[index][j], 1)) {
				transM = (GameObject)objM[index][j];
				transM.SetActiveRecursively(true);
			}			
		} 
		
		// With HP_COUNT 2 the offset is 0.5 - 0.2 = 0.3, applied at once without animation.
		ValueOffset = 0.5f - (settings.HP_COUNT * 0.1f);
		// Hard-coded [7][0]: the HP part must be the first item of the eighth group.
		transM = (GameObject)objM[7][0];
		transM.renderer.material.mainTextureOffset = new Vector2(0, ValueOffset);
	  	 
	  	 //отображение выбранного обвеса мото
		
		objE = new Array();
		// objE is a flat list, so its order in the hierarchy fixes the meaning of each index.
		foreach (Transform mTranform in targetObjElement.transform) {
				objE.Add(mTranform.gameObject);
		}
		for (i = 0; i < objE.length; i++) {
			transE = (GameObject)objE[i];
			transE.SetActiveRecursively(false);
		}
		
		// The base shield colour is captured before any fade changes it, because colorObj always
		// scales this stored value and never the live one.
		transE = (GameObject)objE[1];
		colorShield = transE.renderer.material.GetColor("_Color");
		
		// The overlay in objE[0] gets the same HP offset as the part in objM, keeping both
		// textures in step.
		ValueOffset = 0.5f - (settings.HP_COUNT * 0.1f);
		transE = (GameObject)objE[0];
		transE.renderer.material.mainTextureOffset = new Vector2(0, ValueOffset);
		
		objB = new Array[targetObjBody.childCount];
		i = 0;
		foreach (Transform mTranform in targetObjBody.transform) {
			objB[i] = new Array();
			foreach (Transform mT in mTranform.transform) {
				objB[i].Add(mT.gameObject);
			}
			i++;
		}
		
		// isShield is true if any item in category 6 is equipped, so CombineMoto can show a shield
		// variant.
		for (int j = 0; j < settings.openObj[6].length; j++) {
			if (IsValue(settings.openObj[6][j], 1)) {
				isShield = true;
				break;
			}
		}
		
		objText = new Array();
		foreach (Transform mTranform in targetText.transform) {
				objText.Add(mTranform.gameObject);
		}
		for (i = 0; i < objText.length; i++) {
			transText = (GameObject)objText[i];
			transText.SetActiveRecursively(false);
		}
		
		// objText is indexed by category directly. With index 0 this equals indexText 0, the value
		// the navigation code would use.
		transText = (GameObject)objText[index];
		transText.SetActiveRecursively(true);
		
		
		objTextU = new Array();
		foreach (Transform mTranform in targetTextU.transform) {
			objTextU.Add(mTranform.gameObject);
		}
		for (i = 0; i < objTextU.length; i++) {
			transTextU = (GameObject)objTextU[i];
			transTextU.SetActiveRecursively(false);
		}
		
		// objTextU is read at index here, which matches indexText only because index is 0.
		transTextU = (GameObject)objTextU[index];
		transTextU.SetActiveRecursively(true);
		
		objIndicator = new Array();
		foreach (Transform mTranform in targetIndicator.transform) {
			objIndicator.Add(mTranform.gameObject);
		}
		for (i = 0; i < objIndicator.length; i++) {
			transIndicator = (GameObject)objIndicator[i];
			transIndicator.SetActiveRecursively(false);
		}
		
		transIndicator = (GameObject)objIndicator[index];
		transIndicator.SetActiveRecursively(true);
		
		
		// Preview for engine item 0, read from ENGINE_MAX_SPEED[d + 1]. If it is slower than the
		// current MAX_SPEED, SPEED shows it and SpeedMinus holds the current value. Otherwise
		// SPEED keeps the current value and SpeedPlus holds the candidate.
		if (settings.ENGINE_MAX_SPEED[d + 1] < settings.MAX_SPEED) {
			UpgradeVALUE.SPEED = settings.ENGINE_MAX_SPEED[d + 1];
			UpgradeVALUE.SpeedMinus = settings.MAX_SPEED;
			UpgradeVALUE.SpeedPlus = 0;
		}
		else {
			UpgradeVALUE.SPEED = settings.MAX_SPEED;
			UpgradeVALUE.SpeedMinus = 0;
			UpgradeVALUE.SpeedPlus = settings.ENGINE_MAX_SPEED[d + 1];
		}
		
		// Needs objE, objB and isShield, so it runs only after all lists above are built.
		CombineMoto();
		
		// Waits one short delay, then sets LOAD_MENU entry 4 and isStart and deactivates the whole
		// scene root until something enables it again.
		yield return new WaitForSeconds(0.1f);

		settings.LOAD_MENU[4] = 1;
		isStart =  true;
		ThisScene.SetActiveRecursively(false);
    }
	/// <summary>
	/// Runs on every activation. Before Start finishes, or while settings.IS_LOADET is false, the
	/// view is left as it is.
	/// </summary>
	public void OnEnable() {
		if (isStart && settings.IS_LOADET) {
			setRay();
		}
	}
	/// <summary>
	/// Rebuilds the bike from objB and objE according to the equip flags in settings.openObj, then
	/// runs CombineChildrenPro.Combine once and disables that component. Call it again whenever an
	/// equip flag that changes the body is modified.
	/// </summary>
	public void CombineMoto () {			
		// Clears the materials left on the motorcycle before the pieces are combined again.
		if (Moto.GetComponent<Renderer>() != null) {
			Moto.renderer.materials = new Material[0];
		}
		// Every body piece is first deactivated with its renderers enabled, so that only the
		// pieces activated below are active when Combine runs.
		for (int i = 0; i < objB.Length; i++) {
			for (int j = 0; j < objB[i].length; j++) {
				transB = (GameObject)objB[i][j];	
				transB.SetActiveRecursively(false);
				if (transB.GetComponent<Renderer>() != null) {
					transB.renderer.enabled = true;
				}
				else {
					// A piece with no renderer of its own has each direct child's renderer enabled
					// instead, so each such child needs a renderer.
					foreach (Transform childTransform in transB.transform) {
						childTransform.gameObject.renderer.enabled = true;
					}
				}
			}
		}
		
		// Hides every element and then shows only the HP overlay; a shield variant may be added
		// below.
		for (int i = 0; i < objE.length; i++) {
			transE = (GameObject)objE[i];
			transE.SetActiveRecursively(false);			
		}
		transE = (GameObject)objE[0];
		transE.SetActiveRecursively(true);
		
		// objB[0][0] is always shown.
		transB = (GameObject)objB[0][0];
		transB.SetActiveRecursively(true);
			
		// Tires pick between two pieces of group 1: item 1 when openObj[5][0] is 1, else item 0.
		if (IsValue(settings.openObj[5][0], 1)) {
			transB = (GameObject)objB[1][1];
			transB.SetActiveRecursively(true);
			
		}
		else {
			transB = (GameObject)objB[1][0];
			transB.SetActiveRecursively(true);			
		}
		
		// Turbine shows only the highest equipped level, checking item 2, then 1, then 0; nothing
		// is shown when none is equipped.
		if (IsValue(settings.openObj[2][2], 1)) {
			transB = (GameObject)objB[2][2];
			transB.SetActiveRecursively(true);			
		}
		else if (IsValue(settings.openObj[2][1], 1)) {
			transB = (GameObject)objB[2][1];
			transB.SetActiveRecursively(true);			
		}
		else if (IsValue(settings.openObj[2][0], 1)) {
			transB = (GameObject)objB[2][0];
			transB.SetActiveRecursively(true);			
		}
		
		if (IsValue(settings.openObj[3][0], 1)) {
			transB = (GameObject)objB[3][0];
			transB.SetActiveRecursively(true);			
		}
		
		
		if (IsValue(settings.openObj[4][0], 1)) {
			transB = (GameObject)objB[4][0];
			transB.SetActiveRecursively(true);			
		}

		// A shield variant is considered only when one of the first three shield items is
		// equipped.
		if (IsValue(settings.openObj[6][0], 1) || IsValue(settings.openObj[6][1], 1) || IsValue(settings.openObj[6][2], 1)) {
			int model = 0;
			// Counts equipped turbine items, for example an openObj[2] row of 0, 1, 0 gives model
			// = 1.
			for (int i = 0; i < settings.openObj[2].length; i++) {
				item = System.Convert.ToInt32(settings.openObj[2][i]);
				model += item;
			}
			
			// Variant choice: no turbine and spoiler 0 gives objE[1]; a turbine and spoiler 0
			// gives objE[2]; no turbine and spoiler 1 gives objE[3]; any other combination gives
			// objE[4].
			if (model == 0 && IsValue(settings.openObj[3][0], 0)) {
				transE = (GameObject)objE[1];
			}
			else if (model > 0 && IsValue(settings.openObj[3][0], 0)) {
				transE = (GameObject)objE[2];
			}
			else if (model == 0 && IsValue(settings.openObj[3][0], 1)) {
				transE = (GameObject)objE[3];
			}
			else {
				transE = (GameObject)objE[4];
			}
			
			// The variant stays hidden unless isShield is set, so clearing isShield hides the
			// shield even while openObj still marks one.
			if (isShield) {
				transE.SetActiveRecursively(true);
			}
		}
		
		// Combine runs after all activation changes above; Material0 is then assigned to the
		// motorcycle's own renderer.
		Combine = Moto.GetComponent<CombineChildrenPro>();
		Combine.Combine();
		Combine.enabled = false;
		Moto.renderer.material = Material0;
	}
	/// <summary>
	/// Per frame: ambient ray or button flash, staged button reveal, then one block per button
	/// flag. Each handler clears its flag so a press is acted on once. The Left and Right handlers
	/// may return early, which also skips the rotation easing at the end.
	/// </summary>
	public void Update () {

		// Fires at most once every 5 s and only after settings.IS_LOADET is set.
		if (settings.IS_LOADET && Time.time >= timeRand) {
			// Random.Range with ints returns 0 to 9, so values 5 to 9 (half the draws) replay the
			// ray and the rest flash one of the navigation buttons.
			if (Random.Range(0, 10) > 4) {
				DisplayRay.gameObject.active = true;
				DisplayRay.startRay();
				mSound.playRaySound();
			}
			else {
				indexRand = Random.Range(0, mButtons.length); 
				StartCoroutine(setColor((GameObject)mButtons[indexRand]));
			}
			
			timeRand = Time.time + 5;
		}
		
		
		// Runs every frame so the buttons appear as the ray offset grows.
		readRay();
		
		if (GetCoins.GetComponent<buttonRayMouse>().stateUp) {
			GetCoins.GetComponent<buttonRayMouse>().stateUp = false;
			mSound.playButtonSound(1);
			settings.saveData();
			LoadingScene.StartCoroutine(LoadingScene.NewSceneOpenData(ThisScene, GetCoinsScene));
		}
		// Escape and the Back button both save and open the zone select scene, but only once
		// settings.IS_LOADET is true; before that the Back flag stays set.
		if (Back.GetComponent<buttonRayMouse>().stateUp || Input.GetKeyUp(KeyCode.Escape)) {
			if (settings.IS_LOADET) {
				Back.GetComponent<buttonRayMouse>().stateUp = false;
				mSound.playButtonSound(1);
				settings.saveData();
				LoadingScene.StartCoroutine(LoadingScene.NewSceneOpen(ThisScene, ZoneSelectScene));
			}
		}

		// The code in buyObj[index][d] picks the purchase rule. The ifs are not chained, so each
		// later test sees values written by an earlier branch, and the values written (1, 7, 3)
		// match none of the later tests.
		if (Buy.GetComponent<buttonRayMouse>().stateUp) {
			Buy.GetComponent<buttonRayMouse>().stateUp = false;
			// Short of coins, the player is sent to the coin scene. Every purchase branch below
			// also requires enough coins, so nothing else happens on that click.
			if (settings.COINS - UpgradeCost.Matrix[index][d] < 0) {
				mSound.playButtonSound(1);
				settings.saveData();
				LoadingScene.StartCoroutine(LoadingScene.NewSceneOpenData(ThisScene, GetCoinsScene));
			}

			// Code 0 becomes 1, bought but not equipped. Sell and Use appear, and Use pulses to
			// invite equipping.
			if (IsValue(settings.buyObj[index][d], 0) && settings.COINS - UpgradeCost.Matrix[index][d] >= 0) {
				mSound.playButtonSound(3);
				mSound.playButtonSound(5);
				settings.COINS -= UpgradeCost.Matrix[index][d];
				
				item = 1;
				settings.buyObj[index][d] = item;
				
				transMark = (GameObject)objMark[index][d];
				transMark.renderer.enabled = true;
				
				Buy.active = false;
				Sell.active = true;
				Use.active = true;
				StartCoroutine(setColor(Use));
			}
			
			// Code 6 is bought and equipped at once as 7. Each such item raises HANDLING_MAX by
			// one and resets HANDLING to it before reading both HANDLING tables at that index, so
			// the tables need an entry for every reachable count.
			if (IsValue(settings.buyObj[index][d], 6) && settings.COINS - UpgradeCost.Matrix[index][d] >= 0) {
				mSound.playButtonSound(2);
				mSound.playButtonSound(5);
				settings.COINS -= UpgradeCost.Matrix[index][d];

				item = 7;
				settings.buyObj[index][d] = item;
				
				transMark = (GameObject)objMark[index][d];
				transMark.renderer.enabled = true;
				
				transM.SetActiveRecursively(false);
				transM = (GameObject)objM[index][d];
				transM.SetActiveRecursively(true);
				
				item = 1;
				settings.openObj[index][d] = item;
				settings.HANDLING_MAX++;
				settings.HANDLING = settings.HANDLING_MAX;
				settings.MAX_SPEED_R = settings.HANDLING_MAX_SPEED_R[settings.HANDLING];
				settings.DELTA_SPEED_R = settings.HANDLING_DELTA_SPEED_R[settings.HANDLING];
				Buy.active = false;
				Sell.active = true;
				CombineMoto();
			}
			
			// Codes 2 and 3 are used only in category 7, where each purchase adds one HP level up
			// to HP_COUNT 5.
			if (IsValue(settings.buyObj[index][d], 2) || IsValue(settings.buyObj[index][d], 3)) {
				
				if (settings.COINS - UpgradeCost.Matrix[index][d] >= 0 && index == 7 && settings.HP_COUNT < 5) {
					mSound.playButtonSound(3);
					mSound.playButtonSound(5);
					settings.COINS -= UpgradeCost.Matrix[index][d];
					
					item = 2;
					// Every item in the row becomes 2 and the bought one 3, so only one HP item is
					// marked as owned.
					for (int i = 0; i < settings.buyObj[index].length; i++) settings.buyObj[index][i] = item;
					
					item = 3;
					settings.buyObj[index][d] = item;
					
					// HP is HP_COUNT * 20 and the preview's HpPlus is capped at 100. For example,
					// going from 3 to 4 gives HP 80 and HpPlus 100.
					settings.HP_COUNT++;
					settings.HP = settings.HP_COUNT * 20;
					
					UpgradeVALUE.HP = settings.HP;
					if (settings.HP + 20 > 100) {
						UpgradeVALUE.HpPlus = 100;
					}
					else {
						UpgradeVALUE.HpPlus = settings.HP + 20;
					}
					
					item = 0;
					// The equip row is zeroed before the chosen item is set, so exactly one HP
					// item is equipped.
					for (int i = 0; i < settings.openObj[index].length; i++) settings.openObj[index][i] = item;
					
					item = 1;
					settings.openObj[index][d] = item;
					
					for (int i = 0; i < objMark[index].length; i++) {
						transMark = (GameObject)objMark[index][i];
						transMark.renderer.enabled = false;
					}
					
					transMark = (GameObject)objMark[index][d];
					transMark.renderer.enabled = true;
					
					// New target offset, for example HP_COUNT 4 gives 0.1. Flipping GLOBAL_HP
					// stops any offset animation still running toward the old value.
					ValueOffset = 0.5f - (settings.HP_COUNT * 0.1f);
					GLOBAL_HP *= -1;
					
					transM.SetActiveRecursively(false);
					transM = (GameObject)objM[index][d];
					transM.SetActiveRecursively(true);
					StartCoroutine(offsetObj(transM, ValueOffset));
					
					transE = (GameObject)objE[0];
					transE.SetActiveRecursively(true);
					StartCoroutine(offsetObj(transE, ValueOffset));
					
					// textValue was set by the navigation step that reached category 7. TEXT_HP is
					// indexed from 0, hence HP_COUNT - 1.
					textValue.text = settings.TEXT_HP[settings.HP_COUNT-1];
	  	 			Sell.active = true;
	  	 			// At the maximum level of 5 the Buy button is hidden.
	  	 			if (settings.HP_COUNT == 5) {
	  	 				Buy.active = false;
	  	 			}
				} 
			}
			
			// Code 4 marks a consumable in categories 8 to 10. The count goes up by one per click
			// and Buy stays visible, so it can be bought again.
			if (IsValue(settings.buyObj[index][d], 4) && settings.COINS - UpgradeCost.Matrix[index][d] >= 0) {
				mSound.playButtonSound(3);
				mSound.playButtonSound(5);
				settings.COINS -= UpgradeCost.Matrix[index][d];
				
				switch (index) {
					case 8: {
						settings.TSCALE_COUNT++;
						// setTextMesh blanks the text for 0.1 s before showing the new count.
						StartCoroutine(setTextMesh(textTScale, "x" + IntToString(settings.TSCALE_COUNT)));
						break;
					}

					case 9: {
						settings.GHOST_COUNT++;
						StartCoroutine(setTextMesh(textGhost, "x" + IntToString(settings.GHOST_COUNT)));
						break;
					}

					case 10: {
					settings.TIMEREWIND_COUNT++;
						StartCoroutine(setTextMesh(textTRewind, "x" + IntToString(settings.TIMEREWIND_COUNT)));
						break;
					}
				}

				// Sets the equip flag and lights the mark for the consumable item.
				item = 1;
				settings.openObj[index][d] = item;
				transMark = (GameObject)objMark[index][d];
				transMark.renderer.enabled = true;

			}
			
		}
		
		// Runs only while the popup is open. Whatever the item's code, the popup is closed and
		// button input is restored before any refund.
		if (settings.IS_POPUP && Yes.GetComponent<buttonRayMouse>().stateUp) {
			Yes.GetComponent<buttonRayMouse>().stateUp = false;
			settings.IS_POPUP = false;
			Popup.SetActiveRecursively(false);
			openComponent(mButtonsAll);
			// Refund is (int)(COINS + cost * COINS_SELL), truncating any fraction. For example,
			// 1000 coins, cost 500 and COINS_SELL 0.5 give 1250.
			if (IsValue(settings.buyObj[index][d], 1)) {
				mSound.playButtonSound(3);
				mSound.playButtonSound(5);
				settings.COINS = (int)(settings.COINS + UpgradeCost.Matrix[index][d] * settings.COINS_SELL);

				item = 0;
				settings.buyObj[index][d] = item;
				
				transMark = (GameObject)objMark[index][d];
				transMark.renderer.enabled = false;
				
				// Selling an equipped item removes its part and sets the category stat back to the
				// entry at index 0 of its table, the value used with nothing equipped.
				if (IsValue(settings.openObj[index][d], 1)) {
					transM = (GameObject)objM[index][d];
					transM.SetActiveRecursively(false);
					
					item = 0;
					settings.openObj[index][d] = item;
					
					
					// Categories not listed here only lose their part and flag.
					switch (index) {
						case 0: {
							settings.MAX_SPEED = settings.ENGINE_MAX_SPEED[0];
							UpgradeVALUE.SPEED = settings.MAX_SPEED;
							UpgradeVALUE.SpeedMinus = 0;
							UpgradeVALUE.SpeedPlus = settings.ENGINE_MAX_SPEED[d + 1];
							break;
						}

						case 1: {
						settings.NITRO = 0;
							UpgradeVALUE.NITRO = settings.NITRO;
							settings.USE_NITRO = false;
							settings.NITRO_ACCEL_PLUS = settings.NITRO_ACCEL_PLUS_ARR[0];
							settings.NITRO_DELTA = settings.NITRO_DELTA_ARR[0];
							break;
						}

						case 2: {
							settings.DELTA_SPEED = settings.TURBINE_ACCELERATION[0];
							UpgradeVALUE.ACCEL = settings.DELTA_SPEED;
							UpgradeVALUE.AccelMinus = 0;
							UpgradeVALUE.AccelPlus = settings.TURBINE_ACCELERATION[d + 1];
							
							CombineMoto();
							break;
						}

						// Shield parts are put back at their start positions and all four variants
						// hidden; clearing isShield keeps CombineMoto from showing one again.
						case 6: {
							settings.SHIELD = 100;
							UpgradeVALUE.SHIELD = settings.SHIELD;
							
							settings.USE_SHIELD = true;
							settings.ARMOR = settings.SHIELD_ARMOR[0];
							
							foreach (Transform mTranform in transM.transform) {
								setStartObj(mTranform.gameObject);
							}
							
							transE = (GameObject)objE[1];
							transE.SetActiveRecursively(false);
							
							transE = (GameObject)objE[2];
							transE.SetActiveRecursively(false);
							
							transE = (GameObject)objE[3];
							transE.SetActiveRecursively(false);
							
							transE = (GameObject)objE[4];
							transE.SetActiveRecursively(false);
							isShield = false;
							break;
						}
					}
					
									
				}
				// After a sale the item can be bought again but not equipped.
				Buy.active = true;
				Sell.active = false;
				Use.active = false;
			}
			else if (IsValue(settings.buyObj[index][d], 7)) {
				// Code 7 returns to 6. HANDLING_MAX drops by one and HANDLING is clamped to it
				// before both tables are read again, so HANDLING never indexes past the new
				// maximum.
				mSound.playButtonSound(3);
				mSound.playButtonSound(5);
				settings.COINS = (int)(settings.COINS + UpgradeCost.Matrix[index][d] * settings.COINS_SELL);
				
				
				item = 6;
				settings.buyObj[index][d] = item;

				transMark = (GameObject)objMark[index][d];
				transMark.renderer.enabled = false;
					
				transM = (GameObject)objM[index][d];
				transM.SetActiveRecursively(false);
				
				item = 0;
				settings.openObj[index][d] = item;
				
				Buy.active = true;
				Sell.active = false;
				settings.HANDLING_MAX--;
				if (settings.HANDLING > settings.HANDLING_MAX) settings.HANDLING = settings.HANDLING_MAX;
				settings.MAX_SPEED_R = settings.HANDLING_MAX_SPEED_R[settings.HANDLING];
				settings.DELTA_SPEED_R = settings.HANDLING_DELTA_SPEED_R[settings.HANDLING];
				CombineMoto();
			}
			else if (IsValue(settings.buyObj[index][d], 3) && index == 7 && settings.HP_COUNT > 2) {
					// Else-if chain: selling an HP level is allowed only above 2 levels, one level
					// per confirmation.
					mSound.playButtonSound(3);
					mSound.playButtonSound(5);
					settings.COINS = (int)(settings.COINS + UpgradeCost.Matrix[index][d] * settings.COINS_SELL);
				
					// For example, going from 4 to 3 gives HP 60 and HpPlus 80.
					settings.HP_COUNT--;
				
					settings.HP = settings.HP_COUNT * 20;
				
					UpgradeVALUE.HP = settings.HP;

					if (settings.HP + 20 > 100) {
						UpgradeVALUE.HpPlus = 100;
					}
					else {
						UpgradeVALUE.HpPlus = settings.HP + 20;
					}
				
					// Same offset animation and cancel token as a purchase, moving the texture the
					// other way.
					ValueOffset = 0.5f - (settings.HP_COUNT * 0.1f);
					GLOBAL_HP *= -1;
				
					transM.SetActiveRecursively(false);
					transM = (GameObject)objM[index][d];
					transM.SetActiveRecursively(true);
					StartCoroutine(offsetObj(transM, ValueOffset));
				
					transE = (GameObject)objE[0];
					transE.SetActiveRecursively(true);
					StartCoroutine(offsetObj(transE, ValueOffset));
				
					textValue.text = settings.TEXT_HP[settings.HP_COUNT - 1];

					Buy.active = true;
					// At 2 levels the item goes back to code 2, loses its equip flag and mark, and
					// Sell hides, so HP cannot drop below 2 here.
					if (settings.HP_COUNT == 2) {
						item = 0;
						settings.openObj[index][d] = item;
						transMark = (GameObject)objMark[index][d];
						transMark.renderer.enabled = false;
					
						item = 2;
						settings.buyObj[index][d] = item;
						Sell.active = false;	
					}
			}
		}
		// Cancel only closes the popup and restores button input; nothing in settings changes.
		if (settings.IS_POPUP && No.GetComponent<buttonRayMouse>().stateUp) {
			No.GetComponent<buttonRayMouse>().stateUp = false;
			mSound.playButtonSound(3);
			settings.IS_POPUP = false;
			Popup.SetActiveRecursively(false);
			openComponent(mButtonsAll);
		}
		
		// Disables every button's input, opens the popup and sets IS_POPUP, which gates the Yes
		// and No handlers.
		if (Sell.GetComponent<buttonRayMouse>().stateUp) {
			Sell.GetComponent<buttonRayMouse>().stateUp = false;
			mSound.playButtonSound(3);
			
			closeComponent(mButtonsAll);
			Popup.SetActiveRecursively(true);
			settings.IS_POPUP = true;
			
	  	 	// The popup's first TextMesh gets the question and the second the sale price,
	  	 	// formatted by IntToStringPoint from the same refund sum the Yes handler adds.
	  	 	Component[] scriptsT = Popup.GetComponentsInChildren(typeof(TextMesh));
	  	 	if (!(scriptsT == null)) {
		  	 	// Categories 8 to 10 leave the popup texts as they were.
		  	 	switch (index) {
		  	 		case 0: {
							textValueItem = (TextMesh)scriptsT[0];
							textValueItem.text = "Are you sure you want to sell Engine?";
							textValueItem = (TextMesh)scriptsT[1];
							textValueItem.text = "Price: $" + IntToStringPoint((int)(UpgradeCost.Matrix[index][d] * settings.COINS_SELL)) + "?";
							break;
		  	 		}
		  	 		
		  	 		case 1: {
							textValueItem = (TextMesh)scriptsT[0];
							textValueItem.text = "Are you sure you want to sell Nitro?";
							textValueItem = (TextMesh)scriptsT[1];
							textValueItem.text = "Price: $" + IntToStringPoint((int)(UpgradeCost.Matrix[index][d] * settings.COINS_SELL)) + "?";
							break;
		  	 		}
		  	 		
		  	 		case 2: {
							textValueItem = (TextMesh)scriptsT[0];
							textValueItem.text = "Are you sure you want to sell Turbine?";
							textValueItem = (TextMesh)scriptsT[1];
							textValueItem.text = "Price: $" + IntToStringPoint((int)(UpgradeCost.Matrix[index][d] * settings.COINS_SELL)) + "?";
							break;
		  	 		}
		  	 		
		  	 		case 3: {
							textValueItem = (TextMesh)scriptsT[0];
							textValueItem.text = "Are you sure you want to sell Spoiler?";
							textValueItem = (TextMesh)scriptsT[1];
							textValueItem.text = "Price: $" + IntToStringPoint((int)(UpgradeCost.Matrix[index][d] * settings.COINS_SELL)) + "?";
							break;
		  	 		}
		  	 		
		  	 		case 4: {
							textValueItem = (TextMesh)scriptsT[0];
							textValueItem.text = "Are you sure you want to sell Aerodynamic?";
							textValueItem = (TextMesh)scriptsT[1];
							textValueItem.text = "Price: $" + IntToStringPoint((int)(UpgradeCost.Matrix[index][d] * settings.COINS_SELL)) + "?";
							break;
		  	 		}
		  	 		
		  	 		case 5: {
							textValueItem = (TextMesh)scriptsT[0];
							textValueItem.text = "Are you sure you want to sell Tires?";
							textValueItem = (TextMesh)scriptsT[1];
							textValueItem.text = "Price: $" + IntToStringPoint((int)(UpgradeCost.Matrix[index][d] * settings.COINS_SELL)) + "?";
							break;
		  	 		}
		  	 		
		  	 		case 6: {
							textValueItem = (TextMesh)scriptsT[0];
							textValueItem.text = "Are you sure you want to sell Shield?";
							textValueItem = (TextMesh)scriptsT[1];
							textValueItem.text = "Price: $" + IntToStringPoint((int)(UpgradeCost.Matrix[index][d] * settings.COINS_SELL)) + "?";
							break;
		  	 		}
		  	 		
		  	 		case 7: {
							textValueItem = (TextMesh)scriptsT[0];
							textValueItem.text = "Are you sure you want to sell Titanic Body?";
							textValueItem = (TextMesh)scriptsT[1];
							textValueItem.text = "Price: $" + IntToStringPoint((int)(UpgradeCost.Matrix[index][d] * settings.COINS_SELL)) + "?";
							break;
		  	 		}
		  	 		
		  	 		case 8: {
							break;
		  	 		}
		  	 		
		  	 		case 9: {
							break;
		  	 		}
		  	 		
		  	 		case 10: {
							break;
		  	 		}
		  	 	}
		  	}
		}
		
		// Equips an item that is bought (code 1) and not yet equipped; other codes ignore the
		// press.
		if (Use.GetComponent<buttonRayMouse>().stateUp) {
			Use.GetComponent<buttonRayMouse>().stateUp = false;
			if (IsValue(settings.buyObj[index][d], 1) && IsValue(settings.openObj[index][d], 0)) {
				mSound.playButtonSound(2);
				transM.SetActiveRecursively(false);
				transM = (GameObject)objM[index][d];
				transM.SetActiveRecursively(true);
				
				item = 0;
				// The whole equip row is zeroed first, so only one item per category is equipped.
				for (int i = 0; i < settings.openObj[index].length; i++) settings.openObj[index][i] = item;
				
				item = 1;
				settings.openObj[index][d] = item;
				
				switch (index) {
					case 0: {
						// Stat tables are read at d + 1 because entry 0 holds the value with
						// nothing equipped.
						settings.MAX_SPEED = settings.ENGINE_MAX_SPEED[d + 1];
						UpgradeVALUE.SPEED = settings.MAX_SPEED;
						UpgradeVALUE.SpeedMinus = 0;
						UpgradeVALUE.SpeedPlus = 0;
						break;
					}

					case 1: {
						// Equipping nitro refills NITRO to 100 and takes the power and duration
						// for this item.
						settings.NITRO = 100;
						UpgradeVALUE.NITRO = settings.NITRO;
						UpgradeVALUE.offsetNitro = 0;
						
						settings.USE_NITRO = true;
						settings.NITRO_ACCEL_PLUS = settings.NITRO_ACCEL_PLUS_ARR[d + 1];
						settings.NITRO_DELTA = settings.NITRO_DELTA_ARR[d + 1];
						break;
					}

					case 2: {
						// The turbine changes the body, so the bike is rebuilt.
						settings.DELTA_SPEED = settings.TURBINE_ACCELERATION[d + 1];
						UpgradeVALUE.ACCEL = settings.DELTA_SPEED;
						UpgradeVALUE.AccelMinus = 0;
						UpgradeVALUE.AccelPlus = 0;
						
						CombineMoto();
						break;
					}

					case 6: {
						// All three shield parts are put back at their start positions before only
						// the chosen one slides out, so switching shields never leaves an old part
						// moved.
						settings.SHIELD = 100;
						UpgradeVALUE.SHIELD = settings.SHIELD;
						UpgradeVALUE.offsetShield = 0;
						
						settings.USE_SHIELD = true;
						settings.ARMOR = settings.SHIELD_ARMOR[d + 1];
						
						transM = (GameObject)objM[index][0];
						foreach (Transform mTranform in transM.transform) {
							setStartObj(mTranform.gameObject);
						}
						
						transM = (GameObject)objM[index][1];
						foreach (Transform mTranform in transM.transform) {
							setStartObj(mTranform.gameObject);
						}
						
						transM = (GameObject)objM[index][2];
						foreach (Transform mTranform in transM.transform) {
							setStartObj(mTranform.gameObject);
						}
						
						transM = (GameObject)objM[index][d];
						foreach (Transform mTranform in transM.transform) {
							StartCoroutine(translateObj(mTranform.gameObject));
						}

						// Same turbine and spoiler rule as CombineMoto for picking one of objE[1]
						// to objE[4].
						int model = 0;
						for (int i = 0; i < settings.openObj[2].length; i++) {
							item = System.Convert.ToInt32(settings.openObj[2][i]);
							model += item;
						}
						
						if (model == 0 && IsValue(settings.openObj[3][0], 0)) {
							transE = (GameObject)objE[1];
						}
						else if (model > 0 && IsValue(settings.openObj[3][0], 0)) {
							transE = (GameObject)objE[2];
						}
						else if (model == 0 && IsValue(settings.openObj[3][0], 1)) {
							transE = (GameObject)objE[3];
						}
						else {
							transE = (GameObject)objE[4];
						}
						
						// On first equip only isShield is set; colorObj below activates the
						// variant itself.
						if (isShield) {
							transE.SetActiveRecursively(true);
						}
						else {
							isShield = true;
						}
						
						// Flipping the token stops any earlier shield fade. The new one runs from
						// 0 up to settings.SHIELD.
						GLOBAL_SHIELD *= -1;
						StartCoroutine(colorObj(transE, 0));
						break;
					}
				}

				Use.active = false;
			}
		}
		
		//если правая кнопка		
		if (Right.GetComponent<buttonRayMouse>().stateDown) {
			// Step forward. Holding 0.3 s between accepted presses; a press inside that window is
			// dropped, and the return also skips the rest of this frame's Update.
			Right.GetComponent<buttonRayMouse>().stateDown = false;
			
			if (Time.time < timeSave) return;
			
			timeSave = Time.time + 0.3f;
			
			mSound.playButtonSound(1);
			
			// Taking the current pivot angles as tempV makes easing start from the freely rotated
			// pose.
			if (freeRotate) {
				freeRotate = false;
				tempV = MotoPivot.rotation.eulerAngles;
			}
			

			// A preview item at x >= 0 has settled or is sliding out, so it slides out to the
			// right. One at x < 0 is still sliding in and is handed to GLOBAL_OBJ, which makes
			// enableObj stop it.
			if (transU.transform.localPosition.x >= 0) {
				StartCoroutine(disableObj(transU, 1));
			}
			else {
				GLOBAL_OBJ = transU;
			}

			
			transM.SetActiveRecursively(false);

			// Past the last item, moves to the next category, wrapping from CountU - 1 to 0 with d
			// = 0.
			d++;
			if (d == objU[index].length) {
				index = (index + 1) % CountU;
				d = 0;
			}

			// The title changes only when the category does.
			if (transText != (GameObject)objText[index]) {
				disableText(transText);
				transText = (GameObject)objText[index];
				StartCoroutine(enableText(transText));
			}
			// Fills the title's TextMesh children with the stats of the browsed item; categories 3
			// to 5 and 8 to 10 leave them unchanged.
			Component[] scriptsT = transText.GetComponentsInChildren(typeof(TextMesh));
	  	 	if (!(scriptsT == null)) {
		  	 	switch (index) {
		  	 		case 0: {
							textValue = (TextMesh)scriptsT[0];
							StartCoroutine(setTextMesh(textValue, settings.TEXT_ENGINE[d + 1]));
							break;
		  	 		}
		  	 		
		  	 		case 1: {
							textValue = (TextMesh)scriptsT[0];
							StartCoroutine(setTextMesh(textValue, settings.TEXT_NITRO_DURATION[d + 1]));

							textValue = (TextMesh)scriptsT[1];
							StartCoroutine(setTextMesh(textValue, settings.TEXT_NITRO_POWER[d + 1]));
							break;
		  	 		}

		  	 		case 2: {
							textValue = (TextMesh)scriptsT[0];
							StartCoroutine(setTextMesh(textValue, settings.TEXT_TURBINE[d + 1]));
							break;
		  	 		}
		  	 		
		  	 		case 3: {
							break;
		  	 		}

		  	 		case 4: {
							break;
		  	 		}

		  	 		case 5: {
							break;
		  	 		}
	  	 			
	  	 			case 6: {
							textValue = (TextMesh)scriptsT[0];
							StartCoroutine(setTextMesh(textValue, settings.TEXT_SHIELD[d + 1]));
							break;
		  	 		}
		  	 						 			
		  	 		case 7: {
							textValue = (TextMesh)scriptsT[0];
							// The HP title shows the current level, not the browsed item.
							StartCoroutine(setTextMesh(textValue, settings.TEXT_HP[settings.HP_COUNT - 1]));
							break;
		  	 		}

		  	 		case 8: {
							break;
		  	 		}

		  	 		case 9: {
							break;
		  	 		}

		  	 		case 10: {
							break;
		  	 		}

		  	 	}
		  	}

			// Maps a category to a secondary text and indicator slot: 3, 4 and 5 share slot 3, and
			// 6 to 10 move down to 4 to 8.
			int indexText = 0;
			switch (index) {
				case 0: indexText = 0; break;
				case 1: indexText = 1; break;
				case 2: indexText = 2; break;
				case 3: indexText = 3; break;
				case 4: indexText = 3; break;
				case 5: indexText = 3; break;
				case 6: indexText = 4; break;
				case 7: indexText = 5; break;
				case 8: indexText = 6; break;
				case 9: indexText = 7; break;
				case 10: indexText = 8; break;
			}

			// Categories 8 to 10 have no secondary text. It is shown again on returning to a lower
			// category, because the inactive check forces a refresh.
			if (index < 8) {
				if (transTextU != (GameObject)objTextU[indexText] || transTextU.active==false) {
					disableText(transTextU);
					transTextU = (GameObject)objTextU[indexText];
					StartCoroutine(enableText(transTextU));
				}
			}
  	 		else if (index >= 8) {
  				disableText(transTextU);
  			}

			// The indicator is swapped every step, even within one category.
			transIndicator.SetActiveRecursively(false);
			transIndicator = (GameObject)objIndicator[indexText];
			transIndicator.SetActiveRecursively(true);
			
			// Engine, nitro, turbine and shield use codes 0 and 1: Buy when unowned; Sell when
			// owned, plus Use unless equipped. Buy is also re-enabled and made fully opaque.
			if ((index >= 0 && index <= 2) || index == 6) {
				if (IsValue(settings.buyObj[index][d], 0)) {
					Buy.active = true;
					Buy.GetComponent<buttonRayMouse>().enabled = true;
					
					Color buyColor = Buy.renderer.material.color;
					
					buyColor.a = 1;
					
					Buy.renderer.material.color = buyColor;
					Sell.active = false;
					Use.active = false;
				}
				else if (IsValue(settings.buyObj[index][d], 1)) {
					Buy.active = false;
					Sell.active = true;
					if (IsValue(settings.openObj[index][d], 1)) {
						Use.active = false;
					}
					else {
						Use.active = true;
					}
				}
			}
			else if (index >= 3 && index <= 5) {
				// Categories 3 to 5 equip on purchase, so Use never shows; code 7 means owned.
				Use.active = false;

				if (IsValue(settings.buyObj[index][d], 7)) {
  	 				Buy.active = false;
  	 				Sell.active = true;
  	 			}
				else {
					Buy.active = true;
					Buy.GetComponent<buttonRayMouse>().enabled = true;
					
					Color buyColor = Buy.renderer.material.color;
					
					buyColor.a = 1;
					
					Buy.renderer.material.color = buyColor;
					Sell.active = false;
				}
			}
			else if (index == 7) {
				// HP levels offer Buy until level 5 and Sell when the browsed item is the owned
				// one (code 3).
				Use.active = false;
				
				if (settings.HP_COUNT == 5) {
					Buy.active = false;
				}
				else {
					Buy.active = true;
				}
				if (IsValue(settings.buyObj[index][d], 3)) {
					Sell.active = true;
				}
				else {
					Sell.active = false;
				}
			}
			else if (index >= 8) {
				// Consumables can always be bought and are never sold or equipped.
				Use.active = false;
				Buy.active = true;
				Buy.GetComponent<buttonRayMouse>().enabled = true;
				
				Color buyColor = Buy.renderer.material.color;
					
				buyColor.a = 1;
					
				Buy.renderer.material.color = buyColor;
				Sell.active = false;
			}
			
			// The new preview slides in from the left (x = -0.75) toward 0.
			transU = (GameObject)objU[index][d];
			StartCoroutine(enableObj(transU, 1));
			
			// Shows the last equipped part of the category, or the browsed one when none is
			// equipped.
			int indexUse = -1;
			for (int i = 0; i < settings.openObj[index].length; i++) {
				if (IsValue(settings.openObj[index][i], 1)) indexUse = i;
			}
			if (indexUse != -1) {
				transM = (GameObject)objM[index][indexUse];
				transM.SetActiveRecursively(true);
			}
			else {
				transM = (GameObject)objM[index][d];
				transM.SetActiveRecursively(true);
			}

			// Engine preview: same SPEED, SpeedMinus and SpeedPlus rule as in Start, for the
			// browsed item.
			if (index == 0) {
				if (settings.ENGINE_MAX_SPEED[d + 1] < settings.MAX_SPEED) {
					UpgradeVALUE.SPEED = settings.ENGINE_MAX_SPEED[d + 1];
					UpgradeVALUE.SpeedMinus = settings.MAX_SPEED;
					UpgradeVALUE.SpeedPlus = 0;
				}
				else {
					UpgradeVALUE.SPEED = settings.MAX_SPEED;
					UpgradeVALUE.SpeedMinus = 0;
					UpgradeVALUE.SpeedPlus = settings.ENGINE_MAX_SPEED[d + 1];
				}
			}
			
			// Turbine preview compares TURBINE_ACCELERATION[d + 1] with the current DELTA_SPEED in
			// the same way.
			if (index == 2) {
				if (settings.TURBINE_ACCELERATION[d + 1] < settings.DELTA_SPEED) {
					UpgradeVALUE.ACCEL = settings.TURBINE_ACCELERATION[d + 1];
					UpgradeVALUE.AccelMinus = settings.DELTA_SPEED;
					UpgradeVALUE.AccelPlus = 0;
				}
				else {
					UpgradeVALUE.ACCEL = settings.DELTA_SPEED;
					UpgradeVALUE.AccelMinus = 0;
					UpgradeVALUE.AccelPlus = settings.TURBINE_ACCELERATION[d + 1];
				}
			}
			
			if (index == 7) {
				UpgradeVALUE.HP = settings.HP;

				if (settings.HP + 20 > 100) {
					UpgradeVALUE.HpPlus = 100;
				}
				else {
					UpgradeVALUE.HpPlus = settings.HP + 20;
				}
			}
			
			// For consumables the bike is tinted with a fixed colour and the HP overlay hidden;
			// other categories restore white and show the overlay.
			if (index == 8 || index == 9 || index == 10) {
				Moto.renderer.material.color = new Color(0.227f, 0.239f, 0.388f, 1);
				transE = (GameObject)objE[0];
				transE.SetActiveRecursively(false);
			}
			else {
				Moto.renderer.material.color = new Color(1, 1, 1, 1);
				transE = (GameObject)objE[0];
				transE.SetActiveRecursively(true);
			}
		}
		
		//если левая кнопка
		if (Left.GetComponent<buttonRayMouse>().stateDown) {
			// Step back; mirrors the Right handler with the directions reversed and the same 0.3 s
			// hold.
			Left.GetComponent<buttonRayMouse>().stateDown = false;
			
			if (Time.time < timeSave) return;
			
			timeSave = Time.time + 0.3f;
			
			mSound.playButtonSound(1);
			if (freeRotate) {
				freeRotate = false;
				tempV = MotoPivot.rotation.eulerAngles;
			}
			
			// A preview item at x <= 0 slides out to the left. One still sliding in from the right
			// is handed to GLOBAL_OBJ instead.
			if (transU.transform.localPosition.x <= 0) {
				StartCoroutine(disableObj(transU, -1));
			}
			else {
				GLOBAL_OBJ = transU;
			}
			
			transM.SetActiveRecursively(false);

			d--;
			if (d < 0) {
				// Before the first item, moves to the last item of the previous category. For
				// example, index 0 wraps to (11 + (0 - 1)) % 11 = 10 when CountU is 11.
				index = (CountU + (index - 1)) % CountU;
				d = objU[index].length - 1;
			}
			
			if (transText != (GameObject)objText[index]) {
				disableText(transText);
				transText = (GameObject)objText[index];
				StartCoroutine(enableText(transText));
			}
			Component[] scriptsU = transText.GetComponentsInChildren(typeof(TextMesh));
	  	 	if (!(scriptsU == null)) {
		  	 	switch (index) {
		  	 		case 0: {
							textValue = (TextMesh)scriptsU[0];
							StartCoroutine(setTextMesh(textValue, settings.TEXT_ENGINE[d + 1]));
							break;
		  	 		}
		  	 		
		  	 		case 1: {
							textValue = (TextMesh)scriptsU[0];
							StartCoroutine(setTextMesh(textValue, settings.TEXT_NITRO_DURATION[d + 1]));

							textValue = (TextMesh)scriptsU[1];
							StartCoroutine(setTextMesh(textValue, settings.TEXT_NITRO_POWER[d + 1]));
							break;
		  	 		}

		  	 		case 2: {
							textValue = (TextMesh)scriptsU[0];
							StartCoroutine(setTextMesh(textValue, settings.TEXT_TURBINE[d + 1]));
							break;
		  	 		}
		  	 		
		  	 		case 3: {
							break;
		  	 		}

		  	 		case 4: {
							break;
		  	 		}

		  	 		case 5: {
							break;
		  	 		}
		  	 		
		  	 		case 6: {
							textValue = (TextMesh)scriptsU[0];
							StartCoroutine(setTextMesh(textValue, settings.TEXT_SHIELD[d + 1]));
							break;
		  	 		}
		  	 		
		  	 		case 7: {
							textValue = (TextMesh)scriptsU[0];
							StartCoroutine(setTextMesh(textValue, settings.TEXT_HP[settings.HP_COUNT - 1]));
							break;
		  	 		}

		  	 		case 8: {
							break;
		  	 		}

		  	 		case 9: {
							break;
		  	 		}

		  	 		case 10: {
							break;
		  	 		}
		  	 	}
		  	}
			
			int indexText = 0;
			switch (index) {
				case 0: indexText = 0; break;
				case 1: indexText = 1; break;
				case 2: indexText = 2; break;
				case 3: indexText = 3; break;
				case 4: indexText = 3; break;
				case 5: indexText = 3; break;
				case 6: indexText = 4; break;
				case 7: indexText = 5; break;
				case 8: indexText = 6; break;
				case 9: indexText = 7; break;
				case 10: indexText = 8; break;
			}

			if (index < 8) {
				if (transTextU != (GameObject)objTextU[indexText] || transTextU.active==false) {
					disableText(transTextU);
					transTextU = (GameObject)objTextU[indexText];
					StartCoroutine(enableText(transTextU));
				}
			}
  	 		else if (index >= 8) {
  				disableText(transTextU);
  			}

			transIndicator.SetActiveRecursively(false);
			transIndicator = (GameObject)objIndicator[indexText];
			transIndicator.SetActiveRecursively(true);
			
			if ((index >= 0 && index <= 2) || index == 6) {
				if (IsValue(settings.buyObj[index][d], 0)) {
					Buy.active = true;
					Buy.GetComponent<buttonRayMouse>().enabled = true;
					
					Color buyColor = Buy.renderer.material.color;
					
					buyColor.a = 1;
					
					Buy.renderer.material.color = buyColor;
					Sell.active = false;
					Use.active = false;
				}
				else if (IsValue(settings.buyObj[index][d], 1)) {
					Buy.active = false;
					Sell.active = true;
					if (IsValue(settings.openObj[index][d], 1)) {
						Use.active = false;
					}
					else {
						Use.active = true;
					}
				}
			}
			else if (index >= 3 && index <= 5) {
				Use.active = false;

				if (IsValue(settings.buyObj[index][d], 7)) {
  	 				Buy.active = false;
  	 				Sell.active = true;
  	 			}
				else {
					Buy.active = true;
					Buy.GetComponent<buttonRayMouse>().enabled = true;
					
					Color buyColor = Buy.renderer.material.color;
					
					buyColor.a = 1;
					
					Buy.renderer.material.color = buyColor;
					Sell.active = false;
				}
			}
			else if (index == 7) {
				Use.active = false;
				
				if (settings.HP_COUNT == 5) {
					Buy.active = false;
				}
				else {
					Buy.active = true;
				}
				if (IsValue(settings.buyObj[index][d], 3)) {
					Sell.active = true;
				}
				else {
					Sell.active = false;
				}
			}
			else if (index >= 8) {
				Use.active = false;
				Buy.active = true;
				Buy.GetComponent<buttonRayMouse>().enabled = true;
				
				Color buyColor = Buy.renderer.material.color;
					
				buyColor.a = 1;
					
				Buy.renderer.material.color = buyColor;
				Sell.active = false;
			}
			
			transU = (GameObject)objU[index][d];
			// The new preview slides in from the right (x = +0.75) toward 0.
			StartCoroutine(enableObj(transU, -1));
			
			int indexUse = -1;
			for (int i = 0; i < settings.openObj[index].length; i++) {
				if (IsValue(settings.openObj[index][i], 1)) indexUse = i;
			}
			if (indexUse != -1) {
				transM = (GameObject)objM[index][indexUse];
				transM.SetActiveRecursively(true);
			}
			else {
				transM = (GameObject)objM[index][d];
				transM.SetActiveRecursively(true);
			}
			
			if (index == 0) {
				if (settings.ENGINE_MAX_SPEED[d + 1] < settings.MAX_SPEED) {
					UpgradeVALUE.SPEED = settings.ENGINE_MAX_SPEED[d + 1];
					UpgradeVALUE.SpeedMinus = settings.MAX_SPEED;
					UpgradeVALUE.SpeedPlus = 0;
				}
				else {
					UpgradeVALUE.SPEED = settings.MAX_SPEED;
					UpgradeVALUE.SpeedMinus = 0;
					UpgradeVALUE.SpeedPlus = settings.ENGINE_MAX_SPEED[d + 1];
				}
			}
			
			if (index == 2) {
				if (settings.TURBINE_ACCELERATION[d + 1] < settings.DELTA_SPEED) {
					UpgradeVALUE.ACCEL = settings.TURBINE_ACCELERATION[d + 1];
					UpgradeVALUE.AccelMinus = settings.DELTA_SPEED;
					UpgradeVALUE.AccelPlus = 0;
				}
				else {
					UpgradeVALUE.ACCEL = settings.DELTA_SPEED;
					UpgradeVALUE.AccelMinus = 0;
					UpgradeVALUE.AccelPlus = settings.TURBINE_ACCELERATION[d + 1];
				}
			}
			
			if (index == 7) {
				UpgradeVALUE.HP = settings.HP;

				if (settings.HP + 20 > 100) {
					UpgradeVALUE.HpPlus = 100;
				}
				else {
					UpgradeVALUE.HpPlus = settings.HP + 20;
				}
			}
			
			if (index == 8 || index == 9 || index == 10) {
				Moto.renderer.material.color = new Color(0.227f, 0.239f, 0.388f, 1);
				transE = (GameObject)objE[0];
				transE.SetActiveRecursively(false);
			}
			else {
				Moto.renderer.material.color = new Color(1, 1, 1, 1);
				transE = (GameObject)objE[0];
				transE.SetActiveRecursively(true);
			}
		}
		
		// Exponential easing: each frame closes Time.deltaTime * 2 of the remaining gap, so at 60
		// fps about 3% per frame. The angles are lerped as a plain vector, not as a rotation.
		tempV = Vector3.Lerp(tempV, RotationU[index], Time.deltaTime * 2);
		if (!freeRotate) {
			Quaternion rotU = MotoPivot.rotation;
			rotU.eulerAngles = tempV;
			MotoPivot.rotation = rotU;
		}
		
		
		
	}
	/// <summary>
	/// Slides obj 0.75 units along x in direction d at 3 units per second, about 0.25 s, while
	/// fading every MeshRenderer to transparent. It then restores the stored colours and
	/// deactivates obj. Parameter d shadows the field d.
	/// </summary>
	public IEnumerator disableObj(GameObject obj, int d) {
		// An object that is already inactive is left alone, so a second call does nothing.
		if (!obj.active) yield break;
		
		Component[] childComponents = obj.GetComponentsInChildren(typeof(MeshRenderer));
		// Expects at least one MeshRenderer in obj; indexing [0] fails on none.
		MeshRenderer childRenderer = (MeshRenderer)childComponents[0];
	    	                                    		
		float transX = obj.transform.localPosition.x;
		Color[] mColor = new Color[childComponents.Length];
		float dist = 0.0f;
		
		for (int i = 0; i < childComponents.Length; i++) {
			childRenderer = (MeshRenderer)childComponents[i];
			mColor[i] = childRenderer.material.GetColor("_Color");
		}
		
		float fade = 0;					
		
		// At 60 fps dist grows 0.05 per frame, so about 15 frames; fade reaches 1 at the same time
		// because both grow at 3 per second.
		while(dist < 0.75f) {
			dist += 3 * Time.deltaTime;
			Vector3 objVector = obj.transform.localPosition;
			objVector.x = transX + dist * d;
			obj.transform.localPosition = objVector;
			fade += 3 * Time.deltaTime;
			for (int i = 0; i < childComponents.Length; i++) {
				childRenderer = (MeshRenderer)childComponents[i];
				childRenderer.material.color = Color.Lerp(mColor[i], new Color(mColor[i].r, mColor[i].g, mColor[i].b, 0), fade);
			}			
			yield return null;
		}		
		
		// Opaque colours are restored before deactivation, so the next enableObj reads full
		// colours as its target.
		for (int i = 0; i < childComponents.Length; i++) {
			childRenderer = (MeshRenderer)childComponents[i];
			childRenderer.material.SetColor("_Color", mColor[i]);
		}
		
		obj.SetActiveRecursively(false);
	}
	/// <summary>
	/// Activates obj and slides it in from x = -0.75 * d to 0 at 2 units per second while fading
	/// in. It stops early when GLOBAL_OBJ points at obj.
	/// </summary>
	public IEnumerator enableObj(GameObject obj, int d) {
		obj.SetActiveRecursively(true);

		Component[] childComponents = obj.GetComponentsInChildren(typeof(MeshRenderer));
		MeshRenderer childRenderer = (MeshRenderer)childComponents[0];
	    	 
		Color[] mColor = new Color[childComponents.Length];
		
		for (int i = 0; i < childComponents.Length; i++) {
			childRenderer = (MeshRenderer)childComponents[i];
			mColor[i] = childRenderer.material.GetColor("_Color");
		}
		
		float fade = 0;
		
		Vector3 startVector = obj.transform.localPosition;
		// For example, d = 1 starts at x = -0.75 and moves right; d = -1 starts at +0.75 and moves
		// left.
		startVector.x = 0 - 0.75f * d;
		obj.transform.localPosition = startVector;
		float transX = obj.transform.localPosition.x;
		float dist = 0.0f;
		while(dist < 0.75f) {
			// Abort path: clears the hand-off, puts colours and position back, and hides obj,
			// since a newer navigation step replaced it.
			if (GLOBAL_OBJ == obj) {
				GLOBAL_OBJ = null;
				
				for (int i = 0; i < childComponents.Length; i++) {
					childRenderer = (MeshRenderer)childComponents[i];
					childRenderer.material.SetColor("_Color", mColor[i]);
				}
				Vector3 resetVector = obj.transform.localPosition;
				resetVector.x = 0;
				obj.transform.localPosition = resetVector;
				obj.SetActiveRecursively(false);
				yield break;
			}
			// Moves at 2 per second while alpha rises at 3 per second, so the item is fully opaque
			// before it stops moving.
			dist += 2 * Time.deltaTime;
			Vector3 objVector = obj.transform.localPosition;
			objVector.x = transX + dist * d;
			obj.transform.localPosition = objVector;
			fade += 3 * Time.deltaTime;
			for (int i = 0; i < childComponents.Length; i++) {
				childRenderer = (MeshRenderer)childComponents[i];
				childRenderer.material.color = Color.Lerp(new Color(mColor[i].r, mColor[i].g, mColor[i].b, 0), mColor[i], fade);
			}
			yield return null;
		}		
		
		// Colours and x are set exactly at the end, removing the overshoot left by frame-sized
		// steps.
		for (int i = 0; i < childComponents.Length; i++) {
			childRenderer = (MeshRenderer)childComponents[i];
			childRenderer.material.SetColor("_Color", mColor[i]);
		}
		
		Vector3 endVector = obj.transform.localPosition;
		endVector.x = 0;
		obj.transform.localPosition = endVector;
	}
	/// <summary>
	/// Puts a child whose name contains 01 or 02 back at its fixed local position; other names are
	/// left untouched.
	/// </summary>
	public void setStartObj(GameObject obj) {
		if(obj.name.IndexOf("01") != -1) {
			obj.transform.localPosition = new Vector3(0.336f, 0.108f, 0.327f);
		}
		else if(obj.name.IndexOf("02") != -1) {
			obj.transform.localPosition = new Vector3(0.341f, 0.0992f, -0.375f);
		}
	}
	/// <summary>
	/// Resets the part like setStartObj, then moves it along its own backward axis at 0.5 world
	/// units per second until it is 0.33 from where it started.
	/// </summary>
	public IEnumerator translateObj(GameObject obj) {
		if(obj.name.IndexOf("01") != -1) {
			obj.transform.localPosition = new Vector3(0.336f, 0.108f, 0.327f);
		}
		else if(obj.name.IndexOf("02") != -1) {
			obj.transform.localPosition = new Vector3(0.341f, 0.0992f, -0.375f);
		}
		Vector3 startPosition = obj.transform.localPosition;
		// Distance is measured in local position while the move is applied in world position, so
		// the travel time depends on the parent's scale.
		while (Vector3.Distance(obj.transform.localPosition, startPosition) < 0.33f) {
			obj.transform.position = obj.transform.position + obj.transform.TransformDirection(-Vector3.forward) * 0.5f * Time.deltaTime;
			yield return null;
		}
	}
	/// <summary>
	/// Activates obj and scales colorShield by dist / 100, moving dist at 50 per second from
	/// startValue toward settings.SHIELD. From 0 to 100 this takes 2 s.
	/// </summary>
	public IEnumerator colorObj(GameObject obj, float startValue) {				
		obj.SetActiveRecursively(true);
	    	 		
	    float dist = startValue;
		// The direction is chosen once: downward when starting at or above the target, upward
		// otherwise.
		int dir  = (dist >= settings.SHIELD) ? -1 : 1;

		int temp = GLOBAL_SHIELD;
		while (dir * dist < dir * settings.SHIELD) {
			// Stops as soon as GLOBAL_SHIELD differs from the value captured at the start.
			if (temp != GLOBAL_SHIELD) yield break;
			dist += dir * 50 * Time.deltaTime;
			// The three-argument Color constructor sets alpha to 1, so only brightness changes.
			obj.renderer.material.SetColor("_Color", new Color(colorShield.r * dist/100, colorShield.g * dist/100, colorShield.b * dist/100));
			yield return null;
		} 
	}
	/// <summary>
	/// Moves obj's vertical texture offset toward startY at 0.3 per second. For example, 0.3 down
	/// to 0.2 takes about 0.33 s. Each frame writes the previous value before stepping, so the last
	/// value written can lie one step past startY.
	/// </summary>
	public IEnumerator offsetObj(GameObject obj, float startY) {
		float d = obj.renderer.material.mainTextureOffset.y;
		// An offset already equal to startY gives dir = -1 and a loop condition that is false at
		// once, so nothing moves.
		int dir  = (d <= startY) ? -1 : 1;
		
		int temp = GLOBAL_HP;
		// Also ends when GLOBAL_HP changes, letting a newer HP change take over.
		while (dir * obj.renderer.material.mainTextureOffset.y > dir * startY) {
			if (temp != GLOBAL_HP) yield break;
			obj.renderer.material.mainTextureOffset = new Vector2(0, d);
			d -= dir * Time.deltaTime * .3f;
			yield return null;
		} 
	}
	public void disableText(GameObject obj) {
		obj.SetActiveRecursively(false);
	}
	/// <summary>
	/// Activates obj and raises its material alpha from 0 to 1 over about 1 s. It stops early once
	/// obj becomes inactive, for example after disableText.
	/// </summary>
	public IEnumerator enableText(GameObject obj) {
		obj.SetActiveRecursively(true);
		Color mColor = obj.renderer.material.GetColor("_Color");
		float alpha = 0;		
		
		while (alpha < 1) {
			if (!obj.active) yield break;
			obj.renderer.material.SetColor("_Color", new Color(mColor.r, mColor.g, mColor.b, alpha));
			alpha += 1 * Time.deltaTime;
			yield return null;
		}
	}
	/// <summary>
	/// While the ray object is active, shows buttons as DisplayRay.offset passes thresholds: Right
	/// at 0.3, Left at 0.6, Back and GetCoins at 0.7. The inactive checks start each reveal only
	/// once.
	/// </summary>
	public void readRay () {
		if (DisplayRay.gameObject.active) {
			if (DisplayRay.offset >= 0.6f && !Left.active) {
				StartCoroutine(openColor(Left));
			}
			if (DisplayRay.offset >= 0.3f && !Right.active) {
				StartCoroutine(openColor(Right));
			}
			if (DisplayRay.offset >= 0.7f && !Back.active) {
				StartCoroutine(openColor(Back));
			}
			if (DisplayRay.offset >= 0.7f && !GetCoins.active) {
				StartCoroutine(openColor(GetCoins));
			}
			if (DisplayRay.offset >= 0.2f) {
				// The fade is started only while alpha is exactly 1. setColorGui drops it below
				// 0.5 on its first frame, so the fade starts once.
				if (ScreenGui.color.a == 1) {
					StartCoroutine(setColorGui(ScreenGui));
				}
			}
		}
	}
	/// <summary>
	/// Puts the screen back to its first state on every re-entry: hides the navigation buttons,
	/// shows the opaque overlay, replays the ray and selects category 0, item 0. Preview objects,
	/// marks, parts, texts and indicators are then set from settings again, and the bike is
	/// rebuilt.
	/// </summary>
	public void setRay () {
		// Calls mImport.doNotDisplayModuleAVKO first; mImport is found in Start, so that must have
		// run.
		mImport.doNotDisplayModuleAVKO();
		// Hides only the buttons under targetButtons; readRay brings them back as the ray
		// advances.
		closeObjects(mButtons);

		ScreenGui.enabled = true;
		Color guiColor = ScreenGui.color;
		guiColor.a = 1;						
		ScreenGui.color = guiColor;
		
		DisplayRay.startRay();
		mSound.playRaySound();
		// The random ray or flash in Update waits 5 s after this replay.
		timeRand = Time.time + 5;
		
		index = 0;
		d = 0;
		
		item = 0;
		
		tempV = RotationU[index];
		Quaternion rotU = MotoPivot.rotation;
		rotU.eulerAngles = tempV;
		MotoPivot.rotation = rotU;
		
		Popup.SetActiveRecursively(false);

	  	 textTScale.text = "x" + IntToString(settings.TSCALE_COUNT);
	  	 textGhost.text = "x" + IntToString(settings.GHOST_COUNT);
	  	 textTRewind.text = "x" + IntToString(settings.TIMEREWIND_COUNT);
		
		// Button state for item [0][0] uses only codes 0 and 1; any other code leaves Buy, Sell
		// and Use as they were.
		if (IsValue(settings.buyObj[index][d], 0)) {
			Buy.active = true;
			Sell.active = false;
			Use.active = false;
			StartCoroutine(setColor(Buy));
		}
		else if (IsValue(settings.buyObj[index][d], 1)) {
			Buy.active = false;
			Sell.active = true;
			StartCoroutine(setColor(Sell));
			if (IsValue(settings.openObj[index][d], 1)) {
				Use.active = false;
			}
			else {
				Use.active = true;
				StartCoroutine(setColor(Use));
			}
		}

		// Every preview item is hidden and [0][0] reset to x = 0, undoing any slide still under
		// way from the last visit.
		for (int i = 0; i < objU.Length; i++) {
			for (int j = 0; j < objU[i].length; j++) {
				transU = (GameObject)objU[i][j];
				transU.SetActiveRecursively(false);
			}
		}
		
		transU = (GameObject)objU[index][d];
		transU.SetActiveRecursively(true);
		
		Vector3 transU_Vector = transU.transform.localPosition;
		transU_Vector.x = 0;
		transU.transform.localPosition = transU_Vector;
		
		
		for (int i = 0; i < objMark.Length; i++) {
			for (int j = 0; j < objMark[i].length; j++) {
				transMark = (GameObject)objMark[i][j];
				
				if (IsValue(settings.buyObj[i][j], 1)) {
					transMark.renderer.enabled = true;
				}
				else {
					transMark.renderer.enabled = false;
				}
			}
		}
		
		for (int i = 0; i < objM.Length; i++) {
			for (int j = 0; j < objM[i].length; j++) {
				transM = (GameObject)objM[i][j];
				transM.SetActiveRecursively(false);
			}
		}
		
		for (int j = 0; j < settings.openObj[index].length; j++) {
			if (IsValue(settings.openObj[index][j], 1)) {
				transM = (GameObject)objM[index][j];
				transM.SetActiveRecursively(true);
			}			
		}
		
		for (int i = 0; i < objE.length; i++) {
			transE = (GameObject)objE[i];
			transE.SetActiveRecursively(false);
		}

		for (int i = 0; i < objText.length; i++) {
			transText = (GameObject)objText[i];
			transText.SetActiveRecursively(false);
		}
		
		transText = (GameObject)objText[index];
		transText.SetActiveRecursively(true);
		
		for (int i = 0; i < objTextU.length; i++) {
			transTextU = (GameObject)objTextU[i];
			transTextU.SetActiveRecursively(false);
		}
		
		transTextU = (GameObject)objTextU[index];
		transTextU.SetActiveRecursively(true);
		
		for (int i = 0; i < objIndicator.length; i++) {
			transIndicator = (GameObject)objIndicator[i];
			transIndicator.SetActiveRecursively(false);
		}
		
		transIndicator = (GameObject)objIndicator[index];
		transIndicator.SetActiveRecursively(true);
		
		if (settings.ENGINE_MAX_SPEED[d + 1] < settings.MAX_SPEED) {
			UpgradeVALUE.SPEED = settings.ENGINE_MAX_SPEED[d + 1];
			UpgradeVALUE.SpeedMinus = settings.MAX_SPEED;
			UpgradeVALUE.SpeedPlus = 0;
		}
		else {
			UpgradeVALUE.SPEED = settings.MAX_SPEED;
			UpgradeVALUE.SpeedMinus = 0;
			UpgradeVALUE.SpeedPlus = settings.ENGINE_MAX_SPEED[d + 1];
		}
		
		// Rebuilds the bike after the equip flags have been applied again.
		CombineMoto();
	}
	/// <summary>
	/// Activates obj and raises alpha from 0 to 1 at 1.5 per second, then raises grey brightness
	/// from the current red value to 1 at the same rate, then lowers it to 0.5 at 1 per second.
	/// </summary>
	public IEnumerator openColor(GameObject obj) {
		obj.SetActiveRecursively(true);
	
		float fade = 0;
			
		Color startColor = obj.renderer.material.color;
			
		startColor.a = fade;
			
		obj.renderer.material.color = startColor;
		
		fade = 0;
		
		while (fade < 1) {
			fade += 1.5f * Time.deltaTime;
			Color fadeColor = obj.renderer.material.color;		
			fadeColor.a = fade;				
			obj.renderer.material.color = fadeColor;
			yield return null;
		}
		
		
		// The second stage starts from the material's red channel, so a brighter button spends
		// less time brightening.
		fade = obj.renderer.material.color.r;					
		while (fade < 1) {
			fade += 1.5f * Time.deltaTime;			
			obj.renderer.material.color = new Color(fade, fade, fade, 1);
			yield return null;
		}
		while (fade > 0.5f) {
			fade -= 1 * Time.deltaTime;			
			obj.renderer.material.color = new Color(fade, fade, fade, 1);
			yield return null;
		}
	}
	/// <summary>
	/// Pulses obj's grey level up to 1 at 1 per second, then back down to 0.5 at 0.3 per second.
	/// </summary>
	public IEnumerator setColor (GameObject obj) {
		float brightness = obj.renderer.material.color.r;
		while (brightness < 1) {
			// If Use loses input (its buttonRayMouse disabled) while pulsing, it is set to 0.5
			// grey and the pulse stops.
			if (obj == Use && Use.GetComponent<buttonRayMouse>().enabled == false) {
				obj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1);
				yield break;
			}
			brightness += 1 * Time.deltaTime;
			obj.renderer.material.color = new Color(brightness, brightness, brightness, 1);
			yield return null;
		}
		while (brightness > 0.5f) {
			if (obj == Use && Use.GetComponent<buttonRayMouse>().enabled == false) {
				obj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1);
				yield break;
			}
			brightness -= .3f * Time.deltaTime;			
			obj.renderer.material.color = new Color(brightness, brightness, brightness, 1);
			yield return null;
		}
	}
	/// <summary>
	/// Starts at alpha 0.5 and fades to 0 at 0.3 per second, about 1.7 s, then disables the
	/// overlay.
	/// </summary>
	public IEnumerator setColorGui (GUITexture gui) {
		float alpha = 0.5f;
		
		while (alpha > 0) {
			alpha -= .3f * Time.deltaTime;
			Color fadeColor = gui.color;
			fadeColor.a = alpha;
			gui.color = fadeColor;
			yield return null;
		}
		
		gui.enabled = false;
	}
	/// <summary>
	/// Deactivates each GameObject in the list; every element must be a GameObject or the cast
	/// fails.
	/// </summary>
	public void closeObjects (Array Obj) {
		GameObject objRay = null;
		for (int i = 0; i < Obj.length; i++) {
			objRay = (GameObject)Obj[i];
			objRay.active = false;
		}
	}
	/// <summary>
	/// Formats n with no decimals and replaces each digit 0 with the letter o; for example, 105
	/// becomes "1o5".
	/// </summary>
	public string IntToString (int n) {
		string formattedNumber = n.ToString("f0");
		
		formattedNumber = formattedNumber.Replace('0', 'o');

		return formattedNumber;
	}
	/// <summary>
	/// Recursive grouping: n = 1050 gives "1o5o", which is longer than three characters, so the
	/// result is IntToStringPoint(1) + "." + "o5o" = "1.o5o"; n = 1234567 gives "1.234.567".
	/// </summary>
	public string IntToStringPoint (int n) { //конвертирование числа в строку с разделителями
		string formattedNumber = n.ToString("f0");
		
		formattedNumber = formattedNumber.Replace('0', 'o');

		// The length test counts characters of the formatted text, including any minus sign.
		if (formattedNumber.Length > 3) {
		 	string thousands = IntToStringPoint (n / 1000);
 			string lastThree = formattedNumber.Substring (formattedNumber.Length - 3, 3);
 			formattedNumber = thousands + "." + lastThree;		
 		}
		return formattedNumber;
	}
	/// <summary>
	/// Turns off buttonRayMouse input on every element; each must carry that component.
	/// </summary>
	public void closeComponent (Array Obj) {
		GameObject objRay = null;
		for (int i = 0; i < Obj.length; i++) {
			objRay = (GameObject)Obj[i];
			objRay.GetComponent<buttonRayMouse>().enabled = false;
		}
	}
	/// <summary>
	/// Turns buttonRayMouse input back on for every element in the list.
	/// </summary>
	public void openComponent (Array Obj) {
		GameObject objRay = null;
		for (int i = 0; i < Obj.length; i++) {
			objRay = (GameObject)Obj[i];
			objRay.GetComponent<buttonRayMouse>().enabled = true;
		}
	}
	/// <summary>
	/// Clears the text, waits 0.1 s, then sets str, so each update blinks once; a later call can
	/// overwrite an earlier one while it waits.
	/// </summary>
	public IEnumerator setTextMesh(TextMesh transText, string str) {
		transText.text = string.Empty;
		yield return new WaitForSeconds(0.1f);
		transText.text = str;
	}
	/// <summary>
	/// Numeric comparison for the boxed entries of the settings arrays: null gives false, and int
	/// or double entries compare equal to number after conversion to double.
	/// </summary>
	private static bool IsValue(object value, int number) {
		return value != null && System.Convert.ToDouble(value) == number;
	}
}
