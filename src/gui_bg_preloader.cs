/*
 * Zeroes the position and scale of the object holding the GUITexture at start.
 */
using UnityEngine;

[System.Serializable]
public class gui_bg_preloader : MonoBehaviour
{
	private GUITexture gui;

	void Start ()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		transform.position = Vector3.zero;
		transform.localScale = Vector3.zero;
	}
}
