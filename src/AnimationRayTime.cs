using UnityEngine;

// AnimationRay on real time, for the screens shown while Time.timeScale is 0 (pause, result,
// crash, remove ads in the race): offset runs from 0 to 1 in a second, then the ray goes out.
[System.Serializable]
public class AnimationRayTime : MonoBehaviour
{
	public float offset;

	private float timeStart;

	public virtual void startRay()
	{
		offset = 0;
		timeStart = Time.realtimeSinceStartup;
		gameObject.active = true;
	}

	public virtual void Update()
	{
		// Offset is the real seconds elapsed since startRay, so the sweep runs even at timeScale
		// 0.
		offset = Time.realtimeSinceStartup - timeStart;
		if (offset >= 1) gameObject.active = false;
	}
}
