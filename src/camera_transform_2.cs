/*
 * Drives a camera that follows a motorcycle target, either from behind or from the rider's
 * viewpoint. Awake looks up scene objects by name, then shows or hides the bike and wheel
 * renderers and the two trigger objects to match the starting view flag. Update switches between
 * the two modes on the C key or a UI button press. FixedUpdate places and turns the camera every
 * physics step according to view, which is the state shared between the switch and the placement
 * code.
 */
using UnityEngine;
using System;

[System.Serializable]
public class camera_transform_2 : MonoBehaviour
{
    public UnityEngine.Transform target;
    public float cameraDistance;
    public float cameraHeight;
    public float cameraSpeed;
    public float cameraSpeedX; // скорость смены позиция
    public bool view; // если тру - от первого лица иначе - от 3-го лица
    private GameObject Motorcycle;
    private GameObject Wheel_1;
    private GameObject Wheel_2;
    private GameObject TriggerCamera;
    private GameObject TriggerMoto;
    private atlas_pro gmView;
    private tView buttonView;
    private GameObject goNitro;
    public GameObject goNitroVisible;
    public GameObject goMotoshield; // родительский объект переднего щитка мотоцикла. Скрывается. когда камера от первого лица
    private controller Controller;

    /// <summary>
    /// Defaults for the inspector fields; values saved on the component in the scene replace them
    /// when Unity deserializes it, and FixedUpdate recomputes cameraDistance every step anyway.
    /// </summary>
    public camera_transform_2()
    {
        cameraDistance = .23F;
        cameraHeight = 1.05F;
        cameraSpeed = 5.56F;
        cameraSpeedX = 20F;
    }

    public virtual void Awake()
    {
        Motorcycle = GameObject.Find("motorcycle");
        Wheel_1 = GameObject.Find("wheel_1");
        Wheel_2 = GameObject.Find("wheel_2");
        TriggerCamera = GameObject.Find("trigger_camera");
        TriggerMoto = GameObject.Find("trigger_moto");
        gmView = (atlas_pro)GameObject.Find("gmView").GetComponent(typeof(atlas_pro));
        buttonView = (tView)GameObject.Find("buttonView").GetComponent(typeof(tView));
        Controller = (controller)GameObject.Find("controller_transform").GetComponent(typeof(controller));
        goNitro = GameObject.Find("particle_nitro");

        // The two branches mirror each other: first person hides the bike and both wheels, enables
        // the camera trigger and disables the bike trigger.
        if (view)
        {
            Motorcycle.renderer.enabled = false;
            Wheel_1.renderer.enabled = false;
            Wheel_2.renderer.enabled = false;
            TriggerCamera.active = true;
            TriggerMoto.active = false;
        }
        else
        {
            Motorcycle.renderer.enabled = true;
            Wheel_1.renderer.enabled = true;
            Wheel_2.renderer.enabled = true;
            TriggerCamera.active = false;
            TriggerMoto.active = true;
        }
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.C) || (buttonView.stateDown))
        {
            // Clearing the button flag makes one press switch modes only once. The new mode is
            // chosen from whether the bike is currently drawn, not from view, and view is then set
            // to match.
            buttonView.stateDown = false;
            if (Motorcycle.renderer.enabled)
            {
                view = true;
                Motorcycle.renderer.enabled = false;
                Wheel_1.renderer.enabled = false;
                Wheel_2.renderer.enabled = false;
                TriggerCamera.active = true;
                TriggerMoto.active = false;
				
                // Nitro particles are hidden and goNitroVisible is switched on only if the
                // particles were showing; the third-person branch leaves both as they are.
                if (goNitro.renderer.enabled)
                {
                    goNitro.renderer.enabled = false;
                    goNitroVisible.active = true;
                }
                goMotoshield.active = false;
            }
            else
            {
                view = false;
                Motorcycle.renderer.enabled = true;
                Wheel_1.renderer.enabled = true;
                Wheel_2.renderer.enabled = true;
                TriggerCamera.active = false;
                TriggerMoto.active = true;
				
                goMotoshield.active = true;
            }
        }
    }

    public virtual void FixedUpdate()
    {
        if (!target)
            return;

        // The follow distance shrinks as speed rises: movSpeed 0 gives 0.7, movSpeed 20 gives 0.7
        // - 0.7 * 0.5^1.5 ≈ 0.45, and movSpeed 40 gives 0.
        cameraDistance = 0.7f - 0.7f * Mathf.Pow(Mathf.Abs(Controller.movSpeed / 40), 1.5f);

        if (!view) // от третьего лица
        {
            Vector3 wantedPosition = target.position + target.up * cameraHeight - target.forward * cameraDistance;
            // Lerp clamps its factor to 0..1. With a 0.02 step, timeScale 1 and cameraSpeedX 20,
            // the camera covers 0.4 of the remaining gap each step.
            transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime / Time.timeScale * cameraSpeedX);
            Quaternion wantedRotation = Quaternion.LookRotation(target.position + target.forward * 1 + target.up - transform.position, target.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime / Time.timeScale * cameraSpeed);
        }
        else
        {
            // In first person the camera is placed rigidly 1.4 ahead of and 0.8 above the target,
            // with no smoothing; only the rotation eases toward a point 2 ahead at the same
            // height.
            transform.position = target.position + target.forward * 1.4f + target.up * 0.8f;
            Quaternion wantedRotation = Quaternion.LookRotation(target.position + target.forward * 2 + target.up * .8f - transform.position, target.up);
            transform.rotation = Quaternion.Lerp(transform.rotation, wantedRotation, Time.deltaTime / Time.timeScale * cameraSpeed);
        }
    }
}
