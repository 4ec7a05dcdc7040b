/*
 * Runs a scripted motorcycle tutorial as a numbered state machine kept in static fields. Start
 * gathers scene objects, hides the hint texts and body parts, resets the statics through setStart
 * and builds the bike mesh with CombineMoto. Other scripts advance the tutorial by calling
 * setState with the next number. Pausing steps stop the bike, fade in Cover, show a hint and move
 * the highlighted buttons onto the HelpMenu layer. A mouse release while PAUSE is set makes Update
 * call resetState for the current STATE, which undoes that step and may unlock a power-up on the
 * controller, while FixedUpdate separately times a three-second ghost effect.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class scene_tutorial : MonoBehaviour {
    /// <summary>
    /// PAUSE is true while a hint is on screen, and Update uses it to send the next mouse release
    /// to resetState. These fields are static, so they keep their values across a scene reload;
    /// that is why setStart resets them on every Start.
    /// </summary>
    [System.NonSerialized]
    public static bool PAUSE = false;                       //состояния выводимых инфо блоков
    [System.NonSerialized]
    public static int STATE = 0;                            // номер состояния
    [System.NonSerialized]
    public static float TIME_TEMP = 0;                      // тайм состояния
    [System.NonSerialized]
    public static bool START_ZONE = false;                  // старт игры камера отъезжает от мотоуа и включается мотоцикл
    [System.NonSerialized]
    public static bool MOTO_CONTROL = true;                // флаг управления мотоциклом
    [System.NonSerialized]
    public static bool MOTO_CRASH = false;                  //флаг на то, будет взрыв
    [System.NonSerialized]
    public static float TIME_STOP = 0;                      // Таймер для остановки времени при столкновении

	/// <summary>
	/// Controller.movSpeed as it was when a step paused the bike, written back by resetState so the
	/// bike resumes at the same speed.
	/// </summary>
	private float SPEED_TEMP=0;

    public GameObject Cover;                                // Объект для заднего фона в обучении
    public GameObject buttonLeft;                           // Объекты Кнопок меню лево на которые ссылаемся для подсветки
    public GameObject buttonRight;                          // Объекты Кнопок меню право на которые ссылаемся для подсветки
    public GameObject buttonNitro;                          // Объекты Кнопок меню Нитро на которые ссылаемся для подсветки
    public GameObject buttonTScale;                         // Объекты Кнопок меню TScale на которые ссылаемся для подсветки
    public GameObject buttonGhost;                          // Объекты Кнопок меню Ghost на которые ссылаемся для подсветки
    public GameObject buttonTRewind;                        // Объекты Кнопок меню TRewind на которые ссылаемся для подсветки
    public GameObject buttonClose;                          // Объекты Кнопок меню ВЫХОД в меню
    public GameObject Indicator;                            // Объект индикатора
    public Transform targetText;                            // Объекта с текстовые слои обучения
    public GameObject TextTap;                              //Текст для перехда к следующему обучению
    public AnimationClip ClipSelect;                        // анимация для нажатия на экран
    public AnimationClip ClipSelectButtons;                 // анимация для кнопок в меню
    private Animation AnimButton;
    public int index;
    private Array objText;                                  // все тексты подсказок
    private GameObject trans;                               // объект текста подсказок
    private controller_tutorial Controller;
    private animation_moto_tutorial AnimationMoto;
    private camera_transform_tutorial CameraTransform;
    private TimeRewind_tutorial mTimeRewind;                 //скрипт перемотки времени самой игры
    private Sound mSound;

    public Transform targetObjBody;                          // Обьект с параметрами состояния кузова
    public Transform targetObjElement;                       // Обьект с параметрами состояния частей кузова
    /// <summary>
    /// One Array per child of targetObjBody, each listing that child's own children, so objB[i][j]
    /// is variant j of body group i.
    /// </summary>
    private Array[] objB;                                   // массив объектов для управления отображением параметров кузова по состоянию
    private GameObject transB;                               // Объекты параметры кузова
    private Array objE;                                     // массив объектов для управления отображением параметров частей кузова по состоянию
    private GameObject transE;                               // Объекты параметры частей кузова
    /// <summary>
    /// Element objects switched on by CombineMoto; FixedUpdate hides and shows exactly these while
    /// the ghost effect runs.
    /// </summary>
    public Array openE;                                     //массив открытых частей

    CombineChildrenPro Combine;                             // объект скрипта объединения мешей мотоцикла
    GameObject Moto;
    private bool isShield;

    Light GlobalLightDown;                                 // Переменные для изменения фонового цвета задника
    Light GlobalLightUp;   
    Color startColor;
    Color alarmColor = new Color(1f, 0, 0, 1f);
    private float timeStop;
    
    private buttonRay Pause;                                 //скрипт выставления паузы игры

    public Material MaterialBase;                           // материал мотоцикла
    public Material MaterialGhost;                          // материал мотоцикла Ghost

    /// <summary>
    /// Set when the ghost setup in FixedUpdate has run, so that setup happens once per activation.
    /// </summary>
    private bool setMaterial;
    /// <summary>
    /// Time.time at which the current ghost effect ends.
    /// </summary>
    private float timeStopGhost;
    private label_screen LoadingScene;						//скрипт загрузки новой сцены
	private bool start;

    //----------------------------------
    public IEnumerator Start() {
        // Objects are looked up by exact name. If a name is missing, Find returns null and the
        // GetComponent call on it throws.
        GlobalLightDown = (Light)GameObject.Find("global_light_down").GetComponent(typeof(Light));
        GlobalLightUp = (Light)GameObject.Find("global_light_up").GetComponent(typeof(Light));
        Moto = GameObject.Find("motomesh");
        Controller = (controller_tutorial)GameObject.Find("controller_transform").GetComponent(typeof(controller_tutorial));
        AnimationMoto = (animation_moto_tutorial)GameObject.Find("motorcycle").GetComponent(typeof(animation_moto_tutorial));
        CameraTransform = (camera_transform_tutorial)GameObject.Find("Camera").GetComponent(typeof(camera_transform_tutorial));
        mTimeRewind = (TimeRewind_tutorial)GameObject.Find("controller_transform").GetComponent(typeof(TimeRewind_tutorial));
        Pause = (buttonRay)GameObject.Find("gmPause").GetComponent(typeof(buttonRay));
        mSound = FindObjectOfType(typeof(Sound)) as Sound;
        LoadingScene = FindObjectOfType(typeof(label_screen)) as label_screen;
        mSound.playSoundFon(1);
        

        //---------части обьекта С текстом (каждый обьект содержит текст и служит триггером для того чтобы определить какое сейчас состояние
        index = 0;
        objText = new Array();
        // Hints are collected in the child order of targetText, and setState picks them by index,
        // so reordering those children changes which hint each step shows.
        foreach (Transform child in targetText.transform) {
            objText.Add(child.gameObject);
        }
        int i;
        for (i = 0; i < objText.length; i++) {
            trans = (GameObject)objText[i];
            trans.active = false;
        }
        TextTap.active = false;
        Cover.active = false;
        GlobalLightUp.enabled = false;
        startColor = GlobalLightDown.color;
        START_ZONE = false;
        openE = new Array();
        //----------------------
        objE = new Array();
        i = 0;
        // Elements are also kept in child order; CombineMoto relies on indices 0 and 8.
        foreach (Transform child in targetObjElement.transform) {
            objE.Add(child.gameObject);
        }
        for (i = 0; i < objE.length; i++) {
            transE = (GameObject)objE[i];
            transE.SetActiveRecursively(false);
        }

        // The outer array is sized to the child count first, and i is reused as the group index
        // while filling it.
        objB = new Array[targetObjBody.childCount];
        i = 0;

        foreach (Transform child in targetObjBody.transform) {
            objB[i] = new Array();
            foreach (Transform childT in child.transform) {
                objB[i].Add(childT.gameObject);
            }
            i++;
        }

        // Must run on every start, because the static fields still hold the values from the
        // previous play.
        setStart();

        // CombineMoto reads objB and objE, so it has to come after the loops that fill them.
        CombineMoto();

		start=true;
        // LOAD_GAME is raised only after a 0.2 second wait, so everything above is already set up
        // when it turns true.
        yield return new WaitForSeconds(0.2f);
        settings.LOAD_GAME = true;
      
    }


    // Update is called once per frame
    public void Update() {
        // Escape or a release on the close button leaves for the menu. stateUp is cleared at once
        // so that a single release triggers only one exit; the data is saved and the background
        // sound stopped before the menu scene loads.
        if (Input.GetKeyDown(KeyCode.Escape) || ((buttonRay)buttonClose.GetComponent(typeof(buttonRay))).stateUp)           //exit
        {
            ((buttonRay)buttonClose.GetComponent(typeof(buttonRay))).stateUp = false;
            mSound.playButtonSound(1);
            settings.saveData();
            mSound.stopSoundFon();
            LoadingScene.StartCoroutine(LoadingScene.SceneMenuLoad(null, "menu_scene", 5));
        }
        else if (Input.GetMouseButtonUp(0) && PAUSE) {
            mSound.playButtonSound(1);
            resetState(STATE);
        }
    }

    public void FixedUpdate() {
        // The first FixedUpdate that sees settings.IS_GHOST swaps in the ghost material and turns
        // off collisions between layers 11 and 22. It schedules the end three seconds ahead and
        // hides the parts listed in openE.
        if (settings.IS_GHOST && !setMaterial) {
            setMaterial = true;
            Moto.renderer.material = MaterialGhost;
            Physics.IgnoreLayerCollision(11, 22, true);
            timeStopGhost = Time.time + 3;
            for (int i = 0; i < openE.length; i++) {
                transE = (GameObject)openE[i];
                transE.SetActiveRecursively(false);
            }
        }
        // Reverts the ghost effect: it clears both flags, restores MaterialBase and the
        // collisions, and shows the openE parts again. Example: an effect set up at Time.time 10.0
        // ends on the first FixedUpdate at or after 13.0.
        if (settings.IS_GHOST && Time.time >= timeStopGhost) {
            setMaterial = false;
            settings.IS_GHOST = false;
            Moto.renderer.material = MaterialBase;
            Physics.IgnoreLayerCollision(11, 22, false);
            for (int i = 0; i < openE.length; i++) {
                transE = (GameObject)openE[i];
                transE.SetActiveRecursively(true);
            }
        }
    }



    /// <summary>
    /// Builds the bike from a fixed selection of body variants and elements, then merges it with
    /// CombineChildrenPro and gives the result MaterialBase.
    /// </summary>
    public virtual void CombineMoto() {
        if (Moto.GetComponent(typeof(Renderer))) Moto.renderer.materials = new Material[0];
        // Every body variant is deactivated but has its own renderer, or the renderers of its
        // direct children, enabled, so whichever variant is switched on below is ready to render.
        for (int i = 0; i < objB.Length; i++) {
            for (int j = 0; j < objB[i].length; j++) {
                transB = (GameObject)objB[i][j];
                transB.SetActiveRecursively(false);

                if (transB.GetComponent(typeof(Renderer))) transB.renderer.enabled = true;
                else {
                    foreach (Transform child in transB.transform) {
                        child.gameObject.renderer.enabled = true;
                    }
                }

            }
        }
        for (int i = 0; i < objE.length; i++) {
            transE = (GameObject)objE[i];
            transE.SetActiveRecursively(false);
        }

        // Fixed build: the first variant of groups 0, 1 and 3 plus elements 8 and 0. This needs at
        // least four body groups and nine elements, or the indexing throws. The elements go into
        // openE so that ghost mode can toggle them.
        transB = (GameObject)objB[0][0];
        transB.SetActiveRecursively(true);
        transB = (GameObject)objB[1][0];
        transB.SetActiveRecursively(true);
        transE = (GameObject)objE[8];
        transE.SetActiveRecursively(true);
        openE.Add(transE);
        // Group 2's first variant is added only when settings.openObj[2][0] equals 1, compared as
        // objects through the Boo runtime equality helper.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object)settings.openObj[2][0], (object)1)) {
            transB = (GameObject)objB[2][0];
            transB.SetActiveRecursively(true);
        }

        transB = (GameObject)objB[3][0];
        transB.SetActiveRecursively(true);
        transE = (GameObject)objE[0];
        transE.SetActiveRecursively(true);
        openE.Add(transE);

        // Combine is called only after the selection above is final. The component is then
        // disabled, and the merged renderer gets MaterialBase, which FixedUpdate swaps during
        // ghost mode.
        Combine = (CombineChildrenPro)Moto.GetComponent(typeof(CombineChildrenPro));
        Combine.Combine();
        Combine.enabled = false;
        Moto.renderer.material = MaterialBase;
        
    }
		//-------------------------------------------------Анимирование текстовых слоев по очереди-----------------------------------


    public virtual void setStart() {
        // STATE 0 means the next call setState accepts is setState(1).
        index = 0;
        PAUSE = false;
        STATE = 0;
        TIME_TEMP = 0;
        START_ZONE = false;
        MOTO_CONTROL = true;
        MOTO_CRASH = false;
        TIME_STOP = 0;
        SPEED_TEMP = 0;
    }

    // ---------------------------------------------------------------SET STATE--------------------------------------------    
    public virtual void setState(int state) {
        // Only the step directly after the current one is applied. Example: with STATE 3,
        // setState(4) runs, but a repeated setState(3) or a skipping setState(5) returns at once,
        // so a duplicate call does nothing.
        if (state - STATE != 1) return;
        // The pausing steps (1, 2, 3, 6, 7, 8, 10 and 13) share one pattern: control off, PAUSE
        // on, speed saved and then zeroed, Cover faded in and a hint shown. Every step except 13
        // also shows the tap text.
        if (state == 1) {
            MOTO_CONTROL = false;
            PAUSE = true;
            STATE = 1;
            SPEED_TEMP=Controller.movSpeed;
            Controller.movSpeed =0;
            StartCoroutine(openColor(Cover));
            trans = (GameObject)objText[0];
            trans.active = true;
            TextTap.active = true;

            // Highlighted buttons sit on the HelpMenu layer while the hint is up, and resetState
            // returns them to GameMenu.
            buttonLeft.layer = LayerMask.NameToLayer("HelpMenu");
            buttonRight.layer = LayerMask.NameToLayer("HelpMenu");

            // The clip is registered under the name clip_select, which resetState uses to find it
            // and reverse it.
            AnimButton = (Animation)buttonLeft.GetComponent(typeof(Animation));
            AnimButton.AddClip(ClipSelect, "clip_select");
            AnimButton.Play("clip_select");

            AnimButton = (Animation)buttonRight.GetComponent(typeof(Animation));
            AnimButton.AddClip(ClipSelect, "clip_select");
            AnimButton.Play("clip_select");



        } else if (state == 2) {
            MOTO_CONTROL = false;
            PAUSE = true;
            STATE = 2;
            SPEED_TEMP=Controller.movSpeed;
            Controller.movSpeed =0;
            StartCoroutine(openColor(Cover));
            trans = (GameObject)objText[1];
            trans.active = true;
            TextTap.active = true;

            // For the indicator, every object under it is relayered, not just one object.
            ChangeLayersRecursively(Indicator.transform, "HelpMenu");

        } else if (state == 3) {
            MOTO_CONTROL = false;
            PAUSE = true;
            STATE = 3;
            SPEED_TEMP=Controller.movSpeed;
            Controller.movSpeed =0;
            StartCoroutine(openColor(Cover));
            trans = (GameObject)objText[2];
            trans.active = true;
            TextTap.active = true;
        } else if (state == 4) {
            // Steps 4 and 5 don't pause. They set the controller's dMovR and movSpeedR and play a
            // lean: step 4 uses -11 with SetLeft, and step 5 uses 11 with SetRight.
            STATE = 4;
            Controller.dMovR = 10;
            Controller.movSpeedR = -11;
            AnimationMoto.StartCoroutine(AnimationMoto.SetLeft(0.5f));
        } else if (state == 5) {
            STATE = 5;
            Controller.dMovR = 10;
            Controller.movSpeedR = 11;
            AnimationMoto.StartCoroutine(AnimationMoto.SetRight(0.5f));
        } else if (state == 6) {
            MOTO_CONTROL = false;
            PAUSE = true;
            STATE = 6;
            SPEED_TEMP=Controller.movSpeed;
            Controller.movSpeed =0;
            StartCoroutine(openColor(Cover));
            // Hint indices do not follow step order: step 7 shows objText[5] and step 8 shows
            // objText[4].
            trans = (GameObject)objText[3];
            trans.active = true;
            TextTap.active = true;

            buttonNitro.layer = LayerMask.NameToLayer("HelpMenu");
            // The nitro, ghost, TScale and rewind highlights play ClipSelectButtons on the
            // button's parent, not on the button itself.
            AnimButton = (Animation)buttonNitro.transform.parent.gameObject.GetComponent(typeof(Animation));
            AnimButton.AddClip(ClipSelectButtons, "clip_select");
            AnimButton.Play("clip_select");

        } else if (state == 7) {
            MOTO_CONTROL = false;
            PAUSE = true;
            STATE = 7;
            SPEED_TEMP=Controller.movSpeed;
            Controller.movSpeed =0;
            StartCoroutine(openColor(Cover));
            trans = (GameObject)objText[5];
            trans.active = true;
            TextTap.active = true;

            buttonGhost.layer = LayerMask.NameToLayer("HelpMenu");
            AnimButton = (Animation)buttonGhost.transform.parent.gameObject.GetComponent(typeof(Animation));
            AnimButton.AddClip(ClipSelectButtons, "clip_select");
            AnimButton.Play("clip_select");
        } else if (state == 8) {
            MOTO_CONTROL = false;
            PAUSE = true;
            STATE = 8;
        
            SPEED_TEMP=Controller.movSpeed;
            Controller.movSpeed =0;
            StartCoroutine(openColor(Cover));
            trans = (GameObject)objText[4];
            trans.active = true;
            TextTap.active = true;

            buttonTScale.layer = LayerMask.NameToLayer("HelpMenu");
            AnimButton = (Animation)buttonTScale.transform.parent.gameObject.GetComponent(typeof(Animation));
            AnimButton.AddClip(ClipSelectButtons, "clip_select");
            AnimButton.Play("clip_select");

        }
        else if (state == 9) {
            STATE = 9;
            // Step 9 only turns on isTScale and doesn't pause.
            Controller.isTScale = true;

        } else if (state == 10) {
            MOTO_CONTROL = false;
            PAUSE = true;
            STATE = 10;
            SPEED_TEMP=Controller.movSpeed;
            Controller.movSpeed =0;
            StartCoroutine(openColor(Cover));
            trans = (GameObject)objText[6];
            trans.active = true;
            TextTap.active = true;

            buttonTRewind.layer = LayerMask.NameToLayer("HelpMenu");
            AnimButton = (Animation)buttonTRewind.transform.parent.gameObject.GetComponent(typeof(Animation));
            AnimButton.AddClip(ClipSelectButtons, "clip_select");
            AnimButton.Play("clip_select");
            // Step 10 also pauses the rewind script, and resetState(10) releases it.
            mTimeRewind.setPause(true);

        } else if (state == 11) {
            // Step 11 only records the state, so that setState(12) can be accepted next.
            STATE = 11;

        } else if (state == 12) {
            STATE = 12;
            Controller.dMovR = 10;
            Controller.movSpeedR = 12;
            AnimationMoto.StartCoroutine(AnimationMoto.SetRight(0.5f));

        } else if (state == 13) {
            // Step 13 shows the last hint with no tap text and no button highlight. The release
            // that follows goes to resetState(13).
            MOTO_CONTROL = false;
            PAUSE = true;
            STATE = 13;
            SPEED_TEMP=Controller.movSpeed;
            Controller.movSpeed =0;

            StartCoroutine(openColor(Cover));
            trans = (GameObject)objText[7];
            trans.active = true;

        }
    }

    // ------------------------------------------------ Reset STATE---------------------------------------------
    public virtual void resetState(int state) {
        // Each branch restores the saved speed, fades Cover out and hides the hint through trans,
        // which still points to the hint setState showed. It then returns the buttons to GameMenu.
        // States without a branch here (4, 5, 9, 11, 12) do nothing.
        if (state == 1) {
            PAUSE = false;
            MOTO_CONTROL = true;
            Controller.movSpeed = SPEED_TEMP;
            // Closing the first hint starts a left move with -9 at dMovR 10.
            Controller.dMovR = 10;
            Controller.movSpeedR = -9;
            AnimationMoto.StartCoroutine(AnimationMoto.SetLeft(0.5f));

            StartCoroutine(closeColor(Cover));
            trans.active = false;
            TextTap.active = false;

            buttonLeft.layer = LayerMask.NameToLayer("GameMenu");
            buttonRight.layer = LayerMask.NameToLayer("GameMenu");

            AnimButton = (Animation)buttonLeft.GetComponent(typeof(Animation));
            // Negating the clip speed makes the clip run backward from its current point, and
            // WrapMode.Once keeps it from looping, so the highlight winds down once.
            AnimButton["clip_select"].speed = -AnimButton["clip_select"].speed;
            AnimButton["clip_select"].wrapMode = UnityEngine.WrapMode.Once;

            AnimButton = (Animation)buttonRight.GetComponent(typeof(Animation));
            AnimButton["clip_select"].speed = -AnimButton["clip_select"].speed;
            AnimButton["clip_select"].wrapMode = UnityEngine.WrapMode.Once;


        } else if (state == 2) {
            PAUSE = false;
            MOTO_CONTROL = true;
            Controller.movSpeed = SPEED_TEMP;
            StartCoroutine(closeColor(Cover));
            trans.active = false;
            TextTap.active = false;
            ChangeLayersRecursively(Indicator.transform, "GameMenu");

        } else if (state == 3) {
            PAUSE = false;
            MOTO_CONTROL = true;
            Controller.movSpeed = SPEED_TEMP;
            StartCoroutine(closeColor(Cover));
            trans.active = false;
            TextTap.active = false;
        } else if (state == 6) {
            PAUSE = false;
            MOTO_CONTROL = true;
            Controller.movSpeed = SPEED_TEMP;

            StartCoroutine(closeColor(Cover));
            trans.active = false;
            TextTap.active = false;

            buttonNitro.layer = LayerMask.NameToLayer("GameMenu");
            AnimButton = (Animation)buttonNitro.transform.parent.gameObject.GetComponent(typeof(Animation));
            AnimButton["clip_select"].speed = -AnimButton["clip_select"].speed;
            AnimButton["clip_select"].wrapMode = UnityEngine.WrapMode.Once;
            // Each power-up is turned on in the controller only when its hint closes: nitro here,
            // ghost at step 7 and rewind at step 10.
            Controller.isNitro = true;
        } else if (state == 7) {
            PAUSE = false;
            MOTO_CONTROL = true;
            Controller.movSpeed = SPEED_TEMP;
            StartCoroutine(closeColor(Cover));
            trans.active = false;
            TextTap.active = false;
            buttonGhost.layer = LayerMask.NameToLayer("GameMenu");
            AnimButton = (Animation)buttonGhost.transform.parent.gameObject.GetComponent(typeof(Animation));
            AnimButton["clip_select"].speed = -AnimButton["clip_select"].speed;
            AnimButton["clip_select"].wrapMode = UnityEngine.WrapMode.Once;
            Controller.isGhost = true;
				
        } else if (state == 8) {
            PAUSE = false;
            MOTO_CONTROL = true;
            Controller.movSpeed = SPEED_TEMP;
            StartCoroutine(closeColor(Cover));
            trans.active = false;
            TextTap.active = false;
            buttonTScale.layer = LayerMask.NameToLayer("GameMenu");
            AnimButton = (Animation)buttonTScale.transform.parent.gameObject.GetComponent(typeof(Animation));
            AnimButton["clip_select"].speed = -AnimButton["clip_select"].speed;
            AnimButton["clip_select"].wrapMode = UnityEngine.WrapMode.Once;

            // After the TScale hint the bike steers right with dMovR 1, movSpeedR 9 and a 0.7
            // lean.
            Controller.dMovR = 1;
            Controller.movSpeedR = 9;
            AnimationMoto.StartCoroutine(AnimationMoto.SetRight(0.7f));

        }
        else if (state == 10) {
            PAUSE = false;
            MOTO_CONTROL = true;
			Controller.movSpeed = SPEED_TEMP;
            StartCoroutine(closeColor(Cover));
            trans.active = false;
            TextTap.active = false;
            buttonTRewind.layer = LayerMask.NameToLayer("GameMenu");
            AnimButton = (Animation)buttonTRewind.transform.parent.gameObject.GetComponent(typeof(Animation));
            AnimButton["clip_select"].speed = -AnimButton["clip_select"].speed;
            AnimButton["clip_select"].wrapMode = UnityEngine.WrapMode.Once;
            mTimeRewind.setPause(false);
            Controller.isTRewind = true;

        } else if (state == 13) {
            // Closing the final hint leaves the tutorial in the same way as the exit key in
            // Update.
            settings.saveData();
            mSound.stopSoundFon();
            LoadingScene.StartCoroutine(LoadingScene.SceneMenuLoad(null, "menu_scene", 5));

        }
		
	}

//-----------------------------------------------Обработка цвета фона------------------------------------
    public virtual IEnumerator openColor(GameObject obj)  {
        // Fades obj in from alpha 0, adding 1.3 per second each frame until the alpha reaches
        // 0.79, which takes about 0.61 s. The last frame can overshoot, so the alpha is pinned to
        // 0.79 after the loop.
        obj.active = true;
        float a = 0;
        Color temColor = obj.renderer.material.color;
        temColor.a = 0;
        obj.renderer.material.color = temColor;
        while (a < 0.79f) {
            a += 1.3f * Time.deltaTime;
            Color fadeColor = obj.renderer.material.color;
            fadeColor.a = a;
            obj.renderer.material.color = fadeColor;
            yield return null;
        }
        Color endColor = obj.renderer.material.color;
        endColor.a = 0.79f;
        obj.renderer.material.color = endColor;
    }

    public virtual IEnumerator closeColor(GameObject obj) { 
        // Fades from 0.79 down to zero or just below at the same rate; at a deltaTime of 0.02 that
        // is 31 frames. Afterwards the alpha is set back to 0.79 and the object is deactivated,
        // and openColor zeroes the alpha again before its next fade-in.
        float a = 0.79f;
        Color temColor = obj.renderer.material.color;
        temColor.a = 0.79f;
        obj.renderer.material.color = temColor;
        while (a >0) {
            a -= 1.3f*Time.deltaTime;
            Color fadeColor = obj.renderer.material.color;
            fadeColor.a = a;
            obj.renderer.material.color = fadeColor;
            yield return null;
        }
        Color endColor = obj.renderer.material.color;
        endColor.a = 0.79f;
        obj.renderer.material.color = endColor;
        obj.active = false;

    }
	
	
	//---------------------------------Смена слоия мешей у кнопок, чтобы не создавать отдельное меню и сцену для обучения---------------------------

	public virtual void ChangeLayersRecursively(Transform trans,string name){
		// Depth-first over every descendant of trans, but trans itself keeps its layer. The
		// parameter hides the field of the same name.
		foreach (Transform child in trans){
			child.gameObject.layer = LayerMask.NameToLayer(name);
			ChangeLayersRecursively(child, name);
		}
	}

}
