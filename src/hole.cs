/*
 * Trigger that crashes the player into a hole. When a collider tagged player enters, and no hole
 * crash or time rewind is active, it removes motorcycle control and sets HP and shield to 0. It
 * then disables ground-follow and animation and hands the motorcycle to physics with a new capsule
 * collider and rigidbody. The trigger turns off after firing and is re-enabled in OnEnable once
 * the static replay count differs from the last one seen.
 */
using UnityEngine;

[System.Serializable]
public class hole : MonoBehaviour
{
	public Collider trigger;
	private controller Controller;
	private GameObject Moto;
	private controller_value ControllerValue;
	private scene_game GameScene;

	private GameObject TriggerCamera;
	private GameObject TriggerMoto;

	private bool isStart;
	private int replay;
	
	void Start ()
	{
		Controller = (controller)GameObject.Find("controller_transform").GetComponent(typeof(controller));
		ControllerValue = (controller_value)GameObject.Find("controller_transform").GetComponent(typeof(controller_value));
		GameScene = (scene_game)GameObject.FindObjectOfType(typeof(scene_game));
		Moto = GameObject.Find("motorcycle");

		TriggerCamera = GameObject.Find("trigger_camera");
		TriggerMoto = GameObject.Find("trigger_moto");

		isStart = true;
	}

	void OnEnable ()
	{
		// isStart stops OnEnable, which runs before Start on first activation, from re-enabling
		// the trigger before Start has run.
		if(isStart && replay != scene_game.REPLAY_COUNT)
		{
			trigger.enabled = true;
			replay = scene_game.REPLAY_COUNT;
		}
	}

	void OnTriggerEnter(Collider myCollision)
	{
		if(myCollision.gameObject.tag == "player" && !scene_game.MOTO_CRASH_HOLE && !(settings.IS_TIMEREWIND))
		{
			if(settings.IS_TSCALE) GameScene.StartCoroutine_Auto (GameScene.offsetTScale());
			if(settings.IS_NITRO) GameScene.offsetNitro();

			TriggerCamera = GameObject.Find("trigger_camera");
			TriggerMoto = GameObject.Find("trigger_moto");
			if(TriggerCamera != null) TriggerCamera.active = false;
			if(TriggerMoto != null) TriggerMoto.active = false;

			// World gravity becomes 9 units along this object's negative forward axis.
			Physics.gravity = - transform.forward * 9;
			trigger.enabled = false;
			scene_game.MOTO_CONTROL = false;
			scene_game.MOTO_CRASH_HOLE = true;
			settings.HP = 0;
			settings.SHIELD = 0;
			scene_game.TIME_STOP = Time.realtimeSinceStartup + 1.0f;
			((follow_ground)GameObject.Find("controller_transform").GetComponent(typeof(follow_ground))).enabled = false;
			((controller_animation)Moto.GetComponent(typeof(controller_animation))).enabled = false;
			CapsuleCollider capcol = (CapsuleCollider)Moto.AddComponent(typeof(CapsuleCollider));
			capcol.center = new Vector3(-0.88f, 0.0f, -0.001f);
			capcol.radius = 0.51f;
			capcol.height = 2.54f;
			capcol.direction = 0;
			Rigidbody rigidbody = (Rigidbody) Moto.AddComponent(typeof(Rigidbody));
			rigidbody.useGravity = true;
			rigidbody.mass = 9;
			rigidbody.drag = 1;
			// Torque and force are divided by timeScale, so at a time scale of 0.5 they double.
			rigidbody.AddRelativeTorque(1000.0f / Time.timeScale, -1000.0f / Time.timeScale, 0.0f);
			rigidbody.AddForce(Controller.transform.forward * 2500 / Time.timeScale);

		}
	}
}
