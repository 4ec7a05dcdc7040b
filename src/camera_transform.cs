/*
 * Drives the motorcycle camera. Start looks up scene objects by name and runs transformStart, an
 * intro that flies the camera from in front of the target to behind it. Only at the end of the
 * intro does it set scene_game.START_ZONE, which gates both the view toggle in Update and all
 * following in FixedUpdate. FixedUpdate picks normal follow, hole-crash or door-crash framing from
 * scene_game flags. setRestart flips IS_RESTART so any intro still running exits, then starts a
 * new intro.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
     [Serializable]
     public class camera_transform : MonoBehaviour
	{
		public camera_transform() : base()
		{
			this.cameraDistance = 1f;
			this.cameraHeight = 1.1f;
			this.cameraSpeedUp = 7f;
			this.newUp = Vector3.zero;
			this.newPosition = Vector3.zero;
		}

		public Transform target;

		public Transform targetMoto;

		public float cameraDistance;

		public float cameraHeight;

		public float cameraSpeedUp;

		private GameObject MotoMesh;

		private GameObject TriggerCamera;

		private GameObject TriggerMoto;

		public atlas_pro gmView;

		private buttonRay buttonView;

		private controller Controller;

		private scene_game GameScene;

		/// <summary>
		/// 0 at rest and 1 at or above settings.MAX_SPEED_X; it blends follow distance, smoothing
		/// rate and FOV.
		/// </summary>
		private float speedFactor;

		private Vector3 newUp;

		/// <summary>
		/// Crash destination. Vector3.zero means none has been chosen yet, so a crash fixes it on
		/// its first step and setRestart clears it.
		/// </summary>
		private Vector3 newPosition;

		/// <summary>
		/// Restart token; a running transformStart compares it with the value it started with and
		/// exits when they differ.
		/// </summary>
		private bool IS_RESTART;

		public Vector3 targetPoint;

		public virtual void Start()
		{
			this.MotoMesh = GameObject.Find("motomesh");
			this.TriggerCamera = GameObject.Find("trigger_camera");
			this.TriggerMoto = GameObject.Find("trigger_moto");
			this.buttonView = (buttonRay)GameObject.Find("gmView").GetComponent(typeof(buttonRay));
			this.Controller = (controller)GameObject.Find("controller_transform").GetComponent(typeof(controller));
			this.GameScene = FindObjectOfType(typeof(scene_game)) as scene_game;
			if (this.gmView == null)
			{
				this.gmView = (atlas_pro)GameObject.Find("gmView").GetComponent(typeof(atlas_pro));
			}
			this.TriggerCamera.active = false;
			this.StartCoroutine_Auto(this.transformStart());
		}

		public virtual void Update()
		{
			// buttonView.stateDown is cleared only when the toggle runs, so a press made before
			// START_ZONE stays pending and switches the view once the intro ends.
			if (Input.GetKeyDown(KeyCode.C) || this.buttonView.stateDown)
			{
				if (scene_game.START_ZONE)
				{
					this.buttonView.stateDown = false;
					settings.CAMERA_FIRST = !settings.CAMERA_FIRST;
					this.setViewCamera(settings.CAMERA_FIRST);
				}
			}
		}

		public virtual void FixedUpdate()
		{
			if (!scene_game.START_ZONE)
			{
				return;
			}
			// If both crash flags are set, the hole-crash framing is used.
			if (!scene_game.MOTO_CRASH_HOLE && !scene_game.MOTO_CRASH_DOOR)
			{
				this.transformInGame();
			}
			else if (scene_game.MOTO_CRASH_HOLE)
			{
				this.transformHoleCrash();
			}
			else
			{
				if (scene_game.MOTO_CRASH_DOOR)
				{
					this.transformDoorCrash();
				}
			}
		}

		public virtual void transformInGame()
		{
			// At half of MAX_SPEED_X, 0.5^1.5 is about 0.354, giving a distance of about 1.11, a
			// smoothing rate of about 9.6 and an FOV of about 92.
			this.speedFactor = Mathf.Clamp01(Mathf.Pow(Mathf.Abs(this.Controller.movSpeed / settings.MAX_SPEED_X), 1.5f));
			this.cameraDistance = Mathf.Lerp(1f, 1.3f, this.speedFactor);
			this.cameraSpeedUp = Mathf.Lerp(11, 7, this.speedFactor);
			this.camera.fieldOfView = Mathf.Lerp(85, 105, this.speedFactor);
			if (!settings.CAMERA_FIRST)
			{
				this.transform.position = this.target.transform.position - this.target.transform.forward * this.cameraDistance + this.target.transform.up * this.cameraHeight;
				// Dividing by timeScale turns the scaled step into real time, so the up vector
				// smooths at the same real-time rate in slow motion.
				this.newUp = Vector3.Lerp(this.newUp, this.target.transform.up, Time.deltaTime / Time.timeScale * this.cameraSpeedUp);
				this.transform.LookAt(this.target.transform.position + this.target.transform.forward * 10 + this.newUp * 1.1f, this.newUp);
			}
			else
			{
				this.transform.position = this.target.transform.position + this.target.transform.forward * 1.4f + this.target.transform.up * this.cameraHeight;
				this.newUp = Vector3.Slerp(this.newUp, this.target.transform.up, Time.deltaTime / Time.timeScale * 7);
				this.transform.LookAt(this.target.transform.position + this.target.transform.forward * 3 + this.newUp * 0.8f, this.newUp);
			}
		}

		public virtual void transformHoleCrash()
		{
			if (!settings.CAMERA_FIRST)
			{
				// t = (seconds since TIME_STOP + 1)/5 starts at 0.2 and reaches 1 after four
				// seconds, so the FOV has settled on 70 by then.
				this.camera.fieldOfView = Mathf.Lerp(this.camera.fieldOfView, 70, (Time.realtimeSinceStartup - scene_game.TIME_STOP + 1) / 5);
				if (this.newPosition == Vector3.zero)
				{
					// Chosen once, five units ahead of and one below the camera's pose at the
					// first crash step; the camera then eases toward it by 0.5*deltaTime of the
					// gap per step.
					this.newPosition = this.transform.position + this.transform.forward * 5 - this.transform.up * 1;
				}
				this.transform.position = Vector3.Lerp(this.transform.position, this.newPosition, 0.5f * Time.deltaTime);
				Quaternion wantedRotation = Quaternion.LookRotation(GameObject.Find("motorcycle").transform.position - this.transform.position, this.transform.up);
				this.transform.rotation = Quaternion.Lerp(this.transform.rotation, wantedRotation, Time.deltaTime / Time.timeScale * 3);
			}
			else
			{
				this.camera.fieldOfView = Mathf.Lerp(this.camera.fieldOfView, 60, (Time.realtimeSinceStartup - scene_game.TIME_STOP + 1) / 5);
				this.transform.position = GameObject.Find("moto_center").transform.position;
				this.transform.LookAt(GameObject.Find("moto_center").transform.position + GameObject.Find("moto_center").transform.forward * 2, GameObject.Find("moto_center").transform.up);
			}
		}

		public virtual void transformDoorCrash()
		{
			if (!settings.CAMERA_FIRST)
			{
				this.camera.fieldOfView = Mathf.Lerp(this.camera.fieldOfView, 70, (Time.realtimeSinceStartup - scene_game.TIME_STOP + 1) / 5);
				if (this.newPosition == Vector3.zero)
				{
					// Same as the hole crash, except the camera backs away to five units behind
					// its current pose.
					this.newPosition = this.transform.position - this.transform.forward * 5 - this.transform.up * 1;
				}
				this.transform.position = Vector3.Lerp(this.transform.position, this.newPosition, 0.5f * Time.deltaTime);
				Quaternion wantedRotation = Quaternion.LookRotation(GameObject.Find("motorcycle").transform.position - this.transform.position, this.transform.up);
				this.transform.rotation = Quaternion.Lerp(this.transform.rotation, wantedRotation, Time.deltaTime / Time.timeScale * 3);
			}
			else
			{
				this.camera.fieldOfView = Mathf.Lerp(this.camera.fieldOfView, 60, (Time.realtimeSinceStartup - scene_game.TIME_STOP + 1) / 5);
				this.transform.position = GameObject.Find("moto_center").transform.position;
				this.transform.LookAt(GameObject.Find("moto_center").transform.position + GameObject.Find("moto_center").transform.forward * 2, GameObject.Find("moto_center").transform.up);
			}
		}

		public virtual IEnumerator transformStart()
		{
			// If setRestart runs while this intro is in progress, the token no longer matches and
			// this instance stops, leaving the newly started intro in control.
			bool isRestart = this.IS_RESTART;
			this.camera.fieldOfView = 65;
			float speed = 0.1f;
			this.newUp = this.target.transform.up;
			this.transform.position = this.target.transform.position + this.target.transform.forward * 15;
			// LookRotation below overwrites this Euler pose, but it still sets the up vector that
			// LookRotation is given.
			Vector3 startAngles = new Vector3(this.target.transform.rotation.eulerAngles.x, this.target.transform.rotation.eulerAngles.y + 185, this.target.transform.rotation.eulerAngles.z - 180);
			Quaternion startRotation = this.transform.rotation;
			startRotation.eulerAngles = startAngles;
			this.transform.rotation = startRotation;
			Vector3 lookPosition = this.target.transform.position + this.target.transform.forward * 1 + this.target.transform.up * 1;
			Quaternion wantedRotation = Quaternion.LookRotation(lookPosition - this.transform.position, this.transform.up);
			this.transform.rotation = wantedRotation;
			// Phase one closes in on a point 1.5 behind, 0.5 above and 1 left of the target and
			// stops within one unit. The points are computed once, so target movement during the
			// phase is not followed. speed grows by 0.7 per second, so the easing accelerates.
			Vector3 wantedPosition = this.target.transform.position - this.target.transform.forward * 1.5f + this.target.transform.up * 0.5f - this.target.transform.right * 1f;
			while (Vector3.Distance(wantedPosition, this.transform.position) > 1)
			{
				if (isRestart != this.IS_RESTART)
				{
					yield break;
				}
				wantedRotation = Quaternion.LookRotation(lookPosition - this.transform.position, this.target.transform.up);
				this.transform.rotation = Quaternion.Lerp(this.transform.rotation, wantedRotation, Time.deltaTime * speed);
				this.transform.position = Vector3.Lerp(this.transform.position, wantedPosition, Time.deltaTime * speed);
				speed += Time.deltaTime * 0.7f;
				yield return null;
			}
			// Phase two starts again at speed 1 and eases to the regular third-person spot until
			// within 0.001. It raises the FOV by speed*3 per second but never past 85.
			speed = 1;
			wantedPosition = this.target.transform.position - this.target.transform.forward * this.cameraDistance + this.target.transform.up * this.cameraHeight;
			lookPosition = this.target.transform.position + this.target.transform.forward * 10 + this.newUp * 1.1f;
			while (Vector3.Distance(wantedPosition, this.transform.position) > 0.001f)
			{
				if (isRestart != this.IS_RESTART)
				{
					yield break;
				}
				wantedRotation = Quaternion.LookRotation(lookPosition - this.transform.position, this.target.transform.up);
				this.transform.rotation = Quaternion.Lerp(this.transform.rotation, wantedRotation, Time.deltaTime * speed);
				this.transform.position = Vector3.Lerp(this.transform.position, wantedPosition, Time.deltaTime * speed);
				if (!(this.camera.fieldOfView + speed * 3 * Time.deltaTime > 85))
				{
					this.camera.fieldOfView = this.camera.fieldOfView + speed * 3 * Time.deltaTime;
				}
				speed += Time.deltaTime * 1.5f;
				yield return null;
			}
			// Snaps to the exact follow pose, applies the saved view mode, then sets START_ZONE,
			// which Update and FixedUpdate wait for.
			this.transform.position = this.target.transform.position - this.target.transform.forward * this.cameraDistance + this.target.transform.up * this.cameraHeight;
			this.transform.LookAt(this.target.transform.position + this.target.transform.forward * 10 + this.newUp * 1.1f, this.newUp);
			this.camera.fieldOfView = 85;
			this.setViewCamera(settings.CAMERA_FIRST);
			scene_game.START_ZONE = true;
		}

		public virtual void setViewCamera(bool isViewFirst)
		{
			GameObject e = null;
			int index;
			if (isViewFirst)
			{
				// First person lowers the eye height, hides the bike mesh, swaps the active
				// trigger and hides every object in GameScene.openE. An active nitro particle
				// effect is replaced by its screen overlay.
				this.cameraHeight = 0.9f;
				this.MotoMesh.renderer.enabled = false;
				this.TriggerCamera.active = true;
				this.TriggerMoto.active = false;
				for (index = 0; index < this.GameScene.openE.length; index++)
				{
					e = (GameObject)this.GameScene.openE[index];
					e.SetActiveRecursively(false);
				}
				if (this.GameScene.NitroParticle.active)
				{
					this.GameScene.NitroParticle.active = false;
					this.GameScene.NitroScreen.active = true;
				}
			}
			else
			{
				this.cameraHeight = 1.1f;
				this.MotoMesh.renderer.enabled = true;
				this.TriggerCamera.active = false;
				this.TriggerMoto.active = true;
				// openE objects come back only when settings.IS_GHOST is off.
				if (!settings.IS_GHOST)
				{
					for (index = 0; index < this.GameScene.openE.length; index++)
					{
						e = (GameObject)this.GameScene.openE[index];
						e.SetActiveRecursively(true);
					}
				}
				if (this.GameScene.NitroScreen.active)
				{
					this.GameScene.NitroParticle.active = true;
					this.GameScene.NitroScreen.active = false;
				}
			}
		}

		/// <summary>
		/// Jumps straight to the follow pose for the current mode without smoothing and resets
		/// newUp to the target's up so later smoothing starts from there; the FOV uses the last
		/// speedFactor.
		/// </summary>
		public virtual void setPositionCamera()
		{
			this.camera.fieldOfView = Mathf.Lerp(85, 105, this.speedFactor);
			if (!settings.CAMERA_FIRST)
			{
				this.transform.position = this.target.transform.position - this.target.transform.forward * this.cameraDistance + this.target.transform.up * this.cameraHeight;
				this.transform.LookAt(this.target.transform.position + this.target.transform.forward * 10 + this.target.transform.up * 1.1f, this.target.transform.up);
				this.newUp = this.target.transform.up;
			}
			else
			{
				this.transform.position = this.target.transform.position + this.target.transform.forward * 1.4f + this.target.transform.up * this.cameraHeight;
				this.transform.LookAt(this.target.transform.position + this.target.transform.forward * 3 + this.target.transform.up * 0.8f, this.target.transform.up);
				this.newUp = this.target.transform.up;
			}
		}

		/// <summary>
		/// Flips the token so a running intro exits, restores the low-speed distance and smoothing
		/// values, and clears the crash target. It then forces third-person visuals and replays the
		/// intro, which reapplies CAMERA_FIRST when it finishes.
		/// </summary>
		public virtual void setRestart()
		{
			this.IS_RESTART = !this.IS_RESTART;
			this.cameraDistance = 1f;
			this.cameraSpeedUp = 11;
			this.newPosition = Vector3.zero;
			this.setViewCamera(false);
			this.StartCoroutine_Auto(this.transformStart());
		}

		public virtual void Main()
		{
		}
	}
