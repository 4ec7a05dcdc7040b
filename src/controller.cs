/*
 * Drives the player's motorbike from touch buttons and keyboard. Start caches scene components by
 * object name and hides power-up buttons whose counts in settings are zero. Update latches
 * steering flags and spends power-ups. FixedUpdate turns those flags into forward and lateral
 * speed and moves the transform. The rewind coroutine takes over the transform and camera until it
 * ends, and controller_animation reads the left and right flags this class sets.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class controller : UnityEngine.MonoBehaviour
{
	public float movSpeed;
	
	public float movSpeedR;
	
	/// <summary>
	/// Multiplier on the lateral step. It is 2 while steering against the current sideways motion
	/// and 1 once both directions are released.
	/// </summary>
	private float dAccel = 1f;
	
	private float dAccelR = 1f;
	
	public bool left;
	
	public bool right;
	
	public bool up;
	
	public bool down;
	
	private buttonRay buttonLeft;
	
	private buttonRay buttonRight;
	
	public UnityEngine.GameObject buttonNitro;
	
	public UnityEngine.GameObject buttonTScale;
	
	public UnityEngine.GameObject buttonGhost;
	
	public UnityEngine.GameObject buttonTRewind;
	
	private UnityEngine.TextMesh textTScale;
	
	private UnityEngine.TextMesh textGhost;
	
	private UnityEngine.TextMesh textTRewind;
	
	private follow_ground FollowGround;
	
	private camera_transform CameraTransform;
	
	private TimeRewind mTimeRewind;
	
	private scene_game GameScene;
	
	/// <summary>
	/// Recomputed every physics step and scales forward acceleration; see FixedUpdate.
	/// </summary>
	private float FACTOR;
	
	public float ACCEL_PLUS;
	
	public float ACCEL_MINUS = 1.5f;
	
	public UnityEngine.GameObject RewindScreen;
	
	private Sound mSound;
	
	private Point mPoint;
	
	/// <summary>
	/// Every lookup here is by object name or type, so those objects must exist in the scene before
	/// this runs. Buttons for power-ups with a zero count are hidden, and the others show their
	/// count.
	/// </summary>
	public virtual void Start()
	{
		this.buttonRight = (buttonRay)UnityEngine.GameObject.Find("gmRight").GetComponent(typeof(buttonRay));
		this.buttonLeft = (buttonRay)UnityEngine.GameObject.Find("gmLeft").GetComponent(typeof(buttonRay));
		this.FollowGround = (follow_ground)UnityEngine.GameObject.Find("controller_transform").GetComponent(typeof(follow_ground));
		this.CameraTransform = (camera_transform)UnityEngine.GameObject.Find("Camera").GetComponent(typeof(camera_transform));
		this.mTimeRewind = (TimeRewind)UnityEngine.GameObject.Find("controller_transform").GetComponent(typeof(TimeRewind));
		this.mSound = UnityEngine.Object.FindObjectOfType(typeof(Sound)) as Sound;
		this.GameScene = UnityEngine.Object.FindObjectOfType(typeof(scene_game)) as scene_game;
		this.textTScale = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("m_text_TScale").GetComponentInChildren(typeof(UnityEngine.TextMesh));
		this.textGhost = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("m_text_Ghost").GetComponentInChildren(typeof(UnityEngine.TextMesh));
		this.textTRewind = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("m_text_TRewind").GetComponentInChildren(typeof(UnityEngine.TextMesh));
		if (settings.TSCALE_COUNT == 0)
		{
			this.buttonTScale.SetActiveRecursively(false);
			this.textTScale.gameObject.active = false;
		}
		else
		{
			this.textTScale.text = "x" + this.IntToString(settings.TSCALE_COUNT);
		}
		if (settings.TIMEREWIND_COUNT == 0)
		{
			this.buttonTRewind.SetActiveRecursively(false);
			this.textTRewind.gameObject.active = false;
		}
		else
		{
			this.textTRewind.text = "x" + this.IntToString(settings.TIMEREWIND_COUNT);
		}
		if (settings.GHOST_COUNT == 0)
		{
			this.buttonGhost.SetActiveRecursively(false);
			this.textGhost.gameObject.active = false;
		}
		else
		{
			this.textGhost.text = "x" + this.IntToString(settings.GHOST_COUNT);
		}
		if (!settings.USE_NITRO)
		{
			this.buttonNitro.SetActiveRecursively(false);
		}
		else
		{
			this.buttonNitro.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Only one side can latch at a time: a side is set only when neither flag is set, so holding
	/// both keeps whichever came first. A flag clears only when its button and both of its keys are
	/// all released.
	/// </summary>
	public virtual void Update()
	{
		if (this.buttonRight.state || UnityEngine.Input.GetKey(UnityEngine.KeyCode.D) || UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow))
		{
			if (!this.right && !this.left)
			{
				this.right = true;
			}
		}
		if (this.buttonLeft.state || UnityEngine.Input.GetKey(UnityEngine.KeyCode.A) || UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow))
		{
			if (!this.left && !this.right)
			{
				this.left = true;
			}
		}
		if (!this.buttonRight.state && !UnityEngine.Input.GetKey(UnityEngine.KeyCode.D) && !UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow))
		{
			if (this.right)
			{
				this.right = false;
			}
		}
		if (!this.buttonLeft.state && !UnityEngine.Input.GetKey(UnityEngine.KeyCode.A) && !UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow))
		{
			if (this.left)
			{
				this.left = false;
			}
		}
		// The button's stateUp is cleared before the conditions are checked, so a press that
		// cannot be used is dropped, not queued. Nitro needs more than 10 nitro and must not
		// already be active.
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.LeftAlt) || ((buttonRay)this.buttonNitro.GetComponent(typeof(buttonRay))).stateUp)
		{
			((buttonRay)this.buttonNitro.GetComponent(typeof(buttonRay))).stateUp = false;
			if (!settings.IS_NITRO && !(settings.NITRO <= 10) && scene_game.START_ZONE)
			{
				this.GameScene.setNitro();
			}
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.LeftControl) || ((buttonRay)this.buttonTScale.GetComponent(typeof(buttonRay))).stateUp)
		{
			((buttonRay)this.buttonTScale.GetComponent(typeof(buttonRay))).stateUp = false;
			// Time scale cannot start while time scale, rewind or ghost is active. Pressing again
			// while time scale is active calls offsetTScale.
			if (!settings.IS_TSCALE && !settings.IS_TIMEREWIND && !settings.IS_GHOST && settings.TSCALE_COUNT > 0 && scene_game.START_ZONE)
			{
				this.GameScene.StartCoroutine_Auto(this.GameScene.setTScale(settings.TSCALE_TIME));
				settings.TSCALE_COUNT--;
				this.StartCoroutine_Auto(this.setTextMesh(this.textTScale, "x" + this.IntToString(settings.TSCALE_COUNT)));
				if (settings.TSCALE_COUNT == 0)
				{
					this.buttonTScale.SetActiveRecursively(false);
					this.textTScale.gameObject.active = false;
				}
			}
			else
			{
				if (settings.IS_TSCALE)
				{
					this.GameScene.StartCoroutine_Auto(this.GameScene.offsetTScale());
				}
			}
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Q) || ((buttonRay)this.buttonTRewind.GetComponent(typeof(buttonRay))).stateUp)
		{
			((buttonRay)this.buttonTRewind.GetComponent(typeof(buttonRay))).stateUp = false;
			// Rewind does not test IS_TIMEREWIND. Instead, rewindTime pauses mTimeRewind, and the
			// getPause check then blocks a second rewind until the first one ends.
			if (!settings.IS_TSCALE && !settings.IS_GHOST && settings.TIMEREWIND_COUNT > 0 && !this.mTimeRewind.getPause() && scene_game.IN_LEVEL && scene_game.START_ZONE)
			{
				settings.TIMEREWIND_COUNT--;
				this.StartCoroutine_Auto(this.setTextMesh(this.textTRewind, "x" + this.IntToString(settings.TIMEREWIND_COUNT)));
				if (settings.TIMEREWIND_COUNT == 0)
				{
					this.buttonTRewind.SetActiveRecursively(false);
					this.textTRewind.gameObject.active = false;
				}
				this.GameScene.StartCoroutine_Auto(this.GameScene.openTriggerZone(settings.TIMEREWIND_TIME));
				this.StartCoroutine_Auto(this.rewindTime(settings.TIMEREWIND_TIME));
			}
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.G) || ((buttonRay)this.buttonGhost.GetComponent(typeof(buttonRay))).stateUp)
		{
			((buttonRay)this.buttonGhost.GetComponent(typeof(buttonRay))).stateUp = false;
			if (!settings.IS_TSCALE && !settings.IS_TIMEREWIND && !settings.IS_GHOST && settings.GHOST_COUNT > 0 && scene_game.START_ZONE)
			{
				settings.GHOST_COUNT--;
				this.StartCoroutine_Auto(this.setTextMesh(this.textGhost, "x" + this.IntToString(settings.GHOST_COUNT)));
				if (settings.GHOST_COUNT == 0)
				{
					this.buttonGhost.SetActiveRecursively(false);
					this.textGhost.gameObject.active = false;
				}
				this.GameScene.setGhost(settings.GHOST_TIME);
			}
		}
	}

	/// <summary>
	/// All movement happens only inside the start zone, while grounded and with MOTO_CONTROL on.
	/// Airborne steps change speed values but do not translate.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (scene_game.START_ZONE)
		{
			// FACTOR shrinks acceleration as speed nears MAX_SPEED. With MAX_SPEED 10 and movSpeed
			// 5: 0.5^1.5 ≈ 0.354, so FACTOR ≈ 0.646. At or above MAX_SPEED the ratio is 1 and
			// FACTOR is 0.
			this.FACTOR = 1 - UnityEngine.Mathf.Pow(UnityEngine.Mathf.Abs(this.movSpeed / UnityEngine.Mathf.Max(this.movSpeed, settings.MAX_SPEED)), 1.5f);
			if (!(this.movSpeed <= scene_game.MAX_SPEED_SAVE))
			{
				scene_game.MAX_SPEED_SAVE = this.movSpeed;
			}
			// Countersteering doubles the lateral rate. dAccelR stays 2 after movSpeedR crosses
			// zero while the same key is held, and only drops back to 1 when no direction is
			// pressed.
			if (this.right && this.movSpeedR < 0 || this.left && !(this.movSpeedR <= 0))
			{
				this.dAccelR = 2;
			}
			else
			{
				if (!this.right && !this.left)
				{
					this.dAccelR = 1;
				}
			}
			// Speed above MAX_SPEED decays by ACCEL_MINUS per second. This happens only while the
			// result stays at or above MAX_SPEED, so speed never decays below the cap.
			if (!(this.movSpeed - this.ACCEL_MINUS * UnityEngine.Time.deltaTime < settings.MAX_SPEED))
			{
				this.movSpeed = this.movSpeed - this.ACCEL_MINUS * UnityEngine.Time.deltaTime;
			}
			if (this.FollowGround.inGroundA || this.FollowGround.inGroundB)
			{
				if (scene_game.MOTO_CONTROL)
				{
					// The increment is skipped, not clamped, when it would overshoot, so speed can
					// stay just under MAX_SPEED.
					if (!(this.movSpeed + (settings.DELTA_SPEED + this.ACCEL_PLUS) * this.FACTOR * UnityEngine.Time.deltaTime > settings.MAX_SPEED))
					{
						this.movSpeed = this.movSpeed + (settings.DELTA_SPEED + this.ACCEL_PLUS) * this.FACTOR * UnityEngine.Time.deltaTime;
					}
					if (this.right)
					{
						// Dividing by timeScale makes steering change per unscaled second, so slow
						// motion does not slow the steering response. The value is clamped to
						// ±MAX_SPEED_R.
						if (!(this.movSpeedR + settings.DELTA_SPEED_R * this.dAccelR * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale > settings.MAX_SPEED_R))
						{
							this.movSpeedR = this.movSpeedR + settings.DELTA_SPEED_R * this.dAccelR * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;
						}
						else
						{
							this.movSpeedR = settings.MAX_SPEED_R;
						}
					}
					if (this.left)
					{
						if (!(this.movSpeedR - settings.DELTA_SPEED_R * this.dAccelR * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale < -settings.MAX_SPEED_R))
						{
							this.movSpeedR = this.movSpeedR - settings.DELTA_SPEED_R * this.dAccelR * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;
						}
						else
						{
							this.movSpeedR = -settings.MAX_SPEED_R;
						}
					}
					// With no input, lateral speed moves toward zero by one step, then snaps to
					// zero. Example with step 0.5 and movSpeedR 0.3: both step checks would cross
					// zero and are skipped, then |0.3| < 0.5 sets it to 0.
					if (!this.right && !this.left)
					{
						if (!(this.movSpeedR - settings.DELTA_SPEED_R * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale < 0))
						{
							this.movSpeedR = this.movSpeedR - settings.DELTA_SPEED_R * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;
						}
						if (!(this.movSpeedR + settings.DELTA_SPEED_R * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale > 0))
						{
							this.movSpeedR = this.movSpeedR + settings.DELTA_SPEED_R * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;
						}
						if (!(UnityEngine.Mathf.Abs(this.movSpeedR) >= settings.DELTA_SPEED_R * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale))
						{
							this.movSpeedR = 0;
						}
					}
					// Under time scale, lateral movement uses unscaled time halved. Forward
					// movement below always uses scaled time.
					if (settings.IS_TSCALE)
					{
						this.transform.Translate(this.movSpeedR * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale / 2f, 0, 0, UnityEngine.Space.Self);
					}
					else
					{
						this.transform.Translate(this.movSpeedR * UnityEngine.Time.deltaTime, 0, 0, UnityEngine.Space.Self);
					}
					this.transform.Translate(0, 0, this.movSpeed * UnityEngine.Time.deltaTime, UnityEngine.Space.Self);
				}
			}
		}
	}

	/// <summary>
	/// Replays recorded states backward over about two seconds of scaled time, whatever the rewind
	/// length. If REPLAY_COUNT changes mid-rewind, control is restored and the coroutine exits
	/// without closeTriggerZone or the ghost at the end.
	/// </summary>
	public virtual IEnumerator rewindTime(int time)
	{
		int replayCount = scene_game.REPLAY_COUNT;
		int timeSave = time;
		settings.IS_TIMEREWIND = true;
		this.mSound.StartCoroutine_Auto(this.mSound.setVolumeFon(0, 10f));
		this.mSound.StartCoroutine_Auto(this.mSound.playAudioSource((UnityEngine.AudioSource)UnityEngine.GameObject.Find("audio_rewind").GetComponent(typeof(UnityEngine.AudioSource)), 1, 10f));
		this.RewindScreen.active = true;
		scene_game.MOTO_CONTROL = false;
		this.movSpeed = 0;
		this.mTimeRewind.setPause(true);
		this.FollowGround.enabled = false;
		this.CameraTransform.enabled = false;
		int index = 1;
		int indexTemp = 0;
		float timeStop = UnityEngine.Time.time;
		float speed = 0.5f;
		float progress = 0;
		// Converts the rewind length to a count of recorded frames. For example, 3 × 30 gives 90
		// steps.
		time *= this.mTimeRewind.speedFrame;
		while (index < time)
		{
			if (replayCount != scene_game.REPLAY_COUNT)
			{
				scene_game.MOTO_CONTROL = true;
				UnityEngine.Physics.IgnoreLayerCollision(11, 24, false);
				this.mTimeRewind.setPause(false);
				this.FollowGround.enabled = true;
				this.CameraTransform.enabled = true;
				this.RewindScreen.active = false;
				this.mSound.StartCoroutine_Auto(this.mSound.stopAudioSource((UnityEngine.AudioSource)UnityEngine.GameObject.Find("audio_rewind").GetComponent(typeof(UnityEngine.AudioSource)), 10f));
				this.mSound.StartCoroutine_Auto(this.mSound.setVolumeFon(1, 10f));
				settings.IS_TIMEREWIND = false;
				yield break;
			}
			// A state is applied only when index advances, and getState receives the number of
			// steps since the last applied one. The first pass always applies getState(1), because
			// indexTemp starts at 0.
			if (indexTemp != index)
			{
				this.mPoint = this.mTimeRewind.getState(index - indexTemp);
				this.transform.position = this.mPoint.mPosition;
				this.transform.rotation = this.mPoint.mRotation;
				this.CameraTransform.gameObject.transform.position = this.mPoint.cameraPosition;
				this.CameraTransform.gameObject.transform.rotation = this.mPoint.cameraRotation;
				settings.HP = this.mPoint.HP;
				this.movSpeed = this.mPoint.movSpeed;
				this.movSpeedR = 0;
				scene_game.TIME_TEMP = this.mPoint.timeTemp;
				indexTemp = index;
			}
			progress += UnityEngine.Time.deltaTime * speed;
			// progress grows by 0.5 per second, so index runs from 1 to time over two seconds. At
			// 60 fps and time 90, the first frame gives 1 + 89 × 0.0083 ≈ 1.74, which truncates to
			// 1. The loop ends once progress reaches 1.
			index = (int)UnityEngine.Mathf.Lerp(1, time, UnityEngine.Mathf.Clamp01(progress));
			yield return null;
		}
		// Normal finish: restores control, camera, sound and screen, then grants a short ghost
		// period.
		this.GameScene.closeTriggerZone(timeSave);
		this.CameraTransform.setPositionCamera();
		scene_game.MOTO_CONTROL = true;
		this.mTimeRewind.setPause(false);
		this.FollowGround.enabled = true;
		this.CameraTransform.enabled = true;
		this.RewindScreen.active = false;
		this.mSound.StartCoroutine_Auto(this.mSound.stopAudioSource((UnityEngine.AudioSource)UnityEngine.GameObject.Find("audio_rewind").GetComponent(typeof(UnityEngine.AudioSource)), 10f));
		this.mSound.StartCoroutine_Auto(this.mSound.setVolumeFon(1, 10f));
		settings.IS_TIMEREWIND = false;
		this.GameScene.setGhost(2);
	}

	/// <summary>
	/// Formats n with no decimals and replaces every '0' character with 'o'; for example, 10
	/// becomes "1o".
	/// </summary>
	public virtual string IntToString(int n)
	{
		string s = n.ToString("f0");
		s = s.Replace("0", "o");
		return s;
	}

	/// <summary>
	/// Blanks the text for 0.1 s before writing the new value, so each count change blinks.
	/// </summary>
	public virtual IEnumerator setTextMesh(UnityEngine.TextMesh transText, string str)
	{
		transText.text = string.Empty;
		yield return new UnityEngine.WaitForSeconds(0.1f);
		transText.text = str;
	}

	public virtual void Main()
	{
	}
}
