/*
 * Runs a paged help screen: pages under targetText are shown one at a time while the camera glides
 * to a matching entry of PositionCam. Start collects the pages and buttons and hides them. It also
 * covers the screen with an opaque ScreenGui, records the AudioListeners of the help camera and of
 * the OptionsMenu object, flags menu slot 5 and hides the scene. On each later enable setRay
 * resets to page 0, moves audio to the help camera and replays the ray, and readRay fades the
 * buttons and the cover in step with the ray. Update handles paging, idle effects and Back, which
 * hands audio back and opens ZoneSelectScene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class scene_help : MonoBehaviour
{
	public Camera CameraTarget;

	/// <summary>
	/// Upper bound for index in Update; matches the ten entries of PositionCam.
	/// </summary>
	private int Count = 10;

	public float Distance = 16f;

	public Transform targetText;

	/// <summary>
	/// Camera position for each page index; Start replaces entry 0 with the camera's actual
	/// starting position.
	/// </summary>
	private Vector3[] PositionCam = new Vector3[10]
	{
		new Vector3(-44f, 0f, -1f),
		new Vector3(-60f, 0f, -1f),
		new Vector3(-76f, 0f, -1f),
		new Vector3(-92f, 0f, -1f),
		new Vector3(-108f, 0f, -1f),
		new Vector3(-124f, 0f, -1f),
		new Vector3(-139f, 0f, -1f),
		new Vector3(-155f, 0f, -1f),
		new Vector3(-178f, 0f, -1f),
		new Vector3(-195f, 0f, -1f)
	};

	public AnimationRay DisplayRay;

	private GameObject Left;

	private GameObject Right;

	private GameObject Back;

	public Transform targetButtons;

	private UnityScript.Lang.Array mButtons;

	private int indexRand;

	private float timeRand;

	/// <summary>
	/// Target that Update eases the camera toward every frame.
	/// </summary>
	private Vector3 wantedPosition;

	/// <summary>
	/// Page currently shown, 0 to Count - 1; indexes both obj and PositionCam.
	/// </summary>
	public int index;

	/// <summary>
	/// Page objects under targetText, in hierarchy order.
	/// </summary>
	private UnityScript.Lang.Array obj;

	private GameObject trans;

	public GUITexture ScreenGui;

	public GameObject ThisScene;

	public GameObject ZoneSelectScene;

	private Sound mSound;

	private label_screen LoadingScene;

	private AudioListener AudioListenerHelp;

	private AudioListener AudioListenerMenu;

	private bool isStart;

	private ImportCs mImport;

	public virtual IEnumerator Start()
	{
		mImport = UnityEngine.Object.FindObjectOfType(typeof(ImportCs)) as ImportCs;
		mButtons = new UnityScript.Lang.Array();
		foreach (Transform child in targetButtons.transform)
		{
			mButtons.Add(child.gameObject);
			if (child.name == "hmLeft")
			{
				Left = child.gameObject;
			}
			else if (child.name == "hmRight")
			{
				Right = child.gameObject;
			}
			else if (child.name == "hmBack")
			{
				Back = child.gameObject;
			}
		}
		mSound = UnityEngine.Object.FindObjectOfType(typeof(Sound)) as Sound;
		LoadingScene = UnityEngine.Object.FindObjectOfType(typeof(label_screen)) as label_screen;
		PositionCam[0] = CameraTarget.transform.position;
		wantedPosition = PositionCam[0];
		index = 0;
		obj = new UnityScript.Lang.Array();
		foreach (Transform page in targetText.transform)
		{
			obj.Add(page.gameObject);
		}
		for (int i = 0; i < obj.length; i++)
		{
			trans = (GameObject)obj[i];
			trans.active = false;
		}
		// Only page 0 stays active; this reads obj[0] directly, so targetText needs at least one
		// child.
		trans = (GameObject)obj[index];
		trans.active = true;
		for (int i = 0; i < mButtons.length; i++)
		{
			trans = (GameObject)mButtons[i];
			trans.active = false;
		}
		// Turns ScreenGui into a full-screen opaque cover: with position and scale zeroed,
		// pixelInset alone, set to the screen size, decides its rectangle.
		ScreenGui.enabled = true;
		ScreenGui.gameObject.transform.position = Vector3.zero;
		ScreenGui.gameObject.transform.localScale = Vector3.zero;
		Color screenColor = ScreenGui.color;
		screenColor.a = 1f;
		ScreenGui.color = screenColor;
		ScreenGui.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
		AudioListenerHelp = (AudioListener)CameraTarget.gameObject.GetComponent(typeof(AudioListener));
		// Looks up the object named OptionsMenu; its listener and the help camera's are swapped so
		// only one is enabled at a time.
		AudioListenerMenu = (AudioListener)GameObject.Find("OptionsMenu").GetComponent(typeof(AudioListener));
		yield return new WaitForSeconds(0.1f);
		settings.LOAD_MENU[5] = 1;
		isStart = true;
		ThisScene.SetActiveRecursively(false);
	}

	public virtual void OnEnable()
	{
		if (isStart && settings.IS_LOADET)
		{
			setRay();
		}
	}

	public virtual void Update()
	{
		if (settings.IS_LOADET && Time.time >= timeRand)
		{
			// Values 5 to 9 of 0..9 replay the ray, 0 to 4 pulse a random button.
			if (UnityEngine.Random.Range(0, 10) > 4)
			{
				DisplayRay.gameObject.active = true;
				DisplayRay.startRay();
				mSound.playRaySound();
			}
			else
			{
				indexRand = UnityEngine.Random.Range(0, mButtons.length);
				StartCoroutine_Auto(setColor((GameObject)mButtons[indexRand]));
			}
			timeRand = Time.time + 5f;
		}
		readRay();
		// Back, or Escape once loaded, hands audio back to the OptionsMenu listener before the
		// loading screen replaces ThisScene with ZoneSelectScene.
		if ((((buttonRayMouse)Back.GetComponent(typeof(buttonRayMouse))).stateUp || Input.GetKeyUp(KeyCode.Escape)) && settings.IS_LOADET)
		{
			((buttonRayMouse)Back.GetComponent(typeof(buttonRayMouse))).stateUp = false;
			mSound.playButtonSound(1);
			AudioListenerHelp.enabled = false;
			AudioListenerMenu.enabled = true;
			LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, ZoneSelectScene));
		}
		// Pages forward only while index + 1 < Count: the current page is hidden at once and the
		// next fades in. For example, at index 9 a Right press is ignored.
		if (((buttonRayMouse)Right.GetComponent(typeof(buttonRayMouse))).stateUp && index + 1 < Count)
		{
			((buttonRayMouse)Right.GetComponent(typeof(buttonRayMouse))).stateUp = false;
			mSound.playButtonSound(1);
			disableObj((GameObject)obj[index]);
			index++;
			StartCoroutine_Auto(enableObj((GameObject)obj[index]));
			wantedPosition = PositionCam[index];
		}
		((buttonRayMouse)Right.GetComponent(typeof(buttonRayMouse))).stateUp = false;
		if (((buttonRayMouse)Left.GetComponent(typeof(buttonRayMouse))).stateUp && index - 1 >= 0)
		{
			((buttonRayMouse)Left.GetComponent(typeof(buttonRayMouse))).stateUp = false;
			mSound.playButtonSound(1);
			disableObj((GameObject)obj[index]);
			index--;
			StartCoroutine_Auto(enableObj((GameObject)obj[index]));
			wantedPosition = PositionCam[index];
		}
		((buttonRayMouse)Left.GetComponent(typeof(buttonRayMouse))).stateUp = false;
		// A Lerp factor of 3 * deltaTime moves the camera a fixed share of the remaining gap each
		// frame; at 60 fps that is 5%, so the camera eases out toward wantedPosition.
		CameraTarget.transform.position = Vector3.Lerp(CameraTarget.transform.position, wantedPosition, 3f * Time.deltaTime);
	}

	public virtual void disableObj(GameObject obj)
	{
		obj.active = false;
	}

	/// <summary>
	/// Fades the page's _Color alpha up from 0 at 1 per second, about 1 s. If the page is
	/// deactivated mid-fade because the user paged away, alpha is set to 1 and the loop ends, so
	/// the page is not left translucent.
	/// </summary>
	public virtual IEnumerator enableObj(GameObject obj)
	{
		obj.active = true;
		Color mColor = obj.renderer.material.GetColor("_Color");
		float alpha = 0f;
		while (alpha < 1f)
		{
			if (!obj.active)
			{
				obj.renderer.material.SetColor("_Color", new Color(mColor.r, mColor.g, mColor.b, 1f));
				break;
			}
			obj.renderer.material.SetColor("_Color", new Color(mColor.r, mColor.g, mColor.b, alpha));
			alpha += 1f * Time.deltaTime;
			yield return null;
		}
	}

	/// <summary>
	/// Thresholds on the ray offset: the cover starts fading at 0.2, Right appears at 0.3, Left at
	/// 0.6 and Back at 0.7. The cover check needs alpha exactly 1, which Start and setRay set;
	/// setColorGui drops it below 0.5 on its first step, so the fade starts only once.
	/// </summary>
	public virtual void readRay()
	{
		if (DisplayRay.gameObject.active)
		{
			if (DisplayRay.offset >= 0.3f && !Right.active)
			{
				StartCoroutine_Auto(openColor(Right));
			}
			if (DisplayRay.offset >= 0.6f && !Left.active)
			{
				StartCoroutine_Auto(openColor(Left));
			}
			if (DisplayRay.offset >= 0.7f && !Back.active)
			{
				StartCoroutine_Auto(openColor(Back));
			}
			if (DisplayRay.offset >= 0.2f && ScreenGui.color.a == 1f)
			{
				StartCoroutine_Auto(setColorGui(ScreenGui));
			}
		}
	}

	/// <summary>
	/// Runs on each re-enable: hides the ImportCs module and moves audio to the help camera. It
	/// resets to page 0 and snaps the camera there without easing, then hides the buttons, restores
	/// the opaque cover, replays the ray and defers idle effects by 5 seconds.
	/// </summary>
	public virtual void setRay()
	{
		mImport.doNotDisplayModuleAVKO();
		AudioListenerHelp.enabled = true;
		AudioListenerMenu.enabled = false;
		index = 0;
		int i = 0;
		for (; i < obj.length; i++)
		{
			trans = (GameObject)obj[i];
			trans.active = false;
		}
		trans = (GameObject)obj[index];
		trans.active = true;
		CameraTarget.transform.position = PositionCam[index];
		wantedPosition = CameraTarget.transform.position;
		i = 0;
		for (; i < mButtons.length; i++)
		{
			trans = (GameObject)mButtons[i];
			trans.active = false;
		}
		ScreenGui.enabled = true;
		Color screenColor = ScreenGui.color;
		screenColor.a = 1f;
		ScreenGui.color = screenColor;
		DisplayRay.startRay();
		mSound.playRaySound();
		timeRand = Time.time + 5f;
	}

	/// <summary>
	/// Alpha rises from 0 at 1.5 per second, then the grey level goes from the current red value up
	/// to 1 at 1.5 per second, then down to 0.5 at 1 per second.
	/// </summary>
	public virtual IEnumerator openColor(GameObject obj)
	{
		obj.SetActiveRecursively(true);
		Color startColor = obj.renderer.material.color;
		startColor.a = 0f;
		obj.renderer.material.color = startColor;
		float time = 0f;
		while (time < 1f)
		{
			time += 1.5f * Time.deltaTime;
			Color fadeColor = obj.renderer.material.color;
			fadeColor.a = time;
			obj.renderer.material.color = fadeColor;
			yield return null;
		}
		time = obj.renderer.material.color.r;
		while (time < 1f)
		{
			time += 1.5f * Time.deltaTime;
			obj.renderer.material.color = new Color(time, time, time, 1f);
			yield return null;
		}
		while (time > 0.5f)
		{
			time -= 1f * Time.deltaTime;
			obj.renderer.material.color = new Color(time, time, time, 1f);
			yield return null;
		}
	}

	/// <summary>
	/// Idle pulse: brightness goes from the current red value up to 1 at 1 per second, then back
	/// down to 0.5 at 0.3 per second.
	/// </summary>
	public virtual IEnumerator setColor(GameObject obj)
	{
		float time = obj.renderer.material.color.r;
		while (time < 1f)
		{
			time += 1f * Time.deltaTime;
			obj.renderer.material.color = new Color(time, time, time, 1f);
			yield return null;
		}
		while (time > 0.5f)
		{
			time -= 0.3f * Time.deltaTime;
			obj.renderer.material.color = new Color(time, time, time, 1f);
			yield return null;
		}
	}

	/// <summary>
	/// Removes the cover: alpha jumps from 1 to 0.5 on the first step and fades to 0 at 0.3 per
	/// second, about 1.7 s. The GUITexture is then disabled so it stops drawing.
	/// </summary>
	public virtual IEnumerator setColorGui(GUITexture gui)
	{
		float time = 0.5f;
		while (time > 0f)
		{
			time -= 0.3f * Time.deltaTime;
			Color color = gui.color;
			color.a = time;
			gui.color = color;
			yield return null;
		}
		gui.enabled = false;
	}
}
