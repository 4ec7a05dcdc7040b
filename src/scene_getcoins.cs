/*
 * Runs the coin-purchase menu. On first start it collects the button objects under targetButtons,
 * finds the shared Sound, label_screen and ImportCs objects, flags menu slot 0 in
 * settings.LOAD_MENU and hides its own scene. Each later enable, once settings.IS_LOADET is set,
 * calls setRay, which hides the buttons and replays the ray animation; readRay then fades each
 * button back in as the ray's offset passes its threshold. Update polls the buttonRay states to
 * start a purchase through ImportCs, or to return to NewScene, which only setNewScene assigns.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class scene_getcoins : MonoBehaviour
{
	public AnimationRay DisplayRay;

	private GameObject Back;

	private GameObject Get_01;

	private GameObject Get_02;

	private GameObject Get_03;

	private GameObject Get_04;

	private GameObject Get_05;

	private GameObject Get_06;

	public Transform targetButtons;

	/// <summary>
	/// Every child of targetButtons, named or not, in hierarchy order; setRay uses it to hide all
	/// buttons and Update uses it to pick a random one to pulse.
	/// </summary>
	private UnityScript.Lang.Array mButtons;

	private int index;

	private GameObject trans;

	/// <summary>
	/// Time.time at which Update may next start an idle effect; setRay and Update both push it 5
	/// seconds ahead.
	/// </summary>
	private float timeRand;

	public GameObject ThisScene;

	private GameObject NewScene;

	private Sound mSound;

	private label_screen LoadingScene;

	private bool isStart;

	private ImportCs mImport;

	/// <summary>
	/// Children whose names match none of the seven known names still go into mButtons but get no
	/// field. After a 0.1 second wait it sets LOAD_MENU[0] and isStart, then deactivates ThisScene,
	/// so the menu starts hidden and OnEnable only sets up the intro on later activations.
	/// </summary>
	public virtual IEnumerator Start()
	{
		index = 0;
		mButtons = new UnityScript.Lang.Array();
		foreach (Transform child in targetButtons.transform)
		{
			mButtons.Add(child.gameObject);
			if (child.name == "smBack")
			{
				Back = child.gameObject;
				continue;
			}
			if (child.name == "smGet_01")
			{
				Get_01 = child.gameObject;
				continue;
			}
			if (child.name == "smGet_02")
			{
				Get_02 = child.gameObject;
				continue;
			}
			if (child.name == "smGet_03")
			{
				Get_03 = child.gameObject;
				continue;
			}
			if (child.name == "smGet_04")
			{
				Get_04 = child.gameObject;
				continue;
			}
			if (child.name == "smGet_05")
			{
				Get_05 = child.gameObject;
				continue;
			}
			if (child.name == "smGet_06")
			{
				Get_06 = child.gameObject;
			}
		}
		mSound = UnityEngine.Object.FindObjectOfType(typeof(Sound)) as Sound;
		LoadingScene = UnityEngine.Object.FindObjectOfType(typeof(label_screen)) as label_screen;
		mImport = UnityEngine.Object.FindObjectOfType(typeof(ImportCs)) as ImportCs;
		yield return new WaitForSeconds(0.1f);
		settings.LOAD_MENU[0] = 1;
		isStart = true;
		ThisScene.SetActiveRecursively(false);
	}

	/// <summary>
	/// Unity runs the first OnEnable before Start, while isStart is still false, so setRay only
	/// runs on later activations after loading has finished.
	/// </summary>
	public virtual void OnEnable()
	{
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
		// Fires once Time.time reaches timeRand, and timeRand is then moved 5 seconds ahead, so at
		// most one idle effect starts every 5 seconds.
		if (settings.IS_LOADET && !(Time.time < timeRand))
		{
			// Random.Range(0, 10) returns 0 to 9, so 5 to 9 replay the ray and 0 to 4 pulse one
			// random button, even odds.
			if (UnityEngine.Random.Range(0, 10) > 4)
			{
				DisplayRay.gameObject.active = true;
				DisplayRay.startRay();
				mSound.playRaySound();
			}
			else
			{
				index = UnityEngine.Random.Range(0, mButtons.length);
				StartCoroutine_Auto(setColor((GameObject)mButtons[index]));
			}
			timeRand = Time.time + 5f;
		}
		readRay();
		// Each stateUp flag is cleared as soon as it is handled, so one release gives one action.
		// Escape counts as Back only while settings.IS_LOADET is set. Leaving saves settings and
		// disconnects billing before the loading screen swaps ThisScene for NewScene.
		if ((((buttonRay)Back.GetComponent(typeof(buttonRay))).stateUp || Input.GetKeyUp(KeyCode.Escape)) && settings.IS_LOADET)
		{
			((buttonRay)Back.GetComponent(typeof(buttonRay))).stateUp = false;
			mSound.playButtonSound(1);
			settings.saveData();
			mImport.disconectBilling();
			LoadingScene.StartCoroutine_Auto(LoadingScene.NewSceneOpen(ThisScene, NewScene));
		}
		if (((buttonRay)Get_01.GetComponent(typeof(buttonRay))).stateUp)
		{
			((buttonRay)Get_01.GetComponent(typeof(buttonRay))).stateUp = false;
			mSound.playButtonSound(1);
			// Buttons Get_01 to Get_06 pass 1 to 6 to getInap.
			mImport.getInap(1);
		}
		if (((buttonRay)Get_02.GetComponent(typeof(buttonRay))).stateUp)
		{
			((buttonRay)Get_02.GetComponent(typeof(buttonRay))).stateUp = false;
			mSound.playButtonSound(1);
			mImport.getInap(2);
		}
		if (((buttonRay)Get_03.GetComponent(typeof(buttonRay))).stateUp)
		{
			((buttonRay)Get_03.GetComponent(typeof(buttonRay))).stateUp = false;
			mSound.playButtonSound(1);
			mImport.getInap(3);
		}
		if (((buttonRay)Get_04.GetComponent(typeof(buttonRay))).stateUp)
		{
			((buttonRay)Get_04.GetComponent(typeof(buttonRay))).stateUp = false;
			mSound.playButtonSound(1);
			mImport.getInap(4);
		}
		if (((buttonRay)Get_05.GetComponent(typeof(buttonRay))).stateUp)
		{
			((buttonRay)Get_05.GetComponent(typeof(buttonRay))).stateUp = false;
			mSound.playButtonSound(1);
			mImport.getInap(5);
		}
		if (((buttonRay)Get_06.GetComponent(typeof(buttonRay))).stateUp)
		{
			((buttonRay)Get_06.GetComponent(typeof(buttonRay))).stateUp = false;
			mSound.playButtonSound(1);
			mImport.getInap(6);
		}
	}

	/// <summary>
	/// openColor activates its object before its first yield, so the !active checks stop a button
	/// from getting a second fade on later frames. The six Get buttons appear together at offset
	/// 0.4, Back at 0.7.
	/// </summary>
	public virtual void readRay()
	{
		if (DisplayRay.gameObject.active)
		{
			if (DisplayRay.offset >= 0.4f && !Get_01.active)
			{
				StartCoroutine_Auto(openColor(Get_01));
			}
			if (DisplayRay.offset >= 0.4f && !Get_02.active)
			{
				StartCoroutine_Auto(openColor(Get_02));
			}
			if (DisplayRay.offset >= 0.4f && !Get_03.active)
			{
				StartCoroutine_Auto(openColor(Get_03));
			}
			if (DisplayRay.offset >= 0.4f && !Get_04.active)
			{
				StartCoroutine_Auto(openColor(Get_04));
			}
			if (DisplayRay.offset >= 0.4f && !Get_05.active)
			{
				StartCoroutine_Auto(openColor(Get_05));
			}
			if (DisplayRay.offset >= 0.4f && !Get_06.active)
			{
				StartCoroutine_Auto(openColor(Get_06));
			}
			if (DisplayRay.offset >= 0.7f && !Back.active)
			{
				StartCoroutine_Auto(openColor(Back));
			}
		}
	}

	/// <summary>
	/// Called on each re-enable: tells ImportCs to hide its module and set up in-app purchases,
	/// hides every button so readRay can fade them back in, restarts the ray and delays the next
	/// idle effect by 5 seconds.
	/// </summary>
	public virtual void setRay()
	{
		mImport.doNotDisplayModuleAVKO();
		mImport.initInap();
		for (int i = 0; i < mButtons.length; i++)
		{
			trans = (GameObject)mButtons[i];
			trans.active = false;
		}
		DisplayRay.startRay();
		mSound.playRaySound();
		timeRand = Time.time + 5f;
	}

	/// <summary>
	/// Three phases: alpha rises from 0 at 1.5 per second (about 0.67 s), then the grey level
	/// climbs from the current red value to 1 at 1.5 per second, then drops at 1 per second until
	/// it reaches 0.5 or below, leaving the button at about half brightness.
	/// </summary>
	public virtual IEnumerator openColor(GameObject obj)
	{
		obj.SetActiveRecursively(true);
		Color startColor = obj.renderer.material.color;
		startColor.a = 0f;
		obj.renderer.material.color = startColor;
		float alpha = 0f;
		while (alpha < 1f)
		{
			alpha += 1.5f * Time.deltaTime;
			Color fadeColor = obj.renderer.material.color;
			fadeColor.a = alpha;
			obj.renderer.material.color = fadeColor;
			yield return null;
		}
		alpha = obj.renderer.material.color.r;
		while (alpha < 1f)
		{
			alpha += 1.5f * Time.deltaTime;
			obj.renderer.material.color = new Color(alpha, alpha, alpha, 1f);
			yield return null;
		}
		while (alpha > 0.5f)
		{
			alpha -= 1f * Time.deltaTime;
			obj.renderer.material.color = new Color(alpha, alpha, alpha, 1f);
			yield return null;
		}
	}

	/// <summary>
	/// Idle pulse: grey level rises from the current red value to 1 at 1 per second, then falls at
	/// 0.3 per second; starting from 0.5 that is 0.5 s up and about 1.7 s down.
	/// </summary>
	public virtual IEnumerator setColor(GameObject obj)
	{
		float brightness = obj.renderer.material.color.r;
		while (brightness < 1f)
		{
			brightness += 1f * Time.deltaTime;
			obj.renderer.material.color = new Color(brightness, brightness, brightness, 1f);
			yield return null;
		}
		while (brightness > 0.5f)
		{
			brightness -= 0.3f * Time.deltaTime;
			obj.renderer.material.color = new Color(brightness, brightness, brightness, 1f);
			yield return null;
		}
	}

	/// <summary>
	/// Fades a GUITexture from alpha 0.5 to 0 at 0.3 per second, about 1.7 s, then disables it.
	/// </summary>
	public virtual IEnumerator setColorGui(GUITexture gui)
	{
		float alpha = 0.5f;
		while (alpha > 0f)
		{
			alpha -= 0.3f * Time.deltaTime;
			Color color = gui.color;
			color.a = alpha;
			gui.color = color;
			yield return null;
		}
		gui.enabled = false;
	}
}
