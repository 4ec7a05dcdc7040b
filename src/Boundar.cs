/*
 * Serializable pair of 2D corner points, min and max, both starting at zero.
 */
using UnityEngine;

[System.Serializable]
public class Boundar
{
	public Vector2 min;
	public Vector2 max;

	public Boundar()
	{
		min = Vector2.zero;
		max = Vector2.zero;
	}
}
