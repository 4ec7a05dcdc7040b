using UnityEngine;

// The "+N" score text: a copy made when the score closes; setDestroy sends it up for a second
// and then removes it.
[System.Serializable]
public class m_text_score : MonoBehaviour
{
	private bool destroy;

	private float timeDestroy;

	public virtual void setDestroy()
	{
		destroy = true;
		timeDestroy = Time.time + 1;
	}

	public virtual void Update()
	{
		if (destroy)
		{
			// Rises half a unit per second of scaled time; while game time is paused it neither
			// rises nor gets removed.
			transform.Translate(0, 0.5f * Time.deltaTime, 0);
			if (Time.time >= timeDestroy) Destroy(gameObject);
		}
	}
}
