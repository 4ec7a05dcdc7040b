/*
 * Drives a remove-ads dialog in the menu. Start collects every child of targetButtons, caches the
 * Sound, label_screen and ImportCs instances, then hides ThisScene. Each later activation runs
 * setRay, which hides all buttons and replays DisplayRay; readRay then fades each button in as the
 * ray's offset passes its threshold. Update polls each button's buttonRay.stateUp flag every
 * frame, clears it and acts, and every five seconds either replays the ray or pulses one random
 * button. All timing uses scaled time, so nothing animates while Time.timeScale is 0.
 */
using System;
using Boo.Lang;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class scene_removeads : MonoBehaviour
{
    public AnimationRay DisplayRay;
    private GameObject Cancel;
    private GameObject RemoveAds;
    private GameObject Restore;
    public Transform targetButtons;
    /// <summary>
    /// Holds every child of targetButtons, not just the three named buttons, so random pulses and
    /// setRay's hiding cover all of them.
    /// </summary>
    private UnityScript.Lang.Array mButtons;
    private int index;
    private GameObject trans;
    /// <summary>
    /// Time.time at which Update next fires an idle effect; each trigger and each setRay push it
    /// five seconds ahead.
    /// </summary>
    private float timeRand;
    public GameObject MainScene;
    public GameObject ThisScene;
    private GameObject NewScene;
    private Sound mSound;
    private label_screen LoadingScene;
    private bool isStart;
    private ImportCs mImport;

    /// <summary>
    /// Runs as a coroutine. isStart becomes true only after the 0.1 s wait, so any OnEnable before
    /// then skips setRay. ThisScene is deactivated last, and only later activations play the intro.
    /// </summary>
    public IEnumerator Start()
    {
        index = 0;
        mButtons = new UnityScript.Lang.Array();
        foreach (Transform child in targetButtons.transform)
        {
            mButtons.Add(child.gameObject);
            // Buttons are matched by exact child name, and Update reads all three fields, so all
            // three names must be present.
            if (child.name == "rmCancel")
            {
                Cancel = child.gameObject;
            }
            else if (child.name == "rmRemoveAds")
            {
                RemoveAds = ((Component)(object)child).gameObject;
            }
            else if (child.name == "rmRestorePurchace")
            {
                Restore = ((Component)(object)child).gameObject;
            }
        }
        mSound = UnityEngine.Object.FindObjectOfType(typeof(Sound)) as Sound;
        LoadingScene = UnityEngine.Object.FindObjectOfType(typeof(label_screen)) as label_screen;
        mImport = (object)UnityEngine.Object.FindObjectOfType(typeof(ImportCs)) as ImportCs;
        yield return new WaitForSeconds(0.1f);
        settings.LOAD_MENU[7] = 1;
        isStart = true;
        ThisScene.SetActiveRecursively(false);
    }

    public virtual void OnEnable()
    {
        // Replays the intro only once Start has finished and settings.IS_LOADET is set.
        if (isStart && settings.IS_LOADET)
        {
            setRay();
        }
    }

    public virtual void setNewScene(GameObject Scene)
    {
        NewScene = Scene;
    }

    public virtual void Update()
    {
        // Random.Range(0, 10) returns 0..9, so values 5..9 (half the draws) replay the ray and
        // 0..4 pulse one random button.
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
                index = UnityEngine.Random.Range(0, mButtons.length);
                this.StartCoroutine_Auto(setColor((GameObject)mButtons[index]));
            }
            timeRand = Time.time + 5;
        }
        readRay();
        // Escape acts like Cancel, but only while settings.IS_LOADET is set. Otherwise stateUp
        // stays raised and is handled on a later frame once loading is done.
        if (((buttonRay)(object)Cancel.GetComponent(typeof(buttonRay))).stateUp || Input.GetKeyDown(KeyCode.Escape))
        {
            if (settings.IS_LOADET)
            {
                ((buttonRay)(object)Cancel.GetComponent(typeof(buttonRay))).stateUp = false;
                mSound.playButtonSound(1);
                LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, MainScene));
            }
        }
        // Clearing stateUp before acting makes one press run once rather than on every frame. The
        // remove-ads and restore buttons both end in mImport.initInapAds.
        if (((buttonRay)(object)RemoveAds.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)(object)RemoveAds.GetComponent(typeof(buttonRay))).stateUp = false;
            mSound.playButtonSound(1);
            mImport.initInapAds();
        }
        if (((buttonRay)(object)Restore.GetComponent(typeof(buttonRay))).stateUp)
        {
            ((buttonRay)(object)Restore.GetComponent(typeof(buttonRay))).stateUp = false;
            mSound.playButtonSound(1);
            mImport.initInapAds();
        }
    }

    public virtual void readRay()
    {
        if (DisplayRay.gameObject.active)
        {
            // Reveal order follows the ray: Cancel at offset 0.2, Restore at 0.4, RemoveAds at
            // 0.6. The active check keeps a fade from restarting each frame, since openColor
            // activates the object at once.
            if (!(DisplayRay.offset < 0.2f) && !Cancel.active)
            {
                this.StartCoroutine_Auto(openColor(Cancel));
            }
            if (!(DisplayRay.offset < 0.6f) && !RemoveAds.active)
            {
                this.StartCoroutine_Auto(openColor(RemoveAds));
            }
            if (!(DisplayRay.offset < 0.4f) && !Restore.active)
            {
                this.StartCoroutine_Auto(openColor(Restore));
            }
        }
    }

    public virtual void setRay()
    {
        mImport.doNotDisplayModuleAVKO();
        // Deactivating every button here is what lets readRay reveal them again as the ray
        // replays.
        for (int i = 0; i < mButtons.length; i++)
        {
            trans = (GameObject)mButtons[i];
            trans.active = false;
        }
        DisplayRay.startRay();
        mSound.playRaySound();
        timeRand = Time.time + 5;
    }

    /// <summary>
    /// Runs in three phases. First, alpha rises from 0 to 1 at 1.5 per second, taking about 0.67 s.
    /// Next, the grey level rises from the material's red value to 1 at the same rate. Last, it
    /// falls to 0.5 at 1 per second. For example, red 0.5 takes about 0.33 s up and 0.5 s down. The
    /// last two phases rebuild the colour as grey with alpha 1.
    /// </summary>
    public virtual IEnumerator openColor(GameObject obj)
    {
        obj.SetActiveRecursively(true);
        Color color = obj.renderer.material.color;
        color.a = 0;
        obj.renderer.material.color = color;
        float alpha = 0;
        while (alpha < 1)
        {
            alpha += 1.5f * UnityEngine.Time.deltaTime;
            Color fadeColor = obj.renderer.material.color;
            fadeColor.a = alpha;
            obj.renderer.material.color = fadeColor;
            yield return null;
        }
        alpha = obj.renderer.material.color.r;
        while (alpha < 1)
        {
            alpha += 1.5f * UnityEngine.Time.deltaTime;
            obj.renderer.material.color = new Color(alpha, alpha, alpha, 1f);
            yield return null;
        }
        while (alpha > 0.5f)
        {
            alpha -= 1 * UnityEngine.Time.deltaTime;
            obj.renderer.material.color = new Color(alpha, alpha, alpha, 1f);
            yield return null;
        }
    }

    /// <summary>
    /// Pulses one button. The grey level rises from its red value to 1 at 1 per second, then falls
    /// to 0.5 at 0.3 per second, which takes about 1.67 s.
    /// </summary>
    public virtual IEnumerator setColor(GameObject obj)
    {
        float brightness = obj.renderer.material.color.r;
        while (brightness < 1)
        {
            brightness += 1 * UnityEngine.Time.deltaTime;
            obj.renderer.material.color = new Color(brightness, brightness, brightness, 1f);
            yield return null;
        }
        while (brightness > 0.5f)
        {
            brightness -= 0.3f * UnityEngine.Time.deltaTime;
            obj.renderer.material.color = new Color(brightness, brightness, brightness, 1f);
            yield return null;
        }
    }

    /// <summary>
    /// Saves settings and calls disconectBilling before running the same transition back to
    /// MainScene that Cancel uses.
    /// </summary>
    public virtual void exitScene(string str)
    {
        settings.saveData();
        mImport.disconectBilling();
        LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, MainScene));
    }
}
