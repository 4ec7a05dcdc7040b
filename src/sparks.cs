using UnityEngine;

// Sparks beside the bike on a hit: collision_manager shows them and sets loop, which plays one
// burst of half a second (a new hit starts it again); then they go out.
[System.Serializable]
public class sparks : MonoBehaviour
{
	public bool loop;

	private float timeStop;

	public virtual void Update()
	{
		if (loop)
		{
			loop = false;
			timeStop = Time.time + 0.5f;
		}
		// Until loop is first set, timeStop is 0, so the first frame turns the object off.
		if (Time.time >= timeStop) gameObject.active = false;
	}
}
