/*
 * Runs a main-menu screen that reveals its buttons behind an animated ray. Start gathers the
 * buttons under targetButtons, caches the named ones and shared helpers, disables their buttonRay
 * input, then deactivates the screen. When the screen is later re-enabled, setRay hides the
 * buttons and restarts DisplayRay, and readRay fades each button in as the ray's offset passes its
 * threshold. Update replays the ray or pulses a random button every five seconds, and refreshes
 * the coin text. It also polls each button's stateUp flag to hand off to another screen through
 * label_screen.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scene_main : MonoBehaviour
{
    public AnimationRay DisplayRay;

    private GameObject SettingsObj;

    private GameObject GetCoinsObj;

    private GameObject TimeModeObj;

    private GameObject RecordsObj;

    private GameObject RemoveAdsObj;

    public Transform targetButtons;

    /// <summary>
    /// Every child of targetButtons in transform order; each element must carry a buttonRay
    /// component for closeComponent and openComponent.
    /// </summary>
    private UnityScript.Lang.Array mButtons;

    private int index;

    private GameObject trans;

    /// <summary>
    /// Time.time at which Update next picks a random effect; kept five seconds ahead after each
    /// pick.
    /// </summary>
    private float timeRand;

    private TextMesh TextHave;

    private GameObject CoinHave;

    private float CoinHaveStartX;

    /// <summary>
    /// Last coin count written to TextHave; starting at 0 means the text is only written once
    /// settings.COINS differs from 0.
    /// </summary>
    private int haveTemp;

    private string StrTemp;

    public GameObject ThisScene;

    public GameObject SettingsScene;

    public GameObject ZoneSelectScene;

    public GameObject GetCoinsScene;

    public GameObject RateScene;

    public GameObject RecordScene;

    public GameObject RemoveAdsScene;

    public GUITexture ScreenGui;

    private Sound mSound;

    private label_screen LoadingScene;

    private bool isStart;

    private bool nextScene;

    public Camera Camera_1;

    public Camera Camera_2;

    private ImportCs mImport;

    /// <summary>
    /// Runs as a coroutine, so the short wait lets other objects start before the load flag is set
    /// and the screen deactivates itself.
    /// </summary>
    public virtual IEnumerator Start()
    {
        index = 0;
        mButtons = new UnityScript.Lang.Array();
        foreach (Transform child in targetButtons.transform)
        {
            mButtons.Add(child.gameObject);

            if (child.name == "mmSettings")
            {
                SettingsObj = child.gameObject;
            }
            else if (child.name == "mmGetCoins")
            {
                GetCoinsObj = child.gameObject;
            }
            else if (child.name == "mmTimeMode")
            {
                TimeModeObj = child.gameObject;
            }
            else if (child.name == "mmRecords")
            {
                RecordsObj = child.gameObject;
            }
            else if (child.name == "mmRemoveAds")
            {
                RemoveAdsObj = child.gameObject;
            }
        }

        TextHave = (TextMesh)GameObject.Find("mtext_YouHave").GetComponent(typeof(TextMesh));

        CoinHave = GameObject.Find("mcoin_have");

        CoinHaveStartX = CoinHave.transform.localPosition.x;

        haveTemp = 0;

        mSound = UnityEngine.Object.FindObjectOfType(typeof(Sound)) as Sound;

        LoadingScene = UnityEngine.Object.FindObjectOfType(typeof(label_screen)) as label_screen;

        mImport = UnityEngine.Object.FindObjectOfType(typeof(ImportCs)) as ImportCs;

        // Turns the GUITexture into an opaque full-screen cover; setColorGui later fades it out.
        ScreenGui.enabled = true;

        ScreenGui.gameObject.transform.position = Vector3.zero;

        ScreenGui.gameObject.transform.localScale = Vector3.zero;

        Color color = ScreenGui.color;

        color.a = 1;

        ScreenGui.color = color;

        ScreenGui.pixelInset = new Rect(0, 0, Screen.width, Screen.height);

        // Button input stays off until setRay re-enables it.
        closeComponent(mButtons);

        yield return new WaitForSeconds(0.1f);

        settings.LOAD_MENU[1] = 1;

        // OnEnable fires on the first activation before this is set, so setRay only runs on later
        // re-activations.
        isStart = true;

        ThisScene.SetActiveRecursively(false);
    }

    public virtual void OnEnable()
    {
        if (isStart && settings.IS_LOADET)
            setRay();
    }

    public virtual void Update()
    {
        // Fires once Time.time reaches timeRand. The integer Random.Range returns 0–9, so values
        // 5–9 (half the cases) replay the ray and 0–4 pulse a button.
        if (settings.IS_LOADET && !(Time.time < timeRand))
        {
            if (UnityEngine.Random.Range(0, 10) > 4)
            {
                DisplayRay.gameObject.active = true;

                DisplayRay.startRay();

                mSound.playRaySound();
            }

            else
            {
                // The upper bound is exclusive for integers, so index is always a valid position
                // in mButtons.
                index = UnityEngine.Random.Range(0, mButtons.length);

                StartCoroutine_Auto(setColor((GameObject)mButtons[index]));
            }

            timeRand = Time.time + 5;
        }

        readRay();

        if (haveTemp != settings.COINS)
        {
            haveTemp = settings.COINS;

            StrTemp = IntToString(haveTemp);

            TextHave.text = "you have: " + StrTemp;
        }

        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape) && settings.IS_LOADET)
        {
            mSound.playButtonSound(1);

            settings.saveData();

            StartCoroutine_Auto(closeGame());
        }

        // Each stateUp flag is cleared as soon as it is seen, so one press triggers one
        // transition; all buttons are disabled before the screen change starts.
        if (((buttonRay)SettingsObj.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)SettingsObj.GetComponent(typeof(buttonRay))).stateUp = false;

            mSound.playButtonSound(1);

            closeComponent(mButtons);

            LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, SettingsScene));
        }

        if (((buttonRay)TimeModeObj.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)TimeModeObj.GetComponent(typeof(buttonRay))).stateUp = false;

            mSound.playButtonSound(1);

            closeComponent(mButtons);

            // Until RATE_IT is set, the first two presses raise RATE_IT_COUNT (0→1→2) and go to
            // zone select. From the third press on, RateScene opens instead.
            if (!settings.RATE_IT)
                if (settings.RATE_IT_COUNT < 2)
                {
                    settings.RATE_IT_COUNT++;

                    settings.saveData();

                    LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, ZoneSelectScene));
                }

                else
                    LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, RateScene));
            else
                LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, ZoneSelectScene));
        }

        if (((buttonRay)RecordsObj.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)RecordsObj.GetComponent(typeof(buttonRay))).stateUp = false;

            mSound.playButtonSound(1);

            closeComponent(mButtons);

            LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, RecordScene));
        }

        if (((buttonRay)RemoveAdsObj.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)RemoveAdsObj.GetComponent(typeof(buttonRay))).stateUp = false;

            mSound.playButtonSound(1);

            closeComponent(mButtons);

            LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, RemoveAdsScene));
        }

        if (((buttonRay)GetCoinsObj.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)GetCoinsObj.GetComponent(typeof(buttonRay))).stateUp = false;

            mSound.playButtonSound(1);

            closeComponent(mButtons);

            // Unlike the other buttons, this one uses NewSceneOpenData for the transition.
            LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpenData(ThisScene, GetCoinsScene));
        }
    }

    /// <summary>
    /// Thresholds on DisplayRay.offset: at 0.2 the cover fades, at 0.35 TimeMode and Records
    /// appear, at 0.55 RemoveAds (unless REMOVE_ADS), at 0.6 GetCoins, at 0.7 Settings. The active
    /// checks stop repeat starts because openColor activates the object immediately.
    /// </summary>
    public virtual void readRay()
    {
        if (DisplayRay.gameObject.active)
        {
            if (!(DisplayRay.offset < 0.7f))
                if (!SettingsObj.active)
                    StartCoroutine_Auto(openColor(SettingsObj));

            if (!(DisplayRay.offset < 0.6f))
                if (!GetCoinsObj.active)
                    StartCoroutine_Auto(openColor(GetCoinsObj));

            if (!(DisplayRay.offset < 0.35f))
                if (!TimeModeObj.active)
                    StartCoroutine_Auto(openColor(TimeModeObj));

            if (!(DisplayRay.offset < 0.35f))
                if (!RecordsObj.active)
                    StartCoroutine_Auto(openColor(RecordsObj));

            if (!(DisplayRay.offset < 0.55f))
                if (!RemoveAdsObj.active && !settings.REMOVE_ADS)
                    StartCoroutine_Auto(openColor(RemoveAdsObj));

            // setColorGui lowers alpha below 1 before its first yield, so this starts the fade
            // only once per reveal.
            if (!(DisplayRay.offset < 0.2f))
                if (ScreenGui.color.a == 1)
                    StartCoroutine_Auto(setColorGui(ScreenGui));
        }
    }

    /// <summary>
    /// Enables button input before deactivating the buttons, so readRay can re-reveal them. It also
    /// resets the cover to full alpha so readRay's fade check passes again.
    /// </summary>
    public virtual void setRay()
    {
        mImport.setPositionModuleAVKO(1, 6);

        nextScene = false;

        openComponent(mButtons);

        closeObjects(mButtons);

        ScreenGui.enabled = true;

        Color color = ScreenGui.color;

        color.a = 1;

        ScreenGui.color = color;

        DisplayRay.startRay();

        mSound.playRaySound();

        timeRand = Time.time + 5;
    }

    /// <summary>
    /// Three phases: alpha rises from 0 at 1.5 per second (about 0.67 s). Brightness then climbs
    /// from the current red value to 1, then falls at 1 per second to 0.5.
    /// </summary>
    public virtual IEnumerator openColor(GameObject obj)
    {
        obj.SetActiveRecursively(true);

        Color color = obj.renderer.material.color;

        color.a = 0;

        obj.renderer.material.color = color;

        float a = 0;

        while (a < 1)
        {
            a += 1.5f * Time.deltaTime;

            Color fadeColor = obj.renderer.material.color;

            fadeColor.a = a;

            obj.renderer.material.color = fadeColor;

            yield return null;
        }

        // Reuses a as brightness, starting from the material's red channel.
        a = obj.renderer.material.color.r;

        while (a < 1)
        {
            a += 1.5f * Time.deltaTime;

            obj.renderer.material.color = new Color(a, a, a, 1);

            yield return null;
        }

        while (a > 0.5f)
        {
            a -= 1 * Time.deltaTime;

            obj.renderer.material.color = new Color(a, a, a, 1);

            yield return null;
        }
    }

    /// <summary>
    /// Skips buttons not yet revealed or kept hidden. Otherwise it brightens to 1 at 1 per second,
    /// then dims to 0.5 at 0.3 per second (about 1.7 s).
    /// </summary>
    public virtual IEnumerator setColor(GameObject obj)
    {
        if (!obj.active)
            yield break;

        float brightness = obj.renderer.material.color.r;

        while (brightness < 1)
        {
            brightness += 1 * Time.deltaTime;

            obj.renderer.material.color = new Color(brightness, brightness, brightness, 1);

            yield return null;
        }

        while (brightness > 0.5f)
        {
            brightness -= 0.3f * Time.deltaTime;

            obj.renderer.material.color = new Color(brightness, brightness, brightness, 1);

            yield return null;
        }
    }

    public virtual IEnumerator setColorGui(GUITexture gui)
    {
        // Starts from 0.5 regardless of the current alpha, so the cover drops from 1 to half at
        // once, fades out over about 1.7 s, then is disabled.
        float alpha = 0.5f;

        while (alpha > 0)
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
    /// Replaces every digit 0 with the letter o and inserts '.' between groups of three by
    /// recursing on n / 1000. Example: 1205 gives "12o5", which is longer than 3, so the result is
    /// IntToString(1) + "." + "2o5" = "1.2o5". For 1000000 the result is "1.ooo.ooo".
    /// </summary>
    public virtual string IntToString(int n)
    {
        string result = n.ToString("f0");

        result = result.Replace("0", "o");

        if (result.Length > 3)
        {
            string thousands = IntToString(n / 1000);

            string lastThree = result.Substring(result.Length - 3, 3);

            result = thousands + "." + lastThree;
        }

        return result;
    }

    /// <summary>
    /// Deactivates every element; each must be a GameObject or the cast throws.
    /// </summary>
    public virtual void closeObjects(UnityScript.Lang.Array Obj)
    {
        GameObject button = null;

        for (int i = 0; i < Obj.length; i++)
        {
            button = (GameObject)Obj[i];

            button.active = false;
        }
    }

    /// <summary>
    /// Turns off buttonRay on every element so presses are ignored during transitions.
    /// </summary>
    public virtual void closeComponent(UnityScript.Lang.Array Obj)
    {
        GameObject button = null;

        for (int i = 0; i < Obj.length; i++)
        {
            button = (GameObject)Obj[i];

            ((buttonRay)button.GetComponent(typeof(buttonRay))).enabled = false;
        }
    }

    public virtual void openComponent(UnityScript.Lang.Array Obj)
    {
        GameObject button = null;

        for (int i = 0; i < Obj.length; i++)
        {
            button = (GameObject)Obj[i];

            ((buttonRay)button.GetComponent(typeof(buttonRay))).enabled = true;
        }
    }

    /// <summary>
    /// Yielding on the started coroutine waits for CloseLabelFinish to complete before sound stops,
    /// both cameras are disabled, mImport.finish runs and the application quits.
    /// </summary>
    public virtual IEnumerator closeGame()
    {
        yield return LoadingScene.StartCoroutine_Auto(LoadingScene.CloseLabelFinish(3));

        mSound.stopSoundFon();

        Camera_1.enabled = false;

        Camera_2.enabled = false;

        mImport.finish();

        Application.Quit();
    }
}
