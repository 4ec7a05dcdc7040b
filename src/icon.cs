/*
 * Turns this object each physics step to face target, if one is assigned.
 */
using UnityEngine;

[System.Serializable]
public class icon : MonoBehaviour
{
	public Transform target;
	void FixedUpdate ()
	{
		if (target) transform.LookAt(target);
	}
}
