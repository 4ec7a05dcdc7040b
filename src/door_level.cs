/*
 * Runs a level door. Start caches scene objects, registers the two door clips and picks this
 * door's number from a 3x3 texture atlas. FixedUpdate steps through a sequence driven by flags.
 * Once scene_game.INDEX_LEVEL equals level, the doors freeze at the clip's first frame. When
 * scene_game.TIME_TEMP drops to 2 or less, they play shut, and 1.7 s into that clip the trigger
 * turns on and the close sound plays. A player entering the trigger shuts the doors and, for
 * levels other than 0, starts setScaleEffect, a slow-motion door-camera sequence. setRestart
 * clears the flags so the sequence can run again.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class door_level : MonoBehaviour
{
    public GameObject DoorLeft;
    public GameObject DoorRight;
    /// <summary>
    /// AnimLeft and AnimRight are added in Start under the names "animLeft" and "animRight". Every
    /// other method reaches the clips by those names.
    /// </summary>
    public AnimationClip AnimLeft;
    public AnimationClip AnimRight;
    public Collider ColliderTrigger;
    public GameObject NumberLevel;
    public int level;
    /// <summary>
    /// Holds Controller.movSpeed while setScaleEffect forces the speed to 13, and is written back
    /// at the end of that effect.
    /// </summary>
    private float SPEED_TEMP = 15f;
    private scene_game GameScene;
    private Sound mSound;
    private controller Controller;
    private camera_transform CameraTransform;
    private Camera GameCamera;
    private Camera MenuCamera;
    public GameObject DoorCamera;
    private AudioSource audioSource;
    /// <summary>
    /// close: the shut clip has started. play: the trigger and sound step is done, or the player
    /// already hit the trigger. start and start0: the frozen opening pose is set, for normal levels
    /// and for level 0.
    /// </summary>
    private bool close;
    private bool play;
    private bool start;
    private bool start0;
    
    public virtual void Start ()
    {
        GameScene = (scene_game)FindObjectOfType(typeof(scene_game));
        mSound = (Sound)FindObjectOfType(typeof(Sound));
        Controller = (controller) GameObject.Find("controller_transform").GetComponent(typeof(controller));
        CameraTransform = (camera_transform) GameObject.Find("Camera").GetComponent(typeof(camera_transform));
        audioSource = (AudioSource) GameObject.Find("audio_doorclose").GetComponent(typeof(AudioSource));
        DoorLeft.animation.AddClip(AnimLeft, "animLeft");
        DoorLeft.animation["animLeft"].wrapMode = WrapMode.Once;
        DoorRight.animation.AddClip(AnimRight, "animRight");
        DoorRight.animation["animRight"].wrapMode = WrapMode.Once;
        GameCamera = (Camera) GameObject.Find("Camera").GetComponent(typeof(Camera));
        MenuCamera = (Camera) GameObject.Find("Camera_GameMenu").GetComponent(typeof(Camera));
        // The door camera stays inactive until setScaleEffect turns it on.
        DoorCamera.SetActiveRecursively(false);
        // Multiplies the volume already set in the scene, so the global sound setting scales it
        // rather than replacing it.
        audioSource.volume *= settings.VOLUME_SOUND;
        start = false;
        start0 = false;
        int level_temp;
        // Level 0 uses the last atlas cell (8). Level n uses cell n-1.
        if (level == 0) 
        {
            level_temp = 8;
        }
        else
        {
            level_temp = level - 1;
        }
        int numberX = level_temp % 3;
        int numberY = level_temp / 3;
        Vector2 vector = new Vector2((float)(1.0 / 3), (float)(1.0 / 3));
        // Cells are one third wide and counted from the top row down. For level 5, cell 4 gives
        // x=1, y=1 and offset (1/3, 1-1/3-1/3 = 1/3). For level 0, cell 8 gives offset (2/3, 0).
        Vector2 offset = new Vector2((numberX + 0) * vector.x, 1 - vector.y - (numberY + 0) * vector.y);
        NumberLevel.renderer.material.mainTextureOffset = offset;
    }
    
    public virtual void FixedUpdate ()
    {
        if (level == 0)
        {
            if (start0 == false)
            {
                start0 = true;
                // The trigger is turned off here. In this class it is only turned on again in the
                // else branch, so a level 0 door's trigger stays off.
                ColliderTrigger.enabled = false;
                // Playing at speed 0 holds the door at the clip's first frame.
                DoorLeft.animation["animLeft"].speed = 0;
                DoorLeft.animation.Play("animLeft");
                DoorRight.animation["animRight"].speed = 0;
                DoorRight.animation.Play("animRight");
            }
        }
        else
        {
            if (scene_game.INDEX_LEVEL == level && start == false)
            {
                start = true;
                ColliderTrigger.enabled = false;
                DoorLeft.animation["animLeft"].speed = 0;
                DoorLeft.animation.Play("animLeft");
                DoorRight.animation["animRight"].speed = 0;
                DoorRight.animation.Play("animRight");
            }
            else
            {
                // Runs only after the frozen pose is set. The close flag stops the clip from
                // restarting on every physics step.
                if (start == true && scene_game.TIME_TEMP <= 2 && close == false)
                {
                    close = true;
                    DoorLeft.animation["animLeft"].speed = 1;
                    DoorLeft.animation.Play("animLeft");
                    DoorRight.animation["animRight"].speed = 1;
                    DoorRight.animation.Play("animRight");
                }
                else
                {
                    // Waits 1.7 s into the closing clip and only while scene_game.IN_LEVEL is
                    // true. play stops this from firing twice.
                    if (close == true && DoorLeft.animation["animLeft"].time >= 1.7f && play == false && scene_game.IN_LEVEL == true)
                    {
                        ColliderTrigger.enabled = true;
                        play = true;
                        audioSource.loop = false;
                        audioSource.Play();
                    }
                }
            }
        }
    }
    
    public virtual void OnTriggerEnter ( Collider myCollision  )
    {
        if (myCollision.gameObject.CompareTag("player"))
        {
            // Setting play here also blocks the delayed trigger-and-sound step in FixedUpdate for
            // this door.
            if (close == false)
            {
            	close = true;
            	play = true;
            	DoorLeft.animation["animLeft"].speed = 1;
            	DoorLeft.animation.Play("animLeft");
            	DoorRight.animation["animRight"].speed = 1;
            	DoorRight.animation.Play("animRight");
            }
            if (level != 0) StartCoroutine(setScaleEffect());
		}
    }
    
    public virtual IEnumerator setScaleEffect ()
    {
        if (true)
        {
        	CameraTransform.setViewCamera(false);
        	scene_game.IN_LEVEL = false;
        	mSound.setVolumeFonValue(0.1f);
			mSound.playLevelSound(6);
			// The current speed is saved before it is forced to 13, so it can be restored at the
			// end.
			SPEED_TEMP = Controller.movSpeed;
			Controller.movSpeed = 13;
			DoorCamera.SetActiveRecursively(true);
			((Camera)DoorCamera.GetComponentInChildren(typeof(Camera))).enabled = true;
			GameScene.ScreenNoiseCamera.active = true;
			GameScene.TextLevelC.active = true;
			((TextMesh) GameScene.TextLevelC.GetComponent(typeof(TextMesh))).text = "+ " + scene_game.TIME_TEMP.ToString("f2") + " sec";
			scene_game.TIME_PLUS = scene_game.TIME_TEMP;
			GameCamera.enabled = false;
			// During the effect the menu camera renders only the NewMenu layer. It is set back to
			// GameMenu at the end.
			MenuCamera.cullingMask = 1 << LayerMask.NameToLayer("NewMenu");
			((camera_door) DoorCamera.gameObject.GetComponent(typeof(camera_door))).target = (Transform) GameObject.Find("controller_transform").GetComponent(typeof(Transform));
			((LookAtTargetCamera) DoorCamera.gameObject.GetComponentInChildren(typeof(LookAtTargetCamera))).target = (Transform) GameObject.Find("controller_transform").GetComponent(typeof(Transform));
			float mTimeScale_1_TEMP = 0.3f;
			while (mTimeScale_1_TEMP > 0.05f)
			{
			Time.timeScale = mTimeScale_1_TEMP;
			// fixedDeltaTime is kept at 0.02 times timeScale, so the physics step rate stays the
			// same in real time while the game slows.
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			// Time.deltaTime divided by timeScale is about the real frame time. The scale falls
			// about 0.2 per real second, so going from 0.3 to 0.05 takes about 1.25 s.
			mTimeScale_1_TEMP -= 0.2f * Time.deltaTime / Time.timeScale;
			yield return null;
			}
			mTimeScale_1_TEMP = 0.05f;
			Time.timeScale = mTimeScale_1_TEMP;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			while (mTimeScale_1_TEMP < 1)
			{
			Time.timeScale = mTimeScale_1_TEMP;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			// Rises about 0.7 per real second, so going from 0.05 back to 1 takes about 1.4 s.
			mTimeScale_1_TEMP += 0.7f * Time.deltaTime / Time.timeScale;
			yield return null;
			}
			// While the game is paused, time is held at zero. Normal speed resumes only after the
			// pause clears.
			while (scene_game.IS_PAUSE)
			{
			mTimeScale_1_TEMP = 0;
			Time.timeScale = mTimeScale_1_TEMP;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			yield return null;
			}
			mTimeScale_1_TEMP = 1;
			Time.timeScale = mTimeScale_1_TEMP;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			mSound.StartCoroutine(mSound.setVolumeFon(1f, 0.3f));
			Controller.movSpeed = SPEED_TEMP;
			DoorCamera.SetActiveRecursively(false);
			GameScene.ScreenNoiseCamera.active = false;
			GameCamera.enabled = true;
			MenuCamera.cullingMask = 1 << LayerMask.NameToLayer("GameMenu");
			CameraTransform.setViewCamera(settings.CAMERA_FIRST);
			// The door of the last level ends the game once the effect is over.
			if (level == scene_game.COUNT_LEVEL) GameScene.setGameFinish();
        }
    }
    
    /// <summary>
    /// Clears all sequence flags and stops both clips, so FixedUpdate can freeze and close the
    /// doors again.
    /// </summary>
    public virtual void setRestart ()
    {
    	start = false;
    	start0 = false;
        close = false;
        play = false;
        ColliderTrigger.enabled = false;
        DoorLeft.animation.Stop("animLeft");
        DoorRight.animation.Stop("animRight");
    }
}
