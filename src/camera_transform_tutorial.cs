/*
 * Runs the camera for a tutorial ride: an intro fly-in around the motorcycle target, then a chase
 * view that follows it every physics step. Start caches scene objects, disables the other two
 * cameras, draws the Ground layer instead of Default and starts the transformStart coroutine. When
 * that coroutine finishes, it switches to the normal view and sets scene_tutorial.START_ZONE.
 * FixedUpdate waits for that flag before calling transformInGame. setViewCamera and
 * setPositionCamera switch between first and third person and snap the camera into place.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class camera_transform_tutorial : MonoBehaviour
{
    public UnityEngine.Transform target;
    public UnityEngine.Transform targetMoto;
    private float cameraDistance;
    private float cameraHeight;
    private float cameraSpeedUp;
    private GameObject MotoMesh;
    private GameObject TriggerCamera;
    private GameObject TriggerMoto;
    public atlas_pro gmView;
    private buttonRay buttonView;
    private controller_tutorial Controller;
    private scene_tutorial GameScene;
    private float speedFactor;
    private Vector3 newUp;
    private Vector3 newPosition;
    public Camera Camera_2;
    public Camera Camera_Menu;

    public camera_transform_tutorial()
    {
        cameraDistance = 1.0F;
        cameraHeight = 1.1F;
        cameraSpeedUp = 7.0F;
        newUp = Vector3.zero;
        newPosition = Vector3.zero;
    }

    public virtual void Start()
    {
        MotoMesh = GameObject.Find("motomesh");
        TriggerCamera = GameObject.Find("trigger_camera");
        TriggerMoto = GameObject.Find("trigger_moto");
        buttonView = (buttonRay)GameObject.Find("gmView").GetComponent(typeof(buttonRay));
        Controller = (controller_tutorial)GameObject.Find("controller_transform").GetComponent(typeof(controller_tutorial));
        GameScene = (scene_tutorial)UnityEngine.Object.FindObjectOfType(typeof(scene_tutorial));
        if (gmView == null)
            gmView = (atlas_pro)GameObject.Find("gmView").GetComponent(typeof(atlas_pro));

        TriggerCamera.active = false;
        Camera_2.enabled = false;
        Camera_Menu.enabled = false;

        // OR sets the Ground bit in the culling mask and AND with the complement clears the
        // Default bit; transformStart reverses both at its end.
        camera.cullingMask |= 1 << LayerMask.NameToLayer("Ground");
        camera.cullingMask &= ~(1 << LayerMask.NameToLayer("Default"));
        camera.clearFlags = CameraClearFlags.SolidColor;
        StartCoroutine(transformStart());
    }

    public virtual void FixedUpdate()
    {
        if (!scene_tutorial.START_ZONE)
            return;

        transformInGame();
    }

    public virtual void transformInGame()
    {
        // speedFactor maps speed onto 0..1 along a curve. At half of settings.MAX_SPEED_X it is
        // 0.5^1.5 ≈ 0.35, which gives a distance of about 1.11, up-smoothing of about 9.6 and a
        // field of view of about 92.
        speedFactor = Mathf.Clamp(Mathf.Pow(Mathf.Abs(Controller.movSpeed / settings.MAX_SPEED_X), 1.5f), 0f, 1f);
        cameraDistance = Mathf.Lerp(1f, 1.3f, speedFactor);
        cameraSpeedUp = Mathf.Lerp(11f, 7f, speedFactor);
        camera.fieldOfView = Mathf.Lerp(85f, 105f, speedFactor);
        // Position follows the target exactly. Only the up vector is smoothed, so the camera tilts
        // after the bike with a lag that is shorter at low speed, where cameraSpeedUp is larger.
        transform.position = target.position - target.forward * cameraDistance + target.up * cameraHeight;
        newUp = Vector3.Lerp(newUp, target.up, Time.deltaTime / Time.timeScale * cameraSpeedUp);
        transform.LookAt(target.position + target.forward * 10 + newUp * 1.1f, newUp);
    }

    public virtual IEnumerator transformStart()
    {
        camera.fieldOfView = 65f;
        float speed = 0.1f;
        newUp = target.up;
        // The intro starts 15 units in front of the target, turned about 185 degrees and rolled
        // 180 from the target's angles, and then faces a point just ahead of and above the target.
        transform.position = target.position + target.forward * 15;
        Vector3 startRot = new Vector3(target.rotation.eulerAngles.x, target.rotation.eulerAngles.y + 185, target.rotation.eulerAngles.z - 180);
        Quaternion startRotation = transform.rotation;
        startRotation.eulerAngles = startRot;
        transform.rotation = startRotation;

        Vector3 lookPosition = target.position + target.forward * 1 + target.up * 1;
        Quaternion wantedRotationS = Quaternion.LookRotation(lookPosition - transform.position, transform.up);
        transform.rotation = wantedRotationS;
        // This goal and lookPosition are computed once, so the fly-in aims at where the target was
        // when the coroutine began.
        Vector3 wantedPositionS = target.position - target.forward * 1.5f + target.up * 0.5f - target.right * 1f;

        while (Vector3.Distance(wantedPositionS, transform.position) > 1)
        {
            wantedRotationS = Quaternion.LookRotation(lookPosition - transform.position, target.up);
            transform.rotation = Quaternion.Lerp(transform.rotation, wantedRotationS, Time.deltaTime * speed);
            transform.position = Vector3.Lerp(transform.position, wantedPositionS, Time.deltaTime * speed);
            // The easing factor grows by 0.7 per second until the camera is within 1 unit of the
            // goal behind, above and left of the target.
            speed += Time.deltaTime * 0.7f;
            yield return null;
        }

        speed = 1;
        wantedPositionS = target.position - target.forward * cameraDistance + target.up * cameraHeight;
        lookPosition = target.position + target.forward * 10 + newUp * 1.1f;
		
        // Lerp clamps its factor, so once Time.deltaTime * speed reaches 1 the camera lands
        // exactly on the goal, which ends the loop.
        while (Vector3.Distance(wantedPositionS, transform.position) > 0.001f)
        {
            wantedRotationS = Quaternion.LookRotation(lookPosition - transform.position, target.up);
            transform.rotation = Quaternion.Lerp(transform.rotation, wantedRotationS, Time.deltaTime * speed);
            transform.position = Vector3.Lerp(transform.position, wantedPositionS, Time.deltaTime * speed);
            // The field of view widens by speed * 3 per second, and only while the result stays at
            // or below 85.
            if (camera.fieldOfView + speed * 3 * Time.deltaTime <= 85)
                camera.fieldOfView = camera.fieldOfView + speed * 3 * Time.deltaTime;
            speed += Time.deltaTime * 1.5f;
            yield return null;
        }

        // cameraDistance is still 1 here, so this pose and 85 degrees match what transformInGame
        // computes at speedFactor 0. START_ZONE is set last, so FixedUpdate begins only after all
        // the switching below.
        transform.position = target.position - target.forward * cameraDistance + target.up * cameraHeight;
        transform.LookAt(target.position + target.forward * 10 + newUp * 1.1f, newUp);
        camera.fieldOfView = 85;
		
        setViewCamera(false);
        camera.cullingMask &= ~(1 << LayerMask.NameToLayer("Ground"));
        camera.cullingMask |= 1 << LayerMask.NameToLayer("Default");
        camera.clearFlags = CameraClearFlags.Depth;
        Camera_2.enabled = true;
        Camera_Menu.enabled = true;
        scene_tutorial.START_ZONE = true;
    }

    public virtual void setViewCamera(bool isViewFirst)
    {
        GameObject sector = null;
        int i;
		
        // First person lowers the height to 0.9, hides the bike mesh, swaps the active trigger and
        // deactivates each object in GameScene.openE together with its children; the other branch
        // undoes each of these, using a height of 1.1.
        if (isViewFirst)
        {
            cameraHeight = .9f;
            MotoMesh.renderer.enabled = false;
            TriggerCamera.active = true;
            TriggerMoto.active = false;

            for (i = 0; i < GameScene.openE.length; i++)
            {
                sector = (GameObject)GameScene.openE[i];
                sector.SetActiveRecursively(false);
            }
        }
        else
        {
            cameraHeight = 1.1f;
            MotoMesh.renderer.enabled = true;
            TriggerCamera.active = false;
            TriggerMoto.active = true;

            for (i = 0; i < GameScene.openE.length; i++)
            {
                sector = (GameObject)GameScene.openE[i];
                sector.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// Snaps the camera, without easing, to the pose for the mode in settings.CAMERA_FIRST, and
    /// resets newUp to the target's up so that transformInGame does not blend from an old tilt. The
    /// field of view uses the speedFactor from the last transformInGame call.
    /// </summary>
    public virtual void setPositionCamera()
    {
        camera.fieldOfView = Mathf.Lerp(85f, 105f, speedFactor);
        if (!settings.CAMERA_FIRST)
        {
            transform.position = target.position - target.forward * cameraDistance + target.up * cameraHeight;
            transform.LookAt(target.position + target.forward * 10 + target.up * 1.1f, target.up);
            newUp = target.up;
        }
        else
        {
            transform.position = target.position + target.forward * 1.4f + target.up * cameraHeight;
            transform.LookAt(target.position + target.forward * 3 + target.up * 0.8f, target.up);
            newUp = target.up;
        }
    }
}
