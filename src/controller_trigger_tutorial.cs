/*
 * Forwards the object of each trigger entry to the scene's enemy_manager_tutorial.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class controller_trigger_tutorial : UnityEngine.MonoBehaviour
{
	private enemy_manager_tutorial DamageManager;
	
	public virtual void Start()
	{
		this.DamageManager = UnityEngine.Object.FindObjectOfType(typeof(enemy_manager_tutorial)) as enemy_manager_tutorial;
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider myCollision)
	{
		this.DamageManager.setObj(myCollision.gameObject);
	}

	public virtual void Main()
	{
	}
}
