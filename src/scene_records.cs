/*
 * Runs a records screen that shows eight rows of three score columns, cycles through zones and
 * pages through results. Start gathers the button and text children, finds the Sound, label_screen
 * and ImportCs objects, makes the full-screen overlay opaque, and then deactivates ThisScene. Each
 * later enable calls setRay, which asks mImport for scores or a TOS prompt, hides the buttons and
 * starts DisplayRay. readRay then fades the buttons in as the ray advances. Update turns each
 * button's stateUp flag into an action, and setScore and resetScoreRank write the rows through a
 * shared cursor (indexText, indexI) and a highlight index (indexRank).
 */
using System;
using UnityScript.Lang;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class scene_records : MonoBehaviour
{
    /// <summary>
    /// Its offset decides when readRay reveals each button, and both Update and setRay restart it.
    /// </summary>
    public AnimationRay DisplayRay;
    /// <summary>
    /// Back through Down are set in Start only from children named imBack, imMe, imTop, imLeft,
    /// imRight, imUp and imDown; Update and readRay use all seven every frame.
    /// </summary>
    private GameObject Back;
    private GameObject Me;
    private GameObject Top;
    private GameObject Left;
    private GameObject Right;
    private GameObject Up;
    private GameObject Down;
    public Transform targetButtons;
    public Transform targetTextN;
    public Transform targetTextP;
    public Transform targetTextS;
    public TextMesh textZone;
    /// <summary>
    /// Each text array holds one column, and rows are indexed 0 to 7. setScore wraps at 8, so each
    /// column needs at least eight children.
    /// </summary>
    private UnityScript.Lang.Array mButtons;
    private UnityScript.Lang.Array mTextN;
    private UnityScript.Lang.Array mTextP;
    private UnityScript.Lang.Array mTextS;
    /// <summary>
    /// index picks the random button to flash; indexText and indexI are the row and column where
    /// setScore writes next.
    /// </summary>
    private int index;
    private int indexText;
    private int indexI;
    /// <summary>
    /// indexMode is the current zone, from 0 to ZONE_COUNT-1. indexRank is the highlighted row, and
    /// 8 means no row is highlighted.
    /// </summary>
    private int indexMode;
    private int indexRank = 8;
    private GameObject trans;
    /// <summary>
    /// Time.time at which Update next fires its random ray or button flash.
    /// </summary>
    private float timeRand;
    public GameObject MainScene;
    public GameObject ThisScene;
    public GUITexture ScreenGui;
    private TextMesh textTemp;
    private GameObject NewScene;
    private Sound mSound;
    private label_screen LoadingScene;
    /// <summary>
    /// Set only at the end of Start, so an OnEnable that runs before setup has finished skips
    /// setRay.
    /// </summary>
    private bool isStart;
    private ImportCs mImport;
    public virtual System.Collections.IEnumerator Start()
    {
        index = 0;
        mButtons = new UnityScript.Lang.Array();
        // Every child becomes a button in mButtons, and any child with one of the seven names is
        // also stored in its own field.
        foreach (Transform child in targetButtons.transform)
        {
            mButtons.Add(child.gameObject);
            if (child.name == "imBack")
            {
                Back = child.gameObject;
            }
            if (child.name == "imMe")
            {
                Me = child.gameObject;
            }
            if (child.name == "imTop")
            {
                Top = child.gameObject;
            }
            if (child.name == "imLeft")
            {
                Left = child.gameObject;
            }
            if (child.name == "imRight")
            {
                Right = child.gameObject;
            }
            if (child.name == "imUp")
            {
                Up = child.gameObject;
            }
            if (child.name == "imDown")
            {
                Down = child.gameObject;
            }
        }
        mTextN = new UnityScript.Lang.Array();
        {
            foreach (Transform child in targetTextN.transform)
            {
                mTextN.Add(child.gameObject);
            }
        }
        mTextP = new UnityScript.Lang.Array();
        {
            foreach (Transform child in targetTextP.transform)
            {
                mTextP.Add(child.gameObject);
            }
        }
        mTextS = new UnityScript.Lang.Array();
        {
            foreach (Transform child in targetTextS.transform)
            {
                mTextS.Add(child.gameObject);
            }
        }
        // FindObjectOfType returns null when nothing matches, and the later calls on these fields
        // expect each object to exist.
        mSound = UnityEngine.Object.FindObjectOfType(typeof(Sound)) as Sound;
        LoadingScene = UnityEngine.Object.FindObjectOfType(typeof(label_screen)) as label_screen;
        mImport = UnityEngine.Object.FindObjectOfType(typeof(ImportCs)) as ImportCs;
        // Position and scale are zeroed so that pixelInset alone sizes the overlay to the whole
        // screen, fully opaque.
        ScreenGui.enabled = true;
        ScreenGui.gameObject.transform.position = Vector3.zero;
        ScreenGui.gameObject.transform.localScale = Vector3.zero;
        Color screenColor = ScreenGui.color;
        screenColor.a = 1;
        ScreenGui.color = screenColor;
        ScreenGui.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        // The scene is flagged in settings and deactivated only after this 0.1 second wait.
        yield return new WaitForSeconds(0.1f);
        settings.LOAD_MENU[6] = 1;
        isStart = true;
        ThisScene.SetActiveRecursively(false);
    }
    public virtual void OnEnable()
    {
        if (isStart && settings.IS_LOADET)
            setRay();
    }
    public virtual void setNewScene(GameObject Scene)
    {
        NewScene = Scene;
    }
    public virtual void Update()
    {
        // Fires at most once every 5 seconds, and only while settings.IS_LOADET is true.
        if (settings.IS_LOADET && Time.time >= timeRand)
        {
            // Random.Range(0, 10) returns 0 to 9, so values 5 to 9 replay the ray and 0 to 4 flash
            // a button, an even split.
            if (UnityEngine.Random.Range(0, 10) > 4)
            {
                DisplayRay.gameObject.active = true;
                DisplayRay.startRay();
                mSound.playRaySound();
            }
            else
            {
                // The integer Range excludes its upper bound, so index is always a valid mButtons
                // position.
                index = UnityEngine.Random.Range(0, mButtons.length);
                StartCoroutine_Auto(setColor((GameObject)mButtons[index]));
            }
            timeRand = Time.time + 5;
        }
        readRay();
        // Escape or the Back flag only acts while IS_LOADET is true. Until then the Back flag
        // stays set and is handled once loading finishes.
        if (((buttonRay)Back.GetComponent(typeof(buttonRay))).stateUp || Input.GetKeyDown(KeyCode.Escape))
            if (settings.IS_LOADET)
            {
                ((buttonRay)Back.GetComponent(typeof(buttonRay))).stateUp = false;
                mSound.playButtonSound(1);
                // Buttons are disabled before saving and clearing the scores, so no further
                // presses register during the scene transition.
                closeComponent(mButtons);
                settings.saveData();
                exitScore();
                LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, MainScene));
            }
        if (((buttonRay)Left.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)Left.GetComponent(typeof(buttonRay))).stateUp = false;
            mSound.playButtonSound(1);
            // Adding ZONE_COUNT keeps the operand from going negative, because C# % keeps the
            // sign. With ZONE_COUNT 4 and indexMode 0, the result is (4 + -1) % 4 = 3.
            indexMode = (settings.ZONE_COUNT + (indexMode - 1)) % settings.ZONE_COUNT;
            // NAME_ZONE is read one slot ahead, so zone i's name sits at NAME_ZONE[i + 1].
            textZone.text = settings.NAME_ZONE[indexMode + 1];
            // The table and cursor are cleared before mImport.setMode, so new results fill from
            // row 0.
            resetScore(string.Empty);
            mImport.setMode(indexMode);
        }
        if (((buttonRay)Right.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)Right.GetComponent(typeof(buttonRay))).stateUp = false;
            mSound.playButtonSound(1);
            // Wraps forward; with ZONE_COUNT 4, indexMode 3 becomes 0.
            indexMode = (indexMode + 1) % settings.ZONE_COUNT;
            textZone.text = settings.NAME_ZONE[indexMode + 1];
            resetScore(string.Empty);
            mImport.setMode(indexMode);
        }
        if (((buttonRay)Top.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)Top.GetComponent(typeof(buttonRay))).stateUp = false;
            mSound.playButtonSound(1);
            resetScore(string.Empty);
            mImport.TopRange();
        }
        if (((buttonRay)Me.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)Me.GetComponent(typeof(buttonRay))).stateUp = false;
            mSound.playButtonSound(1);
            // Any highlighted row is restored to the default blue and indexRank goes back to 8
            // before the new ranking request.
            if (indexRank < 8)
            {
                trans = (GameObject)mTextN[indexRank];
                trans.renderer.material.color = new Color(0.192f, 0.424f, 1, 1);
                trans = (GameObject)mTextP[indexRank];
                trans.renderer.material.color = new Color(0.192f, 0.424f, 1, 1);
                trans = (GameObject)mTextS[indexRank];
                trans.renderer.material.color = new Color(0.192f, 0.424f, 1, 1);
                indexRank = 8;
            }
            mImport.getRanking(indexMode);
        }
        if (((buttonRay)Down.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)Down.GetComponent(typeof(buttonRay))).stateUp = false;
            mSound.playButtonSound(1);
            if (indexRank < 8)
            {
                trans = (GameObject)mTextN[indexRank];
                trans.renderer.material.color = new Color(0.192f, 0.424f, 1, 1);
                trans = (GameObject)mTextP[indexRank];
                trans.renderer.material.color = new Color(0.192f, 0.424f, 1, 1);
                trans = (GameObject)mTextS[indexRank];
                trans.renderer.material.color = new Color(0.192f, 0.424f, 1, 1);
                indexRank = 8;
            }
            // Down and Up do the same highlight clear as Me, then call NextRange or PrevRange.
            mImport.NextRange();
        }
        if (((buttonRay)Up.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)Up.GetComponent(typeof(buttonRay))).stateUp = false;
            mSound.playButtonSound(1);
            if (indexRank < 8)
            {
                trans = (GameObject)mTextN[indexRank];
                trans.renderer.material.color = new Color(0.192f, 0.424f, 1, 1);
                trans = (GameObject)mTextP[indexRank];
                trans.renderer.material.color = new Color(0.192f, 0.424f, 1, 1);
                trans = (GameObject)mTextS[indexRank];
                trans.renderer.material.color = new Color(0.192f, 0.424f, 1, 1);
                indexRank = 8;
            }
            mImport.PrevRange();
        }
    }
    public virtual void readRay()
    {
        if (DisplayRay.gameObject.active)
        {
            // The thresholds stagger the reveal: Me, Top, Up and Down open at 0.2, Right at 0.3,
            // Left at 0.5 and Back at 0.6. The !active test keeps each fade from restarting,
            // because openColor activates the object on its first step.
            if (DisplayRay.offset >= 0.6f && !Back.active)
                StartCoroutine_Auto(openColor(Back));
            if (DisplayRay.offset >= 0.2f && !Me.active)
                StartCoroutine_Auto(openColor(Me));
            if (DisplayRay.offset >= 0.2f && !Top.active)
                StartCoroutine_Auto(openColor(Top));
            if (DisplayRay.offset >= 0.5f && !Left.active)
                StartCoroutine_Auto(openColor(Left));
            if (DisplayRay.offset >= 0.3f && !Right.active)
                StartCoroutine_Auto(openColor(Right));
            if (DisplayRay.offset >= 0.2f && !Down.active)
                StartCoroutine_Auto(openColor(Down));
            if (DisplayRay.offset >= 0.2f && !Up.active)
                StartCoroutine_Auto(openColor(Up));
            // The overlay fade starts once. setColorGui drops alpha to about 0.5 on its first
            // frame, so the exact alpha == 1 test fails afterwards until setRay sets alpha back to
            // 1.
            if (DisplayRay.offset >= 0.2f)
                if (ScreenGui.color.a == 1)
                    StartCoroutine_Auto(setColorGui(ScreenGui));
        }
    }
    public virtual void setRay()
    {
        mImport.doNotDisplayModuleAVKO();
        // The last RECORDS_ZONE slot becomes 1 after the first getScore. From then on, if
        // checkTOSStatus returns false, showTOS runs instead of getScore.
        if (settings.RECORDS_ZONE[settings.RECORDS_ZONE.Length - 1] == 1 && !mImport.checkTOSStatus())
            mImport.showTOS();
        else
        {
            mImport.getScore();
            settings.RECORDS_ZONE[settings.RECORDS_ZONE.Length - 1] = 1;
        }
        resetScore(string.Empty);
        indexMode = 0;
        textZone.text = settings.NAME_ZONE[indexMode + 1];
        openComponent(mButtons);
        // All buttons are deactivated here so readRay can fade each one back in as the ray passes
        // its threshold.
        for (int i = 0; i < mButtons.length; i++)
        {
            trans = (GameObject)mButtons[i];
            trans.active = false;
        }
        ScreenGui.enabled = true;
        Color screenColor = ScreenGui.color;
        screenColor.a = 1;
        ScreenGui.color = screenColor;
        DisplayRay.startRay();
        mSound.playRaySound();
        // Delays the first random effect in Update by 5 seconds after the ray restarts.
        timeRand = Time.time + 5;
    }
    /// <summary>
    /// Runs in three phases: alpha rises from 0 to about 1 at 1.5 per second (roughly 0.67 s), grey
    /// rises from the current red value to 1, then grey falls to 0.5 at 1 per second. temp grows
    /// before each assignment, so the last value can pass 1 slightly.
    /// </summary>
    public virtual System.Collections.IEnumerator openColor(GameObject obj)
    {
        obj.SetActiveRecursively(true);
        Color objColor = obj.renderer.material.color;
        objColor.a = 0;
        obj.renderer.material.color = objColor;
        float temp = 0;
        while (temp < 1)
        {
            temp += 1.5f * Time.deltaTime;
            Color fadeColor = obj.renderer.material.color;
            fadeColor.a = temp;
            obj.renderer.material.color = fadeColor;
            yield return null;
        }
        // The grey ramp starts from the red channel. On a material whose red is already 1, this
        // loop ends at once and only the fall to 0.5 runs.
        temp = obj.renderer.material.color.r;
        while (temp < 1)
        {
            temp += 1.5f * Time.deltaTime;
            obj.renderer.material.color = new Color(temp, temp, temp, 1);
            yield return null;
        }
        while (temp > 0.5f)
        {
            temp -= 1f * Time.deltaTime;
            obj.renderer.material.color = new Color(temp, temp, temp, 1);
            yield return null;
        }
    }
    /// <summary>
    /// Flashes a button: grey rises from its red value to 1 at 1 per second, then falls to 0.5 at
    /// 0.3 per second. From 0.5 that is about 0.5 s up and 1.67 s down.
    /// </summary>
    public virtual System.Collections.IEnumerator setColor(GameObject obj)
    {
        float temp = obj.renderer.material.color.r;
        while (temp < 1)
        {
            temp += 1f * Time.deltaTime;
            obj.renderer.material.color = new Color(temp, temp, temp, 1);
            yield return null;
        }
        while (temp > 0.5f)
        {
            temp -= 0.3f * Time.deltaTime;
            obj.renderer.material.color = new Color(temp, temp, temp, 1);
            yield return null;
        }
    }
    public virtual System.Collections.IEnumerator setColorGui(GUITexture gui)
    {
        // Starts at 0.5 rather than the current alpha, so the overlay drops to half opacity at
        // once. It then fades out over about 1.67 s and is disabled.
        float temp = 0.5f;
        while (temp > 0)
        {
            temp -= 0.3f * Time.deltaTime;
            Color guiColor = gui.color;
            guiColor.a = temp;
            gui.color = guiColor;
            yield return null;
        }
        gui.enabled = false;
    }
    /// <summary>
    /// Enables the buttonRay on every element; each element must have that component, or the cast
    /// result is null.
    /// </summary>
    public virtual void openComponent(UnityScript.Lang.Array Obj)
    {
        GameObject temp = null;
        {
            for (int i = 0; i < Obj.length; i++)
            {
                temp = (GameObject)Obj[i];
                ((buttonRay)temp.GetComponent(typeof(buttonRay))).enabled = true;
            }
        }
    }
    /// <summary>
    /// The reverse of openComponent: disables every element's buttonRay so no further presses
    /// register.
    /// </summary>
    public virtual void closeComponent(UnityScript.Lang.Array Obj)
    {
        GameObject temp = null;
        {
            for (int i = 0; i < Obj.length; i++)
            {
                temp = (GameObject)Obj[i];
                ((buttonRay)temp.GetComponent(typeof(buttonRay))).enabled = false;
            }
        }
    }
    /// <summary>
    /// Expects cells in N, P, S order. The third call moves to the next row, and rows wrap after 8,
    /// so 24 calls fill rows 0 to 7 and a 25th overwrites row 0's N cell.
    /// </summary>
    public virtual void setScore(string str)
    {
        GameObject obj = null;
        if (indexI == 0)
        {
            obj = (GameObject)mTextN[indexText];
            textTemp = (TextMesh)obj.GetComponent(typeof(TextMesh));
            textTemp.text = IntToStringN(str);
        }
        else if (indexI == 1)
        {
            obj = (GameObject)mTextP[indexText];
            textTemp = (TextMesh)obj.GetComponent(typeof(TextMesh));
            textTemp.text = str;
        }
        else if (indexI == 2)
        {
            obj = (GameObject)mTextS[indexText];
            textTemp = (TextMesh)obj.GetComponent(typeof(TextMesh));
            textTemp.text = IntToStringS(str);
        }
        indexI++;
        // indexI cycles 0, 1, 2; indexText advances only when a row's three cells are done.
        if (indexI >= 3)
        {
            indexI = 0;
            indexText = (indexText + 1) % 8;
        }
    }
    /// <summary>
    /// Clears every cell, rewinds the write cursor to row 0, column N, and restores the blue colour
    /// on any highlighted row.
    /// </summary>
    public virtual void resetScore(string str)
    {
        GameObject trans = null;
        {
            for (int i = 0; i < mTextN.length; i++)
            {
                trans = (GameObject)mTextN[i];
                textTemp = (TextMesh)trans.GetComponent(typeof(TextMesh));
                textTemp.text = string.Empty;
            }
        }
        {
            for (int i = 0; i < mTextP.length; i++)
            {
                trans = (GameObject)mTextP[i];
                textTemp = (TextMesh)trans.GetComponent(typeof(TextMesh));
                textTemp.text = string.Empty;
            }
        }
        {
            for (int i = 0; i < mTextS.length; i++)
            {
                trans = (GameObject)mTextS[i];
                textTemp = (TextMesh)trans.GetComponent(typeof(TextMesh));
                textTemp.text = string.Empty;
            }
        }
        indexText = 0;
        indexI = 0;
        if (indexRank < 8)
        {
            trans = (GameObject)mTextN[indexRank];
            trans.renderer.material.color = new Color(0.192f, 0.424f, 1, 1);
            trans = (GameObject)mTextP[indexRank];
            trans.renderer.material.color = new Color(0.192f, 0.424f, 1, 1);
            trans = (GameObject)mTextS[indexRank];
            trans.renderer.material.color = new Color(0.192f, 0.424f, 1, 1);
            indexRank = 8;
        }
    }
    public virtual void resetScoreRank(string str)
    {
        GameObject trans = null;
        // The parsed value indexes all three columns directly, so str must parse to 0 to 7. After
        // clearing, that row is coloured teal and stays so until resetScore or a Me, Up or Down
        // press.
        indexRank = UnityBuiltins.parseInt(str);
        {
            for (int i = 0; i < mTextN.length; i++)
            {
                trans = (GameObject)mTextN[i];
                textTemp = (TextMesh)trans.GetComponent(typeof(TextMesh));
                textTemp.text = string.Empty;
            }
        }
        {
            for (int i = 0; i < mTextP.length; i++)
            {
                trans = (GameObject)mTextP[i];
                textTemp = (TextMesh)trans.GetComponent(typeof(TextMesh));
                textTemp.text = string.Empty;
            }
        }
        {
            for (int i = 0; i < mTextS.length; i++)
            {
                trans = (GameObject)mTextS[i];
                textTemp = (TextMesh)trans.GetComponent(typeof(TextMesh));
                textTemp.text = string.Empty;
            }
        }
        indexText = 0;
        indexI = 0;
        trans = (GameObject)mTextN[indexRank];
        trans.renderer.material.color = new Color(0.019f, 0.471f, 0.451f, 1);
        trans = (GameObject)mTextP[indexRank];
        trans.renderer.material.color = new Color(0.019f, 0.471f, 0.451f, 1);
        trans = (GameObject)mTextS[indexRank];
        trans.renderer.material.color = new Color(0.019f, 0.471f, 0.451f, 1);
    }
    public virtual void exitScore()
    {
        resetScore(string.Empty);
        mImport.exitScore();
    }
    /// <summary>
    /// Runs the same shutdown as the Back button, but plays no sound and does not check IS_LOADET.
    /// </summary>
    public virtual void exitScene(string str)
    {
        closeComponent(mButtons);
        settings.saveData();
        exitScore();
        LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, MainScene));
    }
    /// <summary>
    /// Replaces zeros with 'o' and left-pads with 'o' to four characters. "7" gives "ooo7" and "10"
    /// gives "oo1o". A lone "0" stays "o", and input of four or more characters only has its zeros
    /// swapped.
    /// </summary>
    public virtual string IntToStringN(string str)
    {
        string returnStr = null;
        returnStr = str;
        returnStr = returnStr.Replace("0", "o");
        if (returnStr.Length == 1 && returnStr != "o")
            returnStr = "ooo" + returnStr;
        else if (returnStr.Length == 2 && returnStr != "o")
            returnStr = "oo" + returnStr;
        else if (returnStr.Length == 3 && returnStr != "o")
            returnStr = "o" + returnStr;
        return returnStr;
    }
    /// <summary>
    /// Replaces zeros with 'o' and inserts dots between digit groups. "12000" gives "12.ooo" and
    /// "1234567" gives "1.234.567". Only two dots are ever added, so "1234567890" gives
    /// "1234.567.89o".
    /// </summary>
    public virtual string IntToStringS(string str)
    {
        string returnStr = null;
        returnStr = str;
        returnStr = returnStr.Replace("0", "o");
        if (returnStr.Length > 6)
        {
            string firstStr = returnStr.Substring(0, returnStr.Length - 6);
            string secondStr = returnStr.Substring(returnStr.Length - 6, 3);
            string thirdStr = returnStr.Substring(returnStr.Length - 3, 3);
            returnStr = firstStr + "." + secondStr + "." + thirdStr;
        }
        else if (returnStr.Length > 3)
        {
            string firstStr = returnStr.Substring(0, returnStr.Length - 3);
            string secondStr = returnStr.Substring(returnStr.Length - 3, 3);
            returnStr = firstStr + "." + secondStr;
        }
        return returnStr;
    }
    public virtual void Main()
    {
    }
}
