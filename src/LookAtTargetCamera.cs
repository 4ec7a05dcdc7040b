using UnityEngine;

// The door camera: turns to look at its target (the bike, set by door_level).
[System.Serializable]
public class LookAtTargetCamera : MonoBehaviour
{
	public Transform target;

	/// <summary>
	/// Runs in LateUpdate so it aims at where the target ended up after this frame's Update.
	/// </summary>
	public virtual void LateUpdate()
	{
		transform.LookAt(target);
	}
}
