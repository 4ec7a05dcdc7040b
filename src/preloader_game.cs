/*
 * Loading-screen controller that survives scene changes. Start marks the parent object as
 * persistent and hides it. setNewScene begins an asynchronous scene load. Each Update draws a
 * progress bar along the bottom of the screen, then waits after the load for menu flags in
 * settings, a game flag or a 3-second timeout. After that it resets those flags and hands the menu
 * index to label_screen.closeLoad.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class preloader_game : MonoBehaviour {
    private AsyncOperation LoadingLevel;
    private GameObject RootObj;
    public TextMesh Text;
    private bool isLoadet1;
    private bool isLoadet2;
    private bool isStart;
    private float tempProgress;
    private string NewScene;
    private int SceneMenu;
    private label_screen LoadingScene;
    public GUITexture ScreenGui;
    private float timeSave;
    private int n = 1;

    public virtual void Start () {
        RootObj = transform.parent.gameObject;
        DontDestroyOnLoad (RootObj);
        // label_screen is looked up once here. Update later starts closeLoad on it.
        this.LoadingScene = UnityEngine.Object.FindObjectOfType (typeof(label_screen)) as label_screen;
        this.tempProgress = 0f;
        this.isLoadet1 = false;
        this.isLoadet2 = false;
        this.Text.text = "loading ...";
        this.ScreenGui.color = new Color (1f, 0f, 0f, 0.7f);
        this.ScreenGui.pixelInset = new Rect (0f, 0f, 0f, 0f);
        this.isStart = true;
        // Deactivates the persistent root and all its children until something activates it again.
        RootObj.SetActiveRecursively (false);
    }

    public virtual void Preloader () {
        if (LoadingLevel != null && !this.isLoadet1) {
            // The bar never shrinks: it keeps the larger of its own value and the real progress.
            // It also creeps upward at 0.01 per second, stopping at 0.9, so it keeps moving while
            // the loader's progress stalls.
            if (this.tempProgress < this.LoadingLevel.progress) this.tempProgress = this.LoadingLevel.progress;
            if (this.tempProgress + 0.01f * Time.deltaTime <= 0.9f)
                this.tempProgress = this.tempProgress + 0.01f * Time.deltaTime;
            // Bar width is the screen width times the progress, so 0.5 on a 1920-wide screen gives
            // 960 pixels. Its height is 2% of the screen height.
            this.ScreenGui.pixelInset = new Rect (0f, 0f, Screen.width * this.tempProgress, Screen.height * 0.02f);
        } else {
            this.ScreenGui.pixelInset = new Rect (0f, 0f, 0f, 0f);
        }
    }

    public virtual void setRoot () {
        RootObj = transform.parent.gameObject;
        DontDestroyOnLoad (RootObj);
    }

    public virtual IEnumerator setNewScene (string scene, int sMenu) {
        this.NewScene = scene;
        this.SceneMenu = sMenu;
        this.timeSave = 0;
        this.n = 1;
        this.isLoadet1 = false;
        this.isLoadet2 = false;
        this.Text.text = "loading ...";
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        // Loads the scene by name with low background priority. Update polls this operation; the
        // coroutine's yield only waits for it.
        this.LoadingLevel = Application.LoadLevelAsync (this.NewScene);
        yield return this.LoadingLevel;
    }

    public virtual void Update () {
        this.Preloader ();
        // Runs once per load. isLoadet1 blocks a repeat, and the timeout is set to 3 seconds after
        // the load completes.
        if (!this.isLoadet1 && this.LoadingLevel != null && this.LoadingLevel.isDone) {
            this.isLoadet1 = true;
            this.Text.text = "done";
            this.timeSave = Time.time + 3;
        }
        if (this.isLoadet1 && !this.isLoadet2) {
            this.n = 1;
            // Multiplies all LOAD_MENU entries together. Any 0 keeps the product at 0, so the
            // loader then waits for LOAD_GAME or the timeout. An empty array leaves n at 1 and
            // closes at once.
            for (var i = 0; i < settings.LOAD_MENU.Length; i++)
                this.n = this.n * settings.LOAD_MENU[i];
            if (settings.LOAD_GAME || this.n == 1 || Time.time > this.timeSave) {
                this.isLoadet2 = true;
                this.tempProgress = 0f;
                this.LoadingLevel = null;
                this.Text.text = string.Empty;
                // Clears the flags so the next load starts from zero, then lets label_screen close
                // the loading screen with the saved menu index.
                settings.LOAD_GAME = false;
                for (var i = 0; i < settings.LOAD_MENU.Length; i++)
                    settings.LOAD_MENU[i] = 0;
                this.LoadingScene.StartCoroutine (this.LoadingScene.closeLoad (this.SceneMenu));
            }
        }
    }
}
