/*
 * Shows the end-of-zone results over the paused game and lets the player replay, go to the menu or
 * share. Start gathers the five named buttons and services and hides ThisScene. Each later
 * activation runs OnEnable, which turns off both cameras, fills the text meshes from scene_game's
 * static run stats and settings, and adds the coin total to settings.COINS. It also records a new
 * zone best, mutes audio and saves. setRay then hides the buttons and replays DisplayRay so
 * readRay fades them in by offset. Idle effects run only while Time.timeScale is 0, and every
 * button sets it back to 1.
 */
using System;
using Boo.Lang;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class scene_result : MonoBehaviour
{
    public AnimationRayTime DisplayRay;
    public Transform targetButtons;
    /// <summary>
    /// Every child of targetButtons. closeObjects, closeComponent and openComponent walk this whole
    /// list.
    /// </summary>
    private UnityScript.Lang.Array mButtons;
    private int index;
    private GameObject trans;
    private float timeRand;
    private GameObject ReplayObj;
    private GameObject NextObj;
    private GameObject TwObj;
    private GameObject FbObj;
    private GameObject MailObj;
    public TextMesh TextTime;
    public TextMesh TextBonus;
    public TextMesh TextMaxSpeed;
    public TextMesh TextHealth;
    public TextMesh TextShield;
    public TextMesh CoinTime;
    public TextMesh CoinBonus;
    public TextMesh CoinMaxSpeed;
    public TextMesh CoinHealth;
    public TextMesh CoinShield;
    public TextMesh CoinTotal;
    private string StrTemp;
    /// <summary>
    /// Coins earned by the latest activation. Each activation adds this amount to settings.COINS.
    /// </summary>
    private int total;
    public GameObject ThisScene;
    private Sound mSound;
    private label_screen LoadingScene;
    private scene_game GameScene;
    private bool isStart;
    public Camera Camera_1;
    public Camera Camera_2;
    private ImportCs mImport;

    /// <summary>
    /// Update reads all five named buttons, so each of these names must be present among
    /// targetButtons' children.
    /// </summary>
    public IEnumerator Start()
    {
        index = 0;
        mButtons = new UnityScript.Lang.Array();
        foreach (Transform child in targetButtons.transform)
        {
            mButtons.Add(child.gameObject);
            if (child.name == "rmReplay")
            {
                ReplayObj = child.gameObject;
            }
            else if (child.name == "rmNextZone")
            {
                NextObj = child.gameObject;
            }
            else if (child.name == "rmTwitter")
            {
                TwObj = child.gameObject;
            }
            else if (child.name == "rmFacebook")
            {
                FbObj = child.gameObject;
            }
            else if (child.name == "rmMail")
            {
                MailObj = child.gameObject;
            }
        }
        mSound = UnityEngine.Object.FindObjectOfType(typeof(Sound)) as Sound;
        LoadingScene = UnityEngine.Object.FindObjectOfType(typeof(label_screen)) as label_screen;
        GameScene = UnityEngine.Object.FindObjectOfType(typeof(scene_game)) as scene_game;
        mImport = (object)UnityEngine.Object.FindObjectOfType(typeof(ImportCs)) as ImportCs;
        yield return new WaitForSeconds(0.1f);
        timeRand = Time.realtimeSinceStartup + 5;
        isStart = true;
        ThisScene.SetActiveRecursively(false);
    }

    public virtual void OnEnable()
    {
        if (!isStart)
        {
            return;
        }
        // Both cameras stay off until Replay re-enables them.
        Camera_1.enabled = false;
        Camera_2.enabled = false;
        // Time is truncated to whole units and max speed is shown times ten; for example,
        // MAX_SPEED_SAVE 12.34 shows as 123.
        TextTime.text = IntToString((int)scene_game.TIME_TEMP);
        TextBonus.text = IntToString(scene_game.COUNT_BONUS);
        TextMaxSpeed.text = IntToString((int)(scene_game.MAX_SPEED_SAVE * 10));
        TextHealth.text = IntToString((int)(settings.HP / (settings.HP_COUNT * 20) * 100)) + "%";
        TextShield.text = IntToString((int)settings.SHIELD) + "%";
        // Rewards are: time × 200 × zone number, bonus count × 10, max speed × 10, health
        // percentage × 4, and shield × 4. For example, TIME_TEMP 30 in zone 2 gives 12000, shown
        // as "12.ooo", and 5 bonuses give 50.
        int coinTime = (int)(scene_game.TIME_TEMP * 200 * (float)settings.ZONE_N);
        StrTemp = IntToStringPoint(coinTime);
        CoinTime.text = StrTemp;
        int coinBonus = scene_game.COUNT_BONUS * 10;
        StrTemp = IntToStringPoint(coinBonus);
        CoinBonus.text = StrTemp;
        int coinMaxSpeed = (int)(scene_game.MAX_SPEED_SAVE * 10);
        StrTemp = IntToStringPoint(coinMaxSpeed);
        CoinMaxSpeed.text = StrTemp;
        int coinHealth = (int)(settings.HP / (settings.HP_COUNT * 20) * 100 * 4);
        StrTemp = IntToStringPoint(coinHealth);
        CoinHealth.text = StrTemp;
        int coinShield = (int)(settings.SHIELD * 4);
        StrTemp = IntToStringPoint(coinShield);
        CoinShield.text = StrTemp;
        total = coinTime + coinBonus + coinMaxSpeed + coinHealth + coinShield;
        StrTemp = IntToStringPoint(total);
        CoinTotal.text = "total: " + StrTemp;
        // RECORDS_ZONE is indexed by the zone number itself, while submitScore receives the zone
        // number minus one. Scores are submitted only when they beat the stored best.
        if (settings.RECORDS_ZONE[settings.ZONE_N] < total)
        {
            settings.RECORDS_ZONE[settings.ZONE_N] = total;
            mImport.submitScore(total, settings.ZONE_N - 1);
        }
        // Coins are added on every activation. setRay then starts the intro, and saveData runs
        // last so the new coins and record persist.
        settings.COINS += total;
        setRay();
        AudioListener.volume = 0;
        settings.saveData();
    }

    public virtual void Update()
    {
        // Idle effect every five real seconds, only while Time.timeScale is 0. Draws of 5..9 out
        // of 0..9 replay the ray; the rest pulse a random button.
        if (Time.realtimeSinceStartup >= timeRand && isStart && Time.timeScale == 0)
        {
            if (UnityEngine.Random.Range(0, 10) > 4)
            {
                DisplayRay.gameObject.active = true;
                DisplayRay.startRay();
                mSound.playRaySound();
            }
            else
            {
                index = UnityEngine.Random.Range(0, mButtons.length);
                this.StartCoroutine_Auto(setColor((GameObject)mButtons[index]));
            }
            timeRand = Time.realtimeSinceStartup + 5;
        }
        readRay();
        // Replay resumes the game in place. It disables every buttonRay so no more presses
        // register, restores time and audio, calls GameScene.Restart, re-enables the cameras and
        // hides this screen. On the next activation, setRay's openComponent turns the buttonRay
        // components back on.
        if (((buttonRay)ReplayObj.GetComponent(typeof(buttonRay))).stateUp)
        {
            mImport.setPositionModuleAVKO(2, 23);
            ((buttonRay)ReplayObj.GetComponent(typeof(buttonRay))).stateUp = false;
            closeComponent(mButtons);
            Time.timeScale = 1;
            mSound.playButton();
            AudioListener.volume = 1;
            GameScene.Restart();
            Camera_1.enabled = true;
            Camera_2.enabled = true;
            mSound.stopRaySound();
            ThisScene.SetActiveRecursively(false);
        }
        if (((buttonRay)NextObj.GetComponent(typeof(buttonRay))).stateUp)
        {
            // Next hides the module and disables the buttons, then resumes time and stops the
            // background and ray sounds. Finally it loads menu_scene through label_screen, passing
            // no outgoing scene object.
            mImport.doNotDisplayModuleAVKO();
            ((buttonRay)NextObj.GetComponent(typeof(buttonRay))).stateUp = false;
            closeComponent(mButtons);
            Time.timeScale = 1;
            mSound.playButton();
            mSound.stopSoundFon();
            mSound.stopRaySound();
            LoadingScene.StartCoroutine_Auto(LoadingScene.SceneMenuLoad((GameObject)null, "menu_scene", 5));
        }
        // The share buttons resume time and stop the ray sound, but leave this screen active and
        // its buttons enabled.
        if (((buttonRay)FbObj.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)FbObj.GetComponent(typeof(buttonRay))).stateUp = false;
            Time.timeScale = 1;
            mSound.playButton();
            mSound.stopRaySound();
            mImport.openFacebook();
        }
        if (((buttonRay)TwObj.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)TwObj.GetComponent(typeof(buttonRay))).stateUp = false;
            Time.timeScale = 1;
            mSound.playButton();
            mSound.stopRaySound();
            mImport.openTwitter();
        }
        if (((buttonRay)MailObj.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)MailObj.GetComponent(typeof(buttonRay))).stateUp = false;
            Time.timeScale = 1;
            mSound.playButton();
            mSound.stopRaySound();
            mImport.openMail();
        }
    }

    public virtual void readRay()
    {
        if (DisplayRay.gameObject.active)
        {
            // Reveal order by offset: Next at 0.1, Mail at 0.3, Twitter at 0.4, Facebook at 0.5,
            // Replay at 0.7. Each fade starts only once, because openColor activates the object
            // immediately.
            if (!(DisplayRay.offset < 0.7f) && !ReplayObj.active)
            {
                this.StartCoroutine_Auto(openColor(ReplayObj));
            }
            if (!(DisplayRay.offset < 0.1f) && !NextObj.active)
            {
                this.StartCoroutine_Auto(openColor(NextObj));
            }
            if (!(DisplayRay.offset < 0.4f) && !TwObj.active)
            {
                this.StartCoroutine_Auto(openColor(TwObj));
            }
            if (!(DisplayRay.offset < 0.5f) && !FbObj.active)
            {
                this.StartCoroutine_Auto(openColor(FbObj));
            }
            if (!(DisplayRay.offset < 0.3f) && !MailObj.active)
            {
                this.StartCoroutine_Auto(openColor(MailObj));
            }
        }
    }

    public virtual void setRay()
    {
        // openComponent first re-enables the buttonRay components that Replay or Next disabled.
        // closeObjects then deactivates every button so readRay can reveal them in order.
        mImport.doNotDisplayModuleAVKO();
        openComponent(mButtons);
        closeObjects(mButtons);
        DisplayRay.startRay();
        mSound.playRaySound();
        timeRand = Time.realtimeSinceStartup + 5;
    }

    /// <summary>
    /// Same three real-time phases as the other screens: alpha in at 1.5 per second, grey up to 1
    /// at 1.5 per second, then down to 0.5 at 1 per second.
    /// </summary>
    public virtual IEnumerator openColor(GameObject obj)
    {
        obj.SetActiveRecursively(true);
        Color color = obj.renderer.material.color;
        color.a = 0;
        obj.renderer.material.color = color;
        float timeT = Time.realtimeSinceStartup;
        float alpha = 0;
        while (alpha < 1)
        {
            alpha += 1.5f * (Time.realtimeSinceStartup - timeT);
            color = obj.renderer.material.color;
            color.a = alpha;
            obj.renderer.material.color = color;
            timeT = Time.realtimeSinceStartup;
            yield return null;
        }
        // Brightening restarts from the material's red value rather than from the finished alpha.
        alpha = obj.renderer.material.color.r;
        while (alpha < 1)
        {
            alpha += 1.5f * (Time.realtimeSinceStartup - timeT);
            obj.renderer.material.color = new Color(alpha, alpha, alpha, 1f);
            timeT = Time.realtimeSinceStartup;
            yield return null;
        }
        while (alpha > 0.5f)
        {
            alpha -= 1 * (Time.realtimeSinceStartup - timeT);
            obj.renderer.material.color = new Color(alpha, alpha, alpha, 1f);
            timeT = Time.realtimeSinceStartup;
            yield return null;
        }
    }

    /// <summary>
    /// Pulses one button in real time: up to grey 1 at 1 per second, then down to 0.5 at 0.3 per
    /// second.
    /// </summary>
    public virtual IEnumerator setColor(GameObject obj)
    {
        float fade = obj.renderer.material.color.r;
        float timeT = Time.realtimeSinceStartup;
        while (fade < 1)
        {
            fade += 1 * (Time.realtimeSinceStartup - timeT);
            obj.renderer.material.color = new Color(fade, fade, fade, 1f);
            timeT = Time.realtimeSinceStartup;
            yield return null;
        }
        while (fade > 0.5f)
        {
            fade -= 0.3f * (Time.realtimeSinceStartup - timeT);
            obj.renderer.material.color = new Color(fade, fade, fade, 1f);
            timeT = Time.realtimeSinceStartup;
            yield return null;
        }
    }

    /// <summary>
    /// Fades a GUITexture's alpha from 0.5 to 0 at 0.3 per second, about 1.67 s, then disables it.
    /// It uses scaled deltaTime, so the alpha does not change while Time.timeScale is 0.
    /// </summary>
    public virtual IEnumerator setColorGui(GUITexture gui)
    {
        float alpha = 0.5f;
        while (alpha > 0)
        {
            alpha -= 0.3f * UnityEngine.Time.deltaTime;
            Color color = gui.color;
            color.a = alpha;
            gui.color = color;
            yield return null;
        }
        gui.enabled = false;
    }

    /// <summary>
    /// Deactivates every GameObject in the list; each entry must be a GameObject or the cast
    /// throws.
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
    /// Disables the buttonRay on each entry, so its stateUp can no longer drive Update's actions.
    /// </summary>
    public virtual void closeComponent(UnityScript.Lang.Array Obj)
    {
        GameObject button = null;
        for (int i = 0; i < Obj.length; i++)
        {
            button = (GameObject)Obj[i];
            ((Behaviour)button.GetComponent(typeof(buttonRay))).enabled = false;
        }
    }

    /// <summary>
    /// Re-enables the buttonRay on each entry, undoing closeComponent.
    /// </summary>
    public virtual void openComponent(UnityScript.Lang.Array Obj)
    {
        GameObject button = null;
        for (int i = 0; i < Obj.length; i++)
        {
            button = (GameObject)Obj[i];
            ((Behaviour)button.GetComponent(typeof(buttonRay))).enabled = true;
        }
    }

    /// <summary>
    /// Formats with no decimals and replaces every digit 0 with the letter o; for example, 105
    /// becomes "1o5".
    /// </summary>
    public virtual string IntToString(int n)
    {
        string text = n.ToString("f0");
        text = text.Replace("0", "o");
        return text;
    }

    /// <summary>
    /// Groups digits in threes with dots by recursing on n / 1000. For 1234567, the call for 1234
    /// returns "1.234", and "567" is appended to give "1.234.567". 1000 becomes "1.ooo", and values
    /// of three characters or fewer come back unchanged.
    /// </summary>
    public virtual string IntToStringPoint(int n)
    {
        string text = n.ToString("f0");
        text = text.Replace("0", "o");
        if (text.Length > 3)
        {
            string thousands = IntToStringPoint(n / 1000);
            string lastThree = text.Substring(text.Length - 3, 3);
            text = thousands + "." + lastThree;
        }
        return text;
    }
}
