/*
 * Draws a two-strip screen curtain: one strip grows down from the top edge and one grows up from
 * the bottom until they cover the screen, then both shrink back to reveal it. The strips are two
 * GUITextures shown with a camera, and all three are enabled only while an animation runs. The
 * closing and opening coroutines step a bar height each frame and call Label to resize both
 * strips. The scene-switching coroutines wait for a closing pass, swap scene objects, the
 * preloader or the global settings.IS_LOADET flag, then start an opening pass. Every pass writes
 * the shared hLabelTopDown, so overlapping passes overwrite each other's height each frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class label_screen : MonoBehaviour
{

    private Texture2D LabelTex;
    private Color mColor;
    /// <summary>
    /// Growth rate in pixels per second for each unit of speedPlus. Start sets it to Screen.height,
    /// so at speedPlus 3 the strips move three screen heights per second.
    /// </summary>
    private float speed;
    /// <summary>
    /// Current strip height in pixels, shared by Label and every pass: 0 shows nothing, 2/3 of the
    /// screen height is fully closed.
    /// </summary>
    private float hLabelTopDown;
    private bool drawGUI;

    /// <summary>
    /// Start dereferences ScreenGuiTop, ScreenGuiDown and Camera_1, so those three must be set
    /// before it runs or it throws.
    /// </summary>
    public GameObject PreloaderScreen;
    public GUITexture ScreenGuiTop;
    public GUITexture ScreenGuiDown;
    public Camera Camera_1;


    public virtual void Start()
    {
        // Scaling by the screen height makes a pass take the same time at any resolution.
        speed = Screen.height;
        hLabelTopDown = 0;

        // Both strips get the same opaque color and an empty inset, so nothing shows before the
        // first pass sizes them.
        ScreenGuiTop.color = new Color(0.01f, 0.0f, 0.09f, 1.0f);
        ScreenGuiTop.pixelInset = new Rect(0f, 0f, 0f, 0f);

        ScreenGuiDown.color = new Color(0.01f, 0.0f, 0.09f, 1.0f);
        ScreenGuiDown.pixelInset = new Rect(0f, 0f, 0f, 0f);

        // Everything stays hidden until a pass enables it.
        ScreenGuiTop.enabled = false;
        ScreenGuiDown.enabled = false;
        Camera_1.enabled = false;
    }


    public virtual void Label()
    {
        // The top strip starts at Screen.height - h and the bottom strip at 0, both with height h.
        // At h = 2H/3 the top strip spans H/3..H and the bottom one spans 0..2H/3, so they overlap
        // in the middle third.
        ScreenGuiTop.pixelInset = new Rect(0, Screen.height - hLabelTopDown, Screen.width, hLabelTopDown);

        ScreenGuiDown.pixelInset = new Rect(0, 0, Screen.width, hLabelTopDown);
    }

    public virtual IEnumerator closeGame()
    {
        yield return StartCoroutine(CloseLabel(3));
        Application.Quit();
    }

    public virtual IEnumerator NewSceneStart(GameObject ThisScene, GameObject NewScene)
    {


        // The opening pass is started, not awaited, so a caller waiting on this coroutine resumes
        // while the strips are still opening.
        yield return StartCoroutine(CloseLabel(3));

        Destroy(ThisScene);

        NewScene.SetActiveRecursively(true);

        StartCoroutine(OpenLabel(3));
    }

    /// <summary>
    /// Swaps in the scene with no curtain animation.
    /// </summary>
    public virtual void openMenuScene2(GameObject NewScene)
    {
        NewScene.SetActiveRecursively(true);

    }

    public virtual IEnumerator NewSceneOpen(GameObject ThisScene, GameObject NewScene)
    {
        yield return StartCoroutine(CloseLabel(3));


        // The old scene is deactivated, not destroyed, so it can be shown again later.
        ThisScene.SetActiveRecursively(false);

        NewScene.SetActiveRecursively(true);


        StartCoroutine(OpenLabel(3));
    }

    public virtual IEnumerator NewSceneOpenTime(GameObject ThisScene, GameObject NewScene)
    {
        // Uses the real-time passes, which keep moving even when Time.timeScale makes deltaTime
        // zero.
        yield return StartCoroutine(CloseLabelTime(3));


        ThisScene.SetActiveRecursively(false);

        NewScene.SetActiveRecursively(true);


        StartCoroutine(OpenLabelTime(3));
    }

    public virtual IEnumerator NewSceneOpenData(GameObject ThisScene, GameObject NewScene)
    {
        yield return StartCoroutine(CloseLabel(3));


        ThisScene.SetActiveRecursively(false);

        NewScene.SetActiveRecursively(true);

        ((scene_getcoins)NewScene.GetComponentInChildren(typeof(scene_getcoins))).setNewScene(ThisScene);

        StartCoroutine(OpenLabel(3));
    }

    public virtual IEnumerator SceneMenuLoad(GameObject ThisScene, string scene, int sceneMenu)
    {
        yield return StartCoroutine(CloseLabel(3));
        settings.IS_LOADET = false;

        // ThisScene may be null here, unlike in SceneGameLoad.
        if (ThisScene != null)
            ThisScene.SetActiveRecursively(false);

        PreloaderScreen.SetActiveRecursively(true);
        // This coroutine waits for the opening pass, so the preloader is fully visible before the
        // old zones are destroyed and loading starts.
        yield return StartCoroutine(OpenLabel(3));

        GameObject Zones = GameObject.Find("_zones");

        if (Zones != null)
            Destroy(Zones);

        Resources.UnloadUnusedAssets();


        ((preloader_game)PreloaderScreen.GetComponentInChildren(typeof(preloader_game))).StartCoroutine(((preloader_game)PreloaderScreen.GetComponentInChildren(typeof(preloader_game))).setNewScene(scene, sceneMenu));
    }

    public virtual IEnumerator SceneGameLoad(GameObject ThisScene, string scene, int sceneMenu)
    {
        yield return StartCoroutine(CloseLabel(3));
        settings.IS_LOADET = false;

        // This method has no null check, so ThisScene must be non-null.
        ThisScene.SetActiveRecursively(false);

        PreloaderScreen.SetActiveRecursively(true);
        yield return StartCoroutine(OpenLabel(3));

        GameObject Menu = GameObject.Find("OptionsMenu");

        // Each menu sub-scene referenced by scene_menu is destroyed before loading the game scene.
        // This is skipped when no object named OptionsMenu exists.
        if (Menu != null)
        {
            Destroy(((scene_menu)Menu.GetComponent(typeof(scene_menu))).MainScene);
            Destroy(((scene_menu)Menu.GetComponent(typeof(scene_menu))).SettingsScene);
            Destroy(((scene_menu)Menu.GetComponent(typeof(scene_menu))).ZoneSelectScene);
            Destroy(((scene_menu)Menu.GetComponent(typeof(scene_menu))).HelpScene);
            Destroy(((scene_menu)Menu.GetComponent(typeof(scene_menu))).GarageScene);
            Destroy(((scene_menu)Menu.GetComponent(typeof(scene_menu))).GetCoinsScene);


        }

        Resources.UnloadUnusedAssets();


        ((preloader_game)PreloaderScreen.GetComponentInChildren(typeof(preloader_game))).StartCoroutine(((preloader_game)PreloaderScreen.GetComponentInChildren(typeof(preloader_game))).setNewScene(scene, sceneMenu));
    }




    public virtual IEnumerator closeLoad(int sceneMenu)
    {
        yield return StartCoroutine(CloseLabel(3));
        // The preloader is hidden while the curtain is closed, then the menu chosen by sceneMenu
        // is opened behind it.
        PreloaderScreen.SetActiveRecursively(false);
        settings.IS_LOADET = true;
        GameObject Menu = GameObject.Find("OptionsMenu");
        if (Menu != null)
            ((scene_menu)Menu.GetComponent(typeof(scene_menu))).openMenu(sceneMenu);

        StartCoroutine(OpenLabel(3));
    }

    public virtual IEnumerator CloseLabel(float speedPlus)
    {
        drawGUI = true;

        ScreenGuiTop.enabled = true;
        ScreenGuiDown.enabled = true;
        Camera_1.enabled = true;


        // Each pass keeps its own local height and copies it into hLabelTopDown before calling
        // Label.
        float height = 0;


        float saveDelta = Time.deltaTime;

        // Screen.height is an int, so the target uses integer division: for H = 1000 it is 2000/3
        // = 666.
        while (height < 2 * Screen.height / 3)
        {
            hLabelTopDown = height;

            Label();

            // This check damps a single slow frame. With a previous delta of 0.016 and a current
            // one of 0.05, 0.05 is not below 0.024, so the step uses 0.016. saveDelta still
            // becomes 0.05, so a second 0.05 frame is accepted, since 0.05 < 0.075.
            if (Time.deltaTime < 1.5f * saveDelta)
            {
                height += (speed * speedPlus * Time.deltaTime);
                saveDelta = Time.deltaTime;
            }
            else
            {
                height += (speed * speedPlus * saveDelta);
                saveDelta = Time.deltaTime;
            }

            yield return null;
        }

        // The loop overshoots by up to one step, so the height is snapped to the exact target
        // before the final resize.
        height = 2 * Screen.height / 3;
        hLabelTopDown = height;

        Label();
        drawGUI = false;

        // The strips and camera are turned off again once closing completes.
        ScreenGuiTop.enabled = false;
        ScreenGuiDown.enabled = false;
        Camera_1.enabled = false;

    }

    public virtual IEnumerator CloseLabelTime(float speedPlus)
    {
        drawGUI = true;

        ScreenGuiTop.enabled = true;
        ScreenGuiDown.enabled = true;
        Camera_1.enabled = true;

        // Each loop pass measures the real time since the previous pass, then resets timeTemp to
        // now.
        float timeTemp = Time.realtimeSinceStartup;

        float height = 0;

        float saveDelta = Time.deltaTime;

        while (height < 2 * Screen.height / 3)
        {
            hLabelTopDown = height;

            Label();

            // This applies the same slow-frame rule as CloseLabel, but to real elapsed time
            // instead of the scaled deltaTime.
            if (Time.realtimeSinceStartup - timeTemp < 1.5f * saveDelta)
            {
                height += (speed * speedPlus * (Time.realtimeSinceStartup - timeTemp));
                saveDelta = (Time.realtimeSinceStartup - timeTemp);
                timeTemp = Time.realtimeSinceStartup;
            }
            else
            {
                height += (speed * speedPlus * saveDelta);
                saveDelta = (Time.realtimeSinceStartup - timeTemp);
                timeTemp = Time.realtimeSinceStartup;
            }

            yield return null;
        }

        height = 2 * Screen.height / 3;
        hLabelTopDown = height;

        Label();
        drawGUI = false;


        ScreenGuiTop.enabled = false;
        ScreenGuiDown.enabled = false;
        Camera_1.enabled = false;

    }



    public virtual IEnumerator OpenLabel(float speedPlus)
    {
        drawGUI = true;

        ScreenGuiTop.enabled = true;
        ScreenGuiDown.enabled = true;
        Camera_1.enabled = true;

        // Starts fully closed and shrinks until the height reaches 0 or below.
        float height = 2 * Screen.height / 3;

        float saveDelta = Time.deltaTime;

        while (height > 0)
        {
            hLabelTopDown = height;

            Label();

            if (Time.deltaTime < 1.5f * saveDelta)
            {
                height -= (speed * speedPlus * Time.deltaTime);
                saveDelta = Time.deltaTime;
            }
            else
            {
                height -= (speed * speedPlus * saveDelta);
                saveDelta = Time.deltaTime;
            }



            yield return null;
        }

        // The height is snapped to 0 so Label leaves both strips with zero height.
        height = 0;

        hLabelTopDown = height;
        Label();
        drawGUI = false;

        ScreenGuiTop.enabled = false;
        ScreenGuiDown.enabled = false;
        Camera_1.enabled = false;
    }

    public virtual IEnumerator OpenLabelTime(float speedPlus)
    {
        drawGUI = true;

        ScreenGuiTop.enabled = true;
        ScreenGuiDown.enabled = true;
        Camera_1.enabled = true;
        float timeTemp = Time.realtimeSinceStartup;

        float height = 2 * Screen.height / 3;

        float saveDelta = Time.deltaTime;

        while (height > 0)
        {
            hLabelTopDown = height;

            Label();

            // This uses the real-time slow-frame rule, as in CloseLabelTime.
            if (Time.realtimeSinceStartup - timeTemp < 1.5f * saveDelta)
            {
                height -= (speed * speedPlus * (Time.realtimeSinceStartup - timeTemp));
                saveDelta = Time.realtimeSinceStartup - timeTemp;
                timeTemp = Time.realtimeSinceStartup;
            }
            else
            {
                height -= (speed * speedPlus * saveDelta);
                saveDelta = Time.realtimeSinceStartup - timeTemp;
                timeTemp = Time.realtimeSinceStartup;
            }



            yield return null;
        }

        height = 0;

        hLabelTopDown = height;
        Label();
        drawGUI = false;

        ScreenGuiTop.enabled = false;
        ScreenGuiDown.enabled = false;
        Camera_1.enabled = false;
    }

    /// <summary>
    /// This matches CloseLabel, except that it leaves drawGUI true and keeps both strips and the
    /// camera enabled. The screen therefore stays covered after it ends.
    /// </summary>
    public virtual IEnumerator CloseLabelFinish(float speedPlus)
    {
        drawGUI = true;

        ScreenGuiTop.enabled = true;
        ScreenGuiDown.enabled = true;
        Camera_1.enabled = true;

        float height = 0;


        float saveDelta = Time.deltaTime;

        while (height < 2 * Screen.height / 3)
        {
            hLabelTopDown = height;

            Label();

            if (Time.deltaTime < 1.5f * saveDelta)
            {
                height += (speed * speedPlus * Time.deltaTime);
                saveDelta = Time.deltaTime;
            }
            else
            {
                height += (speed * speedPlus * saveDelta);
                saveDelta = Time.deltaTime;
            }

            yield return null;
        }

        height = 2 * Screen.height / 3;
        hLabelTopDown = height;

        // Nothing here turns the strips off, so they remain visible at full height.
        Label();

    }
    public virtual void Main()
    {
    }
}
