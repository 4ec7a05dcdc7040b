using UnityEngine;
using System.Collections;

// Leans the tutorial's bike, which steers by itself: SetLeft / SetRight lean it for the given time,
// then it comes upright; the leans are controller_animation's (upright, right, left).
[System.Serializable]
public class animation_moto_tutorial : MonoBehaviour
{
	private Vector3[] RotationU = new Vector3[] { new Vector3(270, 90, 0), new Vector3(320, 105, 0), new Vector3(220, 75, 0) };

	private int index;

	private Vector3 tempV;

	public virtual void Start()
	{
		tempV = RotationU[0];
	}

	public virtual IEnumerator SetLeft(float time)
	{
		index = 2;
		yield return new WaitForSeconds(time);
		// The bike comes upright only if no other lean replaced this one during the wait. A
		// SetRight started meanwhile keeps index 1.
		if (index == 2) index = 0;
	}

	public virtual IEnumerator SetRight(float time)
	{
		index = 1;
		yield return new WaitForSeconds(time);
		if (index == 1) index = 0;
	}

	public virtual void Update()
	{
		// Easing by 5 * deltaTime closes about a twelfth of the gap each frame at 60 fps.
		tempV = Vector3.Lerp(tempV, RotationU[index], 5 * Time.deltaTime);
		transform.localEulerAngles = tempV;
	}
}
