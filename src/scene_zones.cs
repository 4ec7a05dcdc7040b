/*
 * Drives a zone-selection menu: the zone objects under targetObj sit on a carousel of 22
 * precomputed slots, and the Left and Right buttons slide them so the chosen zone lands in slot
 * 11, the front, fully opaque and clickable. Start builds the slot tables and button references
 * once, then hides ThisScene. After that, OnEnable replays an entry each time: either a ray
 * animation during which readRay fades the buttons in, or a reward popup whose dismissal adds
 * coins and saves. Update polls buttonRayMouse flags every frame, consumes them by resetting them
 * to false, and calls offsetValue until index catches up with indexTemp. The static settings state
 * supplies which zones are open, their progress, their names and the remembered zone.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class scene_zones : MonoBehaviour
{
    /// <summary>
    /// Parent of the zone objects; child order defines zone numbers, which also index
    /// settings.OPEN_ZONE, PROGRESS_ZONE and NAME_ZONE. Start reads the first three children
    /// directly, so it needs at least three.
    /// </summary>
    public Transform targetObj;

    /// <summary>
    /// Zone GameObjects in targetObj child order; zone j is drawn at carousel slot j + 11 - index.
    /// </summary>
    private Array ZonesObj;

    /// <summary>
    /// Scratch reference reused by several methods; every use assigns it before reading it.
    /// </summary>
    private GameObject trans;

    private GameObject transT;

    private GameObject transDisable;

    private GameObject transEnable;

    private float speed = 5;

    /// <summary>
    /// Zone the carousel resets to, copied from settings.INDEX_ZONE in Start and setRay;
    /// setRayPopup reuses it without reading settings again.
    /// </summary>
    private int StartIndex;

    /// <summary>
    /// Zone the carousel last settled on. While it differs from indexTemp, Update calls offsetValue
    /// each frame, and offsetValue sets it to indexTemp once the slide ends.
    /// </summary>
    private int index = -1;

    /// <summary>
    /// Zone picked with Left/Right, the target of the current slide; the labels, Play and the
    /// front-zone click all use it, even mid-slide.
    /// </summary>
    private int indexTemp = 1;

    /// <summary>
    /// Number of zones; Right stops at Count - 1.
    /// </summary>
    private int Count;

    /// <summary>
    /// Local positions for slots 0..21, with slot 11 at the front. Because zone j uses slot j + 11
    /// - index, every zone has a slot only while index ≤ 11 and Count - index ≤ 11.
    /// </summary>
    private Vector3[] PositionV;

    private Quaternion[] RotationV;

    /// <summary>
    /// Target alpha per slot: 1 at the front, then 0.6, 0.3 and 0.1 on each side, 0 beyond.
    /// </summary>
    private float[] AlphaV;

    private bool[] goEnable;

    public AnimationRay DisplayRay;

    private GameObject Left;

    private GameObject Right;

    private GameObject Play;

    private GameObject Upgrade;

    private GameObject HelpZone;

    private GameObject Back;

    public Transform targetButtons;

    private Array mButtons;

    /// <summary>
    /// Time after which the next idle effect (ray replay or button flash) may run.
    /// </summary>
    private float timeRand;

    private int indRand;

    public GameObject Popup;

    /// <summary>
    /// True while the coin-reward popup is shown; idle effects are suppressed and a click or Escape
    /// dismisses it.
    /// </summary>
    private bool isPopup;

    private TextMesh textValueItem;

    private TextMesh TextProgress;

    private TextMesh TextStage;

    private string StrTemp;

    /// <summary>
    /// Last indexTemp the stage and progress labels were written for, so Update rewrites them only
    /// when the selection changes.
    /// </summary>
    private int tempStage;

    public GUITexture ScreenGui;

    public GameObject ThisScene;

    public GameObject MainScene;

    public GameObject HelpScene;

    public GameObject UpgradeScene;

    public Material MaterialLock;

    private Sound mSound;

    private label_screen LoadingScene;

    private bool isStart;

    public Camera Camera_3;

    /// <summary>
    /// Earliest time Left/Right may act again, giving a 0.1 s debounce.
    /// </summary>
    private float timeSave;

    private ImportCs mImport;

    /// <summary>
    /// Runs once as a coroutine: gathers buttons and zones, builds the slot tables, places the
    /// zones around settings.INDEX_ZONE and covers the screen with an opaque overlay. After 0.1 s
    /// it sets settings.LOAD_MENU[3] and isStart, then hides the popup and ThisScene.
    /// </summary>
    public virtual System.Collections.IEnumerator Start()
    {
        mImport = FindObjectOfType(typeof(ImportCs)) as ImportCs;
        mButtons = new Array();
        // Every child goes into mButtons, so idle flashes and closeObjects cover all of them; the
        // six named ones also get fields that Update dereferences every frame, so each of those
        // names must exist.
        foreach (Transform child in targetButtons.transform)
        {
            mButtons.Add(child.gameObject);
            if (child.name == "zmLeft")
            {
                this.Left = child.gameObject;
            }
            else if (child.name == "zmRight")
            {
                this.Right = child.gameObject;
            }
            else if (child.name == "zmPlay")
            {
                this.Play = child.gameObject;
            }
            else if (child.name == "zmUpgrade")
            {
                this.Upgrade = child.gameObject;
            }
            else if (child.name == "zmHelp")
            {
                this.HelpZone = child.gameObject;
            }
            else if (child.name == "zmBack")
            {
                this.Back = child.gameObject;
            }
        }

        TextProgress = (TextMesh)GameObject.Find("text_Progress").GetComponent(typeof(TextMesh));
        TextStage = (TextMesh)GameObject.Find("text_Stage").GetComponent(typeof(TextMesh));
        mSound = FindObjectOfType(typeof(Sound)) as Sound;
        LoadingScene = FindObjectOfType(typeof(label_screen)) as label_screen;
        Count = targetObj.childCount;
        ZonesObj = new Array();
        foreach (Transform child in targetObj.transform)
        {
            ZonesObj.Add(child.gameObject);
        }

        // Zones 0, 1 and 2 as laid out in the scene become slots 10, 11 and 12, so the scene
        // layout must show zone 1 at the front.
        PositionV = new Vector3[22];
        RotationV = new Quaternion[22];
        AlphaV = new float[22];
        goEnable = new bool[Count];
        trans = (GameObject)ZonesObj[0];
        PositionV[10] = trans.transform.localPosition;
        RotationV[10] = trans.transform.localRotation;
        trans = (GameObject)ZonesObj[1];
        PositionV[11] = trans.transform.localPosition;
        RotationV[11] = trans.transform.localRotation;
        trans = (GameObject)ZonesObj[2];
        PositionV[12] = trans.transform.localPosition;
        RotationV[12] = trans.transform.localRotation;
        // Alpha falls off symmetrically around slot 11; the two loops below zero out slots 0..7
        // and 15..21.
        AlphaV[11] = 1;
        AlphaV[8] = 0.1f;
        AlphaV[14] = 0.1f;
        AlphaV[9] = 0.3f;
        AlphaV[13] = 0.3f;
        AlphaV[10] = 0.6f;
        AlphaV[12] = 0.6f;
        for (var i = 7; i >= 0; i += -1)
        {
            AlphaV[i] = 0;
        }

        for (var j = 15; j < 22; j += 1)
        {
            AlphaV[j] = 0;
        }

        trans = (GameObject)ZonesObj[0];
        // Slots 9 down to 0 continue the line behind zone 0, each one step of 0.3 along zone 0's
        // local z axis further back: slot 9 is slot 10 minus one step, slot 8 is slot 10 minus
        // two. All of them share zone 0's rotation.
        for (var i = 9; i >= 0; i += -1)
        {
            PositionV[i] = PositionV[i + 1] - trans.transform.TransformDirection(0, 0, 0.3f);
            RotationV[i] = trans.transform.localRotation;
        }

        trans = (GameObject)ZonesObj[2];
        // Slots 13..21 extend past zone 2 the same way, using zone 2's axis and rotation.
        for (var i = 13; i < 22; i += 1)
        {
            PositionV[i] = PositionV[i - 1] - trans.transform.TransformDirection(0, 0, 0.3f);
            RotationV[i] = trans.transform.localRotation;
        }

        // Places the zones with the remembered zone at slot 11.
        StartIndex = settings.INDEX_ZONE;
        index = indexTemp = StartIndex;
        setZonesObj(index);
        // The overlay starts fully opaque and sized to the whole screen through pixelInset;
        // setColorGui later fades it, started by readRay only while its alpha is exactly 1.
        ScreenGui.enabled = true;
        ScreenGui.gameObject.transform.position = Vector3.zero;
        ScreenGui.gameObject.transform.localScale = Vector3.zero;
        var color = ScreenGui.color;
        color.a = 1;
        ScreenGui.color = color;
        ScreenGui.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        // isStart is set only after this wait, so OnEnable skips the entry sequence until
        // initialisation has finished.
        yield return new WaitForSeconds(0.1f);
        settings.LOAD_MENU[3] = 1;
        isStart = true;
        Popup.SetActiveRecursively(false);
        ThisScene.SetActiveRecursively(false);
    }

    public virtual void OnEnable()
    {
        // After Start, every re-enable runs the entry. With no pending reward it plays the ray
        // intro; otherwise it shows the popup with Camera_3 off, and the coins stay in COINS_PLUS
        // until Update handles the dismissal.
        if (isStart && settings.IS_LOADET)
        {
            isPopup = false;
            Popup.SetActiveRecursively(false);
            if (settings.COINS_PLUS == 0)
            {
                setRay();
            }
            else
            {
                setRayPopup();
                isPopup = true;
                Popup.SetActiveRecursively(true);
                Camera_3.enabled = false;
                // The popup needs at least two TextMesh children: the first gets the heading, the
                // second the amount, e.g. COINS_PLUS 1500 shows "Get 1.5oo coins.".
                var objects = Popup.GetComponentsInChildren(typeof(TextMesh));
                if (objects != null)
                {
                    textValueItem = (TextMesh)objects[0];
                    textValueItem.text = "Zone completed.";
                    textValueItem = (TextMesh)objects[1];
                    textValueItem.text = "Get " + IntToString(settings.COINS_PLUS) + " coins.";
                }
            }
        }
    }

    public virtual void Update()
    {
        // At most every 5 seconds, outside the popup: Random.Range(0, 10) returns 0..9, so 5..9
        // (half the draws) replays the ray, and 0..4 flashes one button chosen from all of
        // mButtons.
        if (!isPopup && settings.IS_LOADET && !(Time.time < timeRand))
        {
            if (UnityEngine.Random.Range(0, 10) > 4)
            {
                this.DisplayRay.gameObject.active = true;
                this.DisplayRay.startRay();
                mSound.playRaySound();
            }
            else
            {
                indRand = UnityEngine.Random.Range(0, mButtons.length);
                StartCoroutine_Auto(setColor((GameObject)mButtons[indRand]));
            }

            timeRand = Time.time + 5;
        }

        // readRay runs every frame so the buttons appear as the ray advances.
        readRay();
        if (tempStage != indexTemp)
        {
            // Progress is shown only for zones strictly between the first and last. With 5 zones,
            // zones 1..3 show "progress: N%", or "Completed" at 100 or more, while zones 0 and 4
            // show an empty line.
            if (indexTemp > 0 && indexTemp < ZonesObj.length - 1)
            {
                if (settings.PROGRESS_ZONE[indexTemp] < 100)
                {
                    StrTemp = IntToString(settings.PROGRESS_ZONE[indexTemp]);
                    TextProgress.text = "progress: " + StrTemp + "%";
                }
                else
                {
                    StrTemp = "Completed";
                    TextProgress.text = StrTemp;
                }
            }
            else
            {
                TextProgress.text = string.Empty;
            }

            StrTemp = settings.NAME_ZONE[indexTemp];
            TextStage.text = StrTemp;
            tempStage = indexTemp;
        }

        // Dismissing the popup credits COINS_PLUS, clears it, restores Camera_3, plays the ray
        // intro and saves; the Escape branch below repeats the same steps.
        if (isPopup && Input.GetMouseButtonUp(0))
        {
            isPopup = false;
            settings.COINS += settings.COINS_PLUS;
            settings.COINS_PLUS = 0;
            Popup.SetActiveRecursively(false);
            Camera_3.enabled = true;
            setRay();
            settings.saveData();
        }

        // Without a popup, Escape leaves for MainScene through LoadingScene.
        if (Input.GetKeyDown(KeyCode.Escape) && settings.IS_LOADET)
        {
            if (isPopup)
            {
                isPopup = false;
                settings.COINS += settings.COINS_PLUS;
                settings.COINS_PLUS = 0;
                Popup.SetActiveRecursively(false);
                Camera_3.enabled = true;
                setRay();
                settings.saveData();
            }
            else
            {
                mSound.playButtonSound(1);
                LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, MainScene));
            }
        }

        // The stateUp flag is consumed before the debounce check. Inside the 0.1 s window, the
        // return skips the rest of Update for this frame, including the other buttons and
        // offsetValue.
        if (((buttonRayMouse)Left.GetComponent(typeof(buttonRayMouse))).stateUp)
        {
            ((buttonRayMouse)Left.GetComponent(typeof(buttonRayMouse))).stateUp = false;
            if (!(Time.time >= timeSave))
            {
                return;
            }

            timeSave = Time.time + 0.1f;
            mSound.playButtonSound(1);
            // index takes the old target so that offsetValue slides away from it. The old front
            // zone loses its click and children until offsetValue re-enables the new front. At
            // zone 0 the press only plays the sound.
            if (indexTemp - 1 >= 0)
            {
                index = indexTemp;
                indexTemp += -1;
                trans = (GameObject)ZonesObj[index];
                ((buttonRayMouse)trans.GetComponent(typeof(buttonRayMouse))).enabled = false;
                foreach (Transform child in trans.transform)
                {
                    child.gameObject.active = false;
                }
            }
        }

        if (((buttonRayMouse)Right.GetComponent(typeof(buttonRayMouse))).stateUp)
        {
            ((buttonRayMouse)Right.GetComponent(typeof(buttonRayMouse))).stateUp = false;
            if (!(Time.time >= timeSave))
            {
                return;
            }

            timeSave = Time.time + 0.1f;
            mSound.playButtonSound(1);
            // Mirror of Left, bounded by Count - 1.
            if (indexTemp + 1 < Count)
            {
                index = indexTemp;
                indexTemp += 1;
                trans = (GameObject)ZonesObj[index];
                ((buttonRayMouse)trans.GetComponent(typeof(buttonRayMouse))).enabled = false;
                foreach (Transform child in trans.transform)
                {
                    child.gameObject.active = false;
                }
            }
        }

        // The slide advances one step per frame until offsetValue makes index equal indexTemp.
        if (this.index != indexTemp)
        {
            offsetValue();
        }

        // Play acts on press and the front-zone click acts on release; both start indexTemp, even
        // mid-slide.
        if (((buttonRayMouse)Play.GetComponent(typeof(buttonRayMouse))).stateDown)
        {
            ((buttonRayMouse)Play.GetComponent(typeof(buttonRayMouse))).stateDown = false;
            mSound.playButtonSound(1);
            startZone(indexTemp);
        }

        trans = (GameObject)ZonesObj[indexTemp];
        if (((buttonRayMouse)trans.GetComponent(typeof(buttonRayMouse))).stateUp)
        {
            ((buttonRayMouse)trans.GetComponent(typeof(buttonRayMouse))).stateUp = false;
            mSound.playButtonSound(1);
            startZone(indexTemp);
        }

        // Upgrade, Help and Back hand the scene switch to LoadingScene, passing ThisScene as the
        // scene to leave.
        if (((buttonRayMouse)Upgrade.GetComponent(typeof(buttonRayMouse))).stateDown)
        {
            ((buttonRayMouse)Upgrade.GetComponent(typeof(buttonRayMouse))).stateDown = false;
            mSound.playButtonSound(1);
            LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, UpgradeScene));
        }

        if (((buttonRayMouse)HelpZone.GetComponent(typeof(buttonRayMouse))).stateUp)
        {
            ((buttonRayMouse)HelpZone.GetComponent(typeof(buttonRayMouse))).stateUp = false;
            mSound.playButtonSound(1);
            LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, HelpScene));
        }

        if (((buttonRayMouse)Back.GetComponent(typeof(buttonRayMouse))).stateUp)
        {
            ((buttonRayMouse)Back.GetComponent(typeof(buttonRayMouse))).stateUp = false;
            mSound.playButtonSound(1);
            LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, MainScene));
        }
    }

    /// <summary>
    /// Advances the slide from index to indexTemp by one frame. Zones on the side being left lerp
    /// first. Once any of them is within 0.07 of its slot, offsetTemp becomes 7 and the other group
    /// starts moving; with offsetTemp 0 that group's lerp factor is zero, so it waits. Alpha lerps
    /// at twice the position rate.
    /// </summary>
    public virtual void offsetValue()
    {
        if (index != indexTemp)
        {
            var speed = 0f;
            var offsetTemp = 0f;
            // This local shadows the field. A rate of 7 covers 7 × deltaTime of the remaining gap
            // per frame, about 12% at 60 fps.
            speed = 7;
            offsetTemp = 0;
            // Moving from zone 2 to 3, zones 0..2 head to slots 8..10 (zone 2 leaves the front),
            // then zones 3 onward follow, with zone 3 ending in slot 11.
            if (indexTemp > index)
            {
                for (var i = 0; i < indexTemp; i += 1)
                {
                    trans = (GameObject)ZonesObj[i];
                    trans.transform.position = Vector3.Lerp(trans.transform.position, PositionV[i + 11 - indexTemp], speed * Time.deltaTime);
                    trans.transform.rotation = Quaternion.Lerp(trans.transform.rotation, RotationV[i + 11 - indexTemp], speed * Time.deltaTime);
                    trans.renderer.material.color = Color.Lerp(trans.renderer.material.color, new Color(trans.renderer.material.color.r, trans.renderer.material.color.g, trans.renderer.material.color.b, AlphaV[i + 11 - indexTemp]), speed * 2 * Time.deltaTime);
                    if (Vector3.Distance(trans.transform.position, PositionV[i + 11 - indexTemp]) < 0.07f)
                    {
                        offsetTemp = 7;
                    }
                }

                for (var i = indexTemp; i < ZonesObj.length; i += 1)
                {
                    trans = (GameObject)ZonesObj[i];
                    trans.transform.position = Vector3.Lerp(trans.transform.position, PositionV[i + 11 - indexTemp], offsetTemp * Time.deltaTime);
                    trans.transform.rotation = Quaternion.Lerp(trans.transform.rotation, RotationV[i + 11 - indexTemp], offsetTemp * Time.deltaTime);
                    trans.renderer.material.color = Color.Lerp(trans.renderer.material.color, new Color(trans.renderer.material.color.r, trans.renderer.material.color.g, trans.renderer.material.color.b, AlphaV[i + 11 - indexTemp]), offsetTemp * 2 * Time.deltaTime);
                    // Lerping only approaches the slot, so at 0.001 the slide is ended by hand:
                    // the new front zone gets its click and children, and every zone snaps to its
                    // exact slot and alpha.
                    if (Vector3.Distance(trans.transform.position, PositionV[i + 11 - indexTemp]) < 0.001f)
                    {
                        index = indexTemp;
                        transT = (GameObject)ZonesObj[index];
                        ((buttonRayMouse)transT.GetComponent(typeof(buttonRayMouse))).enabled = true;
                        foreach (Transform child in transT.transform)
                        {
                            child.gameObject.active = true;
                        }

                        for (var j = 0; j < ZonesObj.length; j += 1)
                        {
                            var goObj = (GameObject)ZonesObj[j];
                            goObj.transform.localPosition = PositionV[j + 11 - index];
                            goObj.transform.localRotation = RotationV[j + 11 - index];
                            var alpha = AlphaV[j + 11 - index];
                            var color = goObj.renderer.material.color;
                            color.a = alpha;
                            goObj.renderer.material.color = color;
                        }

                        return;
                    }
                }
            }
            else if (indexTemp < index)
            {
                // Moving left mirrors this: zones above indexTemp move first, then indexTemp and
                // the zones below it.
                for (var i = ZonesObj.length - 1; i > indexTemp; i += -1)
                {
                    trans = (GameObject)ZonesObj[i];
                    trans.transform.position = Vector3.Lerp(trans.transform.position, PositionV[i + 11 - indexTemp], speed * Time.deltaTime);
                    trans.transform.rotation = Quaternion.Lerp(trans.transform.rotation, RotationV[i + 11 - indexTemp], speed * Time.deltaTime);
                    trans.renderer.material.color = Color.Lerp(trans.renderer.material.color, new Color(trans.renderer.material.color.r, trans.renderer.material.color.g, trans.renderer.material.color.b, AlphaV[i + 11 - indexTemp]), speed * 2 * Time.deltaTime);
                    if (Vector3.Distance(trans.transform.position, PositionV[i + 11 - indexTemp]) < 0.07f)
                    {
                        offsetTemp = 7;
                    }
                }

                for (var i = indexTemp; i >= 0; i += -1)
                {
                    trans = (GameObject)ZonesObj[i];
                    trans.transform.position = Vector3.Lerp(trans.transform.position, PositionV[i + 11 - indexTemp], offsetTemp * Time.deltaTime);
                    trans.transform.rotation = Quaternion.Lerp(trans.transform.rotation, RotationV[i + 11 - indexTemp], offsetTemp * Time.deltaTime);
                    trans.renderer.material.color = Color.Lerp(trans.renderer.material.color, new Color(trans.renderer.material.color.r, trans.renderer.material.color.g, trans.renderer.material.color.b, AlphaV[i + 11 - indexTemp]), offsetTemp * 2 * Time.deltaTime);
                    if (Vector3.Distance(trans.transform.position, PositionV[i + 11 - indexTemp]) < 0.001f)
                    {
                        index = indexTemp;
                        transT = (GameObject)ZonesObj[index];
                        ((buttonRayMouse)transT.GetComponent(typeof(buttonRayMouse))).enabled = true;
                        foreach (Transform child in transT.transform)
                        {
                            child.gameObject.active = true;
                        }

                        for (var j = 0; j < ZonesObj.length; j += 1)
                        {
                            var goObj = (GameObject)ZonesObj[j];
                            goObj.transform.localPosition = PositionV[j + 11 - index];
                            goObj.transform.localRotation = RotationV[j + 11 - index];
                            var alpha = AlphaV[j + 11 - index];
                            var color = goObj.renderer.material.color;
                            color.a = alpha;
                            goObj.renderer.material.color = color;
                        }

                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A zone that is not open returns at once. Zones 0 to 4 stop the background sound, record the
    /// zone in settings and load its scene; open zones above 4 do nothing further.
    /// </summary>
    public virtual void startZone(int numberZone)
    {
        if (!settings.OPEN_ZONE[numberZone])
        {
            return;
        }

        var numberZoneV = numberZone;
        // Zone 0 loads the tutorial and unlocks zone 1. INDEX_ZONE toggles: 0 becomes 1, and any
        // other value becomes 0.
        if (numberZoneV == 0)
        {
            mSound.stopSoundFon();
            settings.ZONE_N = 0;
            if (settings.INDEX_ZONE == 0)
            {
                settings.INDEX_ZONE = 1;
            }
            else
            {
                settings.INDEX_ZONE = 0;
            }

            settings.OPEN_ZONE[1] = true;
            LoadingScene.StartCoroutine_Auto(LoadingScene.SceneGameLoad(ThisScene, "tutorial_scene", 0));
        }
        else if (numberZoneV == 1)
        {
            mSound.stopSoundFon();
            settings.ZONE_N = 1;
            settings.INDEX_ZONE = 1;
            LoadingScene.StartCoroutine_Auto(LoadingScene.SceneGameLoad(ThisScene, "zone_1", 0));
        }
        else if (numberZoneV == 2)
        {
            mSound.stopSoundFon();
            settings.ZONE_N = 2;
            settings.INDEX_ZONE = 2;
            LoadingScene.StartCoroutine_Auto(LoadingScene.SceneGameLoad(ThisScene, "zone_2", 0));
        }
        else if (numberZoneV == 3)
        {
            mSound.stopSoundFon();
            settings.ZONE_N = 3;
            settings.INDEX_ZONE = 3;
            LoadingScene.StartCoroutine_Auto(LoadingScene.SceneGameLoad(ThisScene, "zone_3", 0));
        }
        else if (numberZoneV == 4)
        {
            mSound.stopSoundFon();
            settings.ZONE_N = 4;
            settings.INDEX_ZONE = 4;
            LoadingScene.StartCoroutine_Auto(LoadingScene.SceneGameLoad(ThisScene, "zone_4", 0));
        }
    }

    /// <summary>
    /// While the ray is active, each button fades in once DisplayRay.offset reaches its threshold:
    /// 0.3 for Right and Play, 0.35 Help, 0.4 Upgrade, 0.6 Left, 0.7 Back. openColor activates its
    /// object in the step StartCoroutine runs at once, so the active checks start each fade a
    /// single time.
    /// </summary>
    public virtual void readRay()
    {
        if (DisplayRay.gameObject.active)
        {
            if (DisplayRay.offset >= 0.6f)
            {
                if (!Left.active)
                {
                    StartCoroutine_Auto(openColor(Left));
                }
            }

            if (DisplayRay.offset >= 0.3f)
            {
                if (!Right.active)
                {
                    StartCoroutine_Auto(openColor(Right));
                }
            }

            if (DisplayRay.offset >= 0.3f)
            {
                if (!Play.active)
                {
                    StartCoroutine_Auto(openColor(Play));
                }
            }

            if (DisplayRay.offset >= 0.4f)
            {
                if (!Upgrade.active)
                {
                    StartCoroutine_Auto(openColor(Upgrade));
                }
            }

            if (DisplayRay.offset >= 0.35f)
            {
                if (!HelpZone.active)
                {
                    StartCoroutine_Auto(openColor(HelpZone));
                }
            }

            if (DisplayRay.offset >= 0.7f)
            {
                if (!Back.active)
                {
                    StartCoroutine_Auto(openColor(Back));
                }
            }

            // setColorGui lowers alpha below 1 in its first step, so this check starts the overlay
            // fade only once.
            if (DisplayRay.offset >= 0.2f)
            {
                if (ScreenGui.color.a == 1)
                {
                    StartCoroutine_Auto(setColorGui(ScreenGui));
                }
            }
        }
    }

    /// <summary>
    /// Resets the menu for the ray intro: the carousel returns to settings.INDEX_ZONE, all buttons
    /// are hidden so readRay can fade them in again, and the overlay turns opaque. The idle timer
    /// is pushed 5 s ahead.
    /// </summary>
    public virtual void setRay()
    {
        mImport.doNotDisplayModuleAVKO();
        StartIndex = settings.INDEX_ZONE;
        index = indexTemp = StartIndex;
        setZonesObj(index);
        closeObjects(mButtons);
        ScreenGui.enabled = true;
        var color = ScreenGui.color;
        color.a = 1;
        ScreenGui.color = color;
        DisplayRay.startRay();
        mSound.playRaySound();
        timeRand = Time.time + 5;
    }

    /// <summary>
    /// Popup variant of setRay: same reset from StartIndex, but with no ray, and the overlay fade
    /// starts right away.
    /// </summary>
    public virtual void setRayPopup()
    {
        index = indexTemp = StartIndex;
        setZonesObj(index);
        closeObjects(mButtons);
        ScreenGui.enabled = true;
        var color = ScreenGui.color;
        color.a = 1;
        ScreenGui.color = color;
        StartCoroutine_Auto(setColorGui(ScreenGui));
    }

    /// <summary>
    /// Fades obj in over about 0.67 s, alpha 0 to 1 at 1.5 per second. It then brightens the gray
    /// level from the current red to 1 at 1.5 per second and lowers it back to about 0.5 at 1 per
    /// second.
    /// </summary>
    public virtual System.Collections.IEnumerator openColor(GameObject obj)
    {
        obj.SetActiveRecursively(true);
        var color = obj.renderer.material.color;
        color.a = 0;
        obj.renderer.material.color = color;
        var i = 0f;
        while (i < 1)
        {
            i += 1.5f * Time.deltaTime;
            var alpha = i;
            var color2 = obj.renderer.material.color;
            color2.a = alpha;
            obj.renderer.material.color = color2;
            yield return null;
        }

        i = obj.renderer.material.color.r;
        while (i < 1)
        {
            i += 1.5f * Time.deltaTime;
            obj.renderer.material.color = new Color(i, i, i, 1);
            yield return null;
        }

        while (i > 0.5f)
        {
            i += -1 * Time.deltaTime;
            obj.renderer.material.color = new Color(i, i, i, 1);
            yield return null;
        }
    }

    /// <summary>
    /// Idle flash: the gray level rises from the current red to 1 at 1 per second, then falls to
    /// 0.5 at 0.3 per second. Starting from 0.5 that is 0.5 s up and about 1.7 s down, with alpha
    /// held at 1.
    /// </summary>
    public virtual System.Collections.IEnumerator setColor(GameObject obj)
    {
        var i = obj.renderer.material.color.r;
        while (i < 1)
        {
            i += 1 * Time.deltaTime;
            obj.renderer.material.color = new Color(i, i, i, 1);
            yield return null;
        }

        while (i > 0.5f)
        {
            i += -0.3f * Time.deltaTime;
            obj.renderer.material.color = new Color(i, i, i, 1);
            yield return null;
        }
    }

    /// <summary>
    /// Alpha jumps to 0.5, then falls at 0.3 per second for about 1.7 s, after which the GUITexture
    /// is disabled.
    /// </summary>
    public virtual System.Collections.IEnumerator setColorGui(GUITexture gui)
    {
        var i = 0.5f;
        while (i > 0)
        {
            i += -0.3f * Time.deltaTime;
            var alpha = i;
            var color = gui.color;
            color.a = alpha;
            gui.color = color;
            yield return null;
        }

        gui.enabled = false;
    }

    /// <summary>
    /// Deactivates every entry; each entry must be a GameObject or the cast throws.
    /// </summary>
    public virtual void closeObjects(Array Obj)
    {
        var goObj = default(GameObject);
        for (var i = 0; i < Obj.length; i += 1)
        {
            goObj = (GameObject)Obj[i];
            goObj.active = false;
        }
    }

    /// <summary>
    /// Activates every entry, with the same GameObject requirement.
    /// </summary>
    public virtual void openObjects(Array Obj)
    {
        var goObj = default(GameObject);
        for (var i = 0; i < Obj.length; i += 1)
        {
            goObj = (GameObject)Obj[i];
            goObj.active = true;
        }
    }

    /// <summary>
    /// Snaps the carousel with zone ind at the front. Every zone is activated with its children
    /// hidden, locked zones get MaterialLock, and each zone goes to slot j + 11 - ind with that
    /// slot's alpha and its click disabled. Then only the front zone gets its click and children
    /// back, and the labels are rewritten.
    /// </summary>
    public virtual void setZonesObj(int ind)
    {
        var k = 0;
        while (k < ZonesObj.length)
        {
            trans = (GameObject)ZonesObj[k];
            trans.active = true;
            if (!settings.OPEN_ZONE[k])
            {
                trans.renderer.material = MaterialLock;
            }

            foreach (Transform child in trans.transform)
            {
                transT = child.gameObject;
                transT.active = false;
            }

            k += 1;
        }

        // With ind 2, zone 0 lands in slot 9 at alpha 0.3 and zone 4 in slot 13 at alpha 0.3.
        for (var j = 0; j < ZonesObj.length; j += 1)
        {
            trans = (GameObject)ZonesObj[j];
            trans.transform.localPosition = PositionV[j + 11 - ind];
            trans.transform.localRotation = RotationV[j + 11 - ind];
            var alpha = AlphaV[j + 11 - ind];
            var color = trans.renderer.material.color;
            color.a = alpha;
            trans.renderer.material.color = color;
            ((buttonRayMouse)trans.GetComponent(typeof(buttonRayMouse))).enabled = false;
        }

        trans = (GameObject)ZonesObj[ind];
        ((buttonRayMouse)trans.GetComponent(typeof(buttonRayMouse))).enabled = true;
        foreach (Transform child in trans.transform)
        {
            transT = child.gameObject;
            transT.active = true;
        }

        if (ind > 0 && ind < ZonesObj.length - 1)
        {
            if (settings.PROGRESS_ZONE[indexTemp] < 100)
            {
                StrTemp = IntToString(settings.PROGRESS_ZONE[ind]);
                TextProgress.text = "progress: " + StrTemp + "%";
            }
            else
            {
                StrTemp = "Completed";
                TextProgress.text = StrTemp;
            }
        }
        else
        {
            TextProgress.text = string.Empty;
        }

        StrTemp = settings.NAME_ZONE[ind];
        TextStage.text = StrTemp;
    }

    /// <summary>
    /// Writes n with no decimals and replaces every 0 with the letter o. A lone nonzero digit gets
    /// a leading o, and anything longer than three characters gets a dot before the last three.
    /// Examples: 7 → "o7", 0 → "o", 100 → "1oo", 1500 → "1.5oo", 1234567 → "1234.567" (only one
    /// dot).
    /// </summary>
    public virtual string IntToString(int n)
    {
        var text = default(string);
        text = n.ToString("f0");
        text = text.Replace("0", "o");
        if (text.Length == 1 && text != "o")
        {
            text = "o" + text;
        }
        else if (text.Length > 3)
        {
            var thousands = text.Substring(0, text.Length - 3);
            var lastThree = text.Substring(text.Length - 3, 3);
            text = thousands + "." + lastThree;
        }

        return text;
    }

    public virtual void Main()
    {
    }
}
