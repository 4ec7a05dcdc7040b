/*
 * Forwards the object of each trigger entry to the scene's collision_manager.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class controller_trigger : UnityEngine.MonoBehaviour
{
	private collision_manager DamageManager;
	
	public virtual void Start()
	{
		this.DamageManager = UnityEngine.Object.FindObjectOfType(typeof(collision_manager)) as collision_manager;
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider myCollision)
	{
		this.DamageManager.setCollision(myCollision.gameObject);
	}

	public virtual void Main()
	{
	}
}
