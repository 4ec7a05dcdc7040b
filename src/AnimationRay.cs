using UnityEngine;

// The ray that sweeps a screen and reveals its buttons: offset runs from 0 to 1 in a second of
// game time (the screens open each button as offset passes its mark), then the ray goes out.
[System.Serializable]
public class AnimationRay : MonoBehaviour
{
	public float offset;

	public virtual void startRay()
	{
		offset = 0;
		gameObject.active = true;
	}

	public virtual void Update()
	{
		// Time.deltaTime follows timeScale, so the sweep freezes while the game is paused.
		offset += Time.deltaTime;
		// Once inactive the object gets no more Updates until startRay turns it back on.
		if (offset >= 1) gameObject.active = false;
	}
}
