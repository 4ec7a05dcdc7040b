/*
 * Drives the tutorial bike. Each physics step it eases forward speed toward a cap, steers sideways
 * from the left/right flags and moves the transform. Request flags set from outside (isNitro,
 * isTScale, isTRewind, isGhost) are consumed in Update to start nitro, slow motion, a rewind or
 * ghost mode. Start must run first to cache sibling components and scene objects by name.
 * FixedUpdate calls sTimeScale and stopNitro before moving, so expired effects have already
 * restored maxSpeed, ACCEL_PLUS and the time scale before speeds are computed.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class controller_tutorial : MonoBehaviour
{
	public bool		mobile = false;
	
	public float 	maxSpeed = 15.0f;
	public float 	maxSpeedR = 10.0f;
	
	public float dMov = 10;
	public float dMovR = 20;
	/// <summary>
	/// Baseline cap taken in Start; stopNitro restores maxSpeed from it after a boost raises the
	/// cap to 20.
	/// </summary>
	public float tempMaxSpeed = 15;
	
	public float movSpeed = 0;
	public float movSpeedR = 0;
	
	/// <summary>
	/// Lateral acceleration multiplier: 2 while steering against the current sideways motion, so
	/// reversing is twice as fast, and back to 1 when neither key is held.
	/// </summary>
	float dAccel = 1;
	float dAccelR = 1;

	public bool left = false;
	public bool right = false;
	public bool up = false;
	public bool down = false;
	
	private bool nitro = false;
	
	public bool isTimeScale = false;
	float timeStopTScale = 0;
	
	public  bool isNitro = false;
	public  bool isGhost = false;
	public  bool isTScale = false;
	public  bool isTRewind = false;
	
	
	follow_ground_tutorial FollowGround;
	controller_value_tutorial ControllerValue;
	camera_transform_tutorial CameraTransform;

	TimeRewind_tutorial mTimeRewind;
	
	float timeStopNitro = 0;
	
	float FACTOR = 0;
	/// <summary>
	/// Extra forward acceleration: 2 during nitro, 0 otherwise.
	/// </summary>
	float ACCEL_PLUS = 0;
	float ACCEL_MINUS = 3;
	
	public GameObject NitroFirst;
	public GameObject NitroCamera;
	public GameObject RewindScreen;
	
	Sound mSound;
	public AudioClip soundTScale1;
	
	public AudioClip soundTScale2;
	
	AudioSource audioFon;
	AudioSource audioTScale;
	
	private GameObject GlobalLightDown;
	private GameObject GlobalLightUp;

	
	Vector3 tempColor = Vector3.zero;
	
	tPoint mPoint;

	// Use this for initialization
	public void Start ()
	{
		FollowGround = (follow_ground_tutorial)GameObject.Find("controller_transform").
			GetComponent(typeof(follow_ground_tutorial));
		ControllerValue = (controller_value_tutorial)GameObject.Find("controller_transform").
			GetComponent(typeof(controller_value_tutorial));
		CameraTransform = (camera_transform_tutorial)GameObject.Find("Camera").
			GetComponent(typeof(camera_transform_tutorial));
		mTimeRewind = (TimeRewind_tutorial)GameObject.Find("controller_transform").
			GetComponent(typeof(TimeRewind_tutorial));
		
		mSound = FindObjectOfType(typeof(Sound)) as Sound;
		
		audioFon = (AudioSource)GameObject.Find("audio_fon").GetComponent(typeof(AudioSource));
		audioTScale = (AudioSource)GameObject.Find("audio_timescale").GetComponent(typeof(AudioSource));

		// This source ignores listener volume, so the slow-motion sound still plays while Update
		// mutes AudioListener.volume.
		audioTScale.ignoreListenerVolume = true;
		
		GlobalLightDown = GameObject.Find("global_light_down");
		GlobalLightUp = GameObject.Find("global_light_up");

		tempMaxSpeed = maxSpeed;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// The request is cleared only when a boost actually starts, so a press made with 10 or
		// less nitro, or during a running boost, stays pending. A boost empties the gauge and
		// lasts 2 seconds of Time.time.
		if(isNitro && !nitro && ControllerValue.NITRO > 10)
		{
			isNitro = false;
			
			maxSpeed = 20;
			ACCEL_PLUS = 2.0f;
			nitro = true;
			
			timeStopNitro = Time.time + 2;
			
			mSound.StartCoroutine(mSound.playAudioSource((AudioSource)GameObject.Find("audio_nitro").GetComponent(typeof(AudioSource)), 1, 10));
				
			if(!settings.CAMERA_FIRST && !NitroCamera.active)
				NitroCamera.active = true;
			if(settings.CAMERA_FIRST && !NitroFirst.active)
				NitroFirst.active = true;
			
			ControllerValue.NITRO = 0;
		}
		
		if(isTScale && !isTimeScale)
		{
			isTScale = false;
			isTimeScale = true;
			// The deadline uses realtimeSinceStartup because Time.time slows with the time scale.
			timeStopTScale = Time.realtimeSinceStartup + ControllerValue.TIMESCALE_TIME;
			audioTScale.clip = soundTScale1;
			audioTScale.Play();
			AudioListener.volume = 0.0f;
		}
		
		// rewindTime keeps the TimeRewind pause set for its whole run, so this check also stops a
		// second rewind from starting.
		if(isTRewind && !mTimeRewind.getPause())
		{
			isTRewind = false;
			StartCoroutine(rewindTime(5));
		}
		
		if(isGhost && !settings.IS_GHOST)
		{
			isGhost = false;
			settings.IS_GHOST = true;
		}
	}
	
	
	public IEnumerator rewindTime(int time)
	{
		mSound.StartCoroutine(mSound.setVolumeFon(0, 10));
		mSound.StartCoroutine(mSound.playAudioSource((AudioSource)GameObject.Find("audio_rewind").GetComponent(typeof(AudioSource)), 1, 10));
		
		
		RewindScreen.active = true;
		
		scene_tutorial.MOTO_CONTROL = false;
		
		movSpeed = 0;
		
		mTimeRewind.setPause(true);
	
		FollowGround.enabled = false;
		CameraTransform.enabled = false;
		int index = 1;
		int indexTemp = 0;
		float timeStop = Time.time;
		float speed = 0.5f;
		float progress = 0;
		time *= mTimeRewind.speedFrame;
		
		while(index < time)
		{
			if(indexTemp != index)
			{
				mPoint = mTimeRewind.getState(index - indexTemp);
				transform.position = mPoint.mPosition;
				transform.rotation = mPoint.mRotation;
				CameraTransform.gameObject.transform.position = mPoint.cameraPosition;
				CameraTransform.gameObject.transform.rotation = mPoint.cameraRotation;
				ControllerValue.HP = mPoint.HP;
				
				movSpeed = mPoint.movSpeed;
				movSpeedR = 0;
				indexTemp = index;
			}
			// progress gains 0.5 per second of scaled deltaTime, so index sweeps 1 to time in
			// about 2 seconds however many frames it covers. For example, with time 250, index
			// goes from 1 to 250 as progress goes from 0 to 1.
			progress += Time.deltaTime * speed;
			index = (int)Mathf.Lerp(1, time, Mathf.Clamp01(progress));
			yield return null;
		}
		
		CameraTransform.setPositionCamera();
		
		scene_tutorial.MOTO_CONTROL = true;
		
		mTimeRewind.setPause(false);
		
		FollowGround.enabled = true;
		CameraTransform.enabled = true;
		RewindScreen.active = false;
		
		mSound.StartCoroutine(mSound.stopAudioSource((AudioSource)GameObject.Find("audio_rewind").GetComponent(typeof(AudioSource)),10));
		mSound.StartCoroutine(mSound.setVolumeFon(1, 10));
	}
	
	public void FixedUpdate ()
	{		
		sTimeScale();
		stopNitro();
		
		// This is the speed ratio to the cap, limited to 1 by Max and raised to 1.5. At movSpeed
		// 7.5 and maxSpeed 15, 0.5^1.5 ≈ 0.354 gives FACTOR ≈ 0.646; at or above the cap, FACTOR
		// is 0 and acceleration stops.
		FACTOR = 1-Mathf.Pow(Mathf.Abs(movSpeed/Mathf.Max(movSpeed, maxSpeed)), 1.5f);
		
		if( right == true && movSpeedR < 0 || left == true && movSpeedR > 0 )
			dAccelR = 2;
		else if( right == false && left == false )
			dAccelR = 1;
		// Drains speed by ACCEL_MINUS per second while it is above the cap, for example when nitro
		// ends and the cap drops from 20 to 15. This if governs only the next statement.
		if(movSpeed - ACCEL_MINUS* Time.deltaTime >= maxSpeed)
			movSpeed -= ACCEL_MINUS * Time.deltaTime;
		    
			if( scene_tutorial.START_ZONE )
				if( FollowGround.inGroundA || FollowGround.inGroundB )
				if( scene_tutorial.MOTO_CONTROL )
				{
					if(movSpeed+(dMov + ACCEL_PLUS)*FACTOR* Time.deltaTime <= maxSpeed)
						movSpeed+=(dMov + ACCEL_PLUS)*FACTOR* Time.deltaTime;
					
					// Lateral steps are divided by Time.timeScale, and fixedDeltaTime shrinks by
					// the same factor, so each step adds dMovR*dAccelR*0.02 even in slow motion.
					// Past the limit, speed is set to ±maxSpeedR.
					if(right && movSpeedR + dMovR*dAccelR*Time.deltaTime/Time.timeScale <= maxSpeedR)
						movSpeedR+=dMovR * dAccelR *Time.deltaTime/Time.timeScale;
					else if(right)
						movSpeedR=maxSpeedR;
						
					if(left && movSpeedR - dMovR*dAccelR*Time.deltaTime/Time.timeScale >= -maxSpeedR)
						movSpeedR-=dMovR * dAccelR * Time.deltaTime/Time.timeScale;
					else if(left)
						movSpeedR=-maxSpeedR;
					
					if(!right && !left)
					{
						// With no key held, lateral speed steps toward zero and snaps to 0 once it
						// is within one step, so it cannot oscillate around zero.
						if(movSpeedR-dMovR*Time.deltaTime/Time.timeScale>=0)
							movSpeedR-=dMovR*Time.deltaTime/Time.timeScale;
						
						if(movSpeedR+dMovR*Time.deltaTime/Time.timeScale<=0)
							movSpeedR+=dMovR*Time.deltaTime/Time.timeScale;
						
						if(Mathf.Abs(movSpeedR) < dMovR*Time.deltaTime/Time.timeScale)
							movSpeedR = 0;
					}

						transform.Translate ((movSpeedR) * Time.deltaTime, 0, 0, Space.Self);
				    transform.Translate ( 0 ,0 , (movSpeed)* Time.deltaTime, Space.Self);
					}
	}

	public void sTimeScale()
	{
		// At the deadline, timeStopTScale is reset to now so the recovery ramp below starts from
		// zero elapsed time.
		if( isTimeScale == true && Time.realtimeSinceStartup >= timeStopTScale )
		{
			isTimeScale = false;
			timeStopTScale = Time.realtimeSinceStartup;
			
			audioTScale.clip = soundTScale2;
			audioTScale.Play();
			AudioListener.volume = 1;
			
			dMovR = 10;
		}
		
		if(isTimeScale == true && Time.timeScale > 0.2f)
		{
			// The argument is real seconds since slow motion began, times 2, so timeScale falls
			// from 1 to 0.2 and the lights from 0.9 to 0 over 0.5 real seconds. fixedDeltaTime
			// follows the time scale to keep the number of physics steps per real second constant.
			Time.timeScale=Mathf.Lerp(1f, 0.2f,(Time.realtimeSinceStartup - timeStopTScale+ControllerValue.TIMESCALE_TIME)* 2);
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			
			((Light)GlobalLightDown.GetComponent(typeof(Light))).intensity = Mathf.Lerp(0.9f, 0f,(Time.realtimeSinceStartup -  timeStopTScale +ControllerValue.TIMESCALE_TIME)* 2);
			((Light)GlobalLightUp.GetComponent(typeof(Light))).intensity = Mathf.Lerp(0.9f, 0f,(Time.realtimeSinceStartup -  timeStopTScale +ControllerValue.TIMESCALE_TIME)* 2);
		}
		
		else if(isTimeScale == false && Time.timeScale < 1f)
		{
			// After slow motion ends, both ramps climb back over one real second; this branch
			// stops once timeScale reaches 1.
			Time.timeScale=Mathf.Lerp(0.2f, 1f,(Time.realtimeSinceStartup - timeStopTScale)* 1);
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			
			((Light)GlobalLightDown.GetComponent(typeof(Light))).intensity = Mathf.Lerp( 0f, 0.9f,(Time.realtimeSinceStartup - timeStopTScale)* 1);
			((Light)GlobalLightUp.GetComponent(typeof(Light))).intensity = Mathf.Lerp( 0f, 0.9f,(Time.realtimeSinceStartup - timeStopTScale)* 1);
		}


	}

	
	public void stopNitro()
	{
		if( nitro == true && Time.time > timeStopNitro)
		{
			maxSpeed = tempMaxSpeed;
			ACCEL_PLUS = 0f;
			nitro = false;
			
			mSound.StartCoroutine(mSound.stopAudioSource((AudioSource)GameObject.Find("audio_nitro").GetComponent(typeof(AudioSource)),1));
			
			if(NitroCamera.active)
				NitroCamera.active = false;
			if(NitroFirst.active)
				NitroFirst.active = false;
		}
	}
	
	public string IntToString(int n)
	{
		// Swaps every '0' digit for the letter 'o', so 105 becomes "1o5".
		string s = n.ToString("f0");
		 s = s.Replace("0","o"); 
		 return s;
	}
}
