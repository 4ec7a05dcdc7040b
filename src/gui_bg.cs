/*
 * Stretches a GUITexture to full screen height at the texWidth:texHeight aspect. It is centred
 * horizontally, so any overflow is cut evenly from both sides.
 */
using UnityEngine;

[System.Serializable]
public class gui_bg : MonoBehaviour
{
	public float texWidth = 800;
	public float texHeight = 480;
	private GUITexture gui;

	void Start ()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));

		transform.position = Vector3.zero;
		transform.localScale = Vector3.zero;

		var scrX = Screen.width;
		var scrY = Screen.height;
		var newWidth = scrY * texWidth / texHeight;

		gui.pixelInset = new Rect(-(newWidth - scrX) / 2, 0, newWidth, Screen.height);
	}
}
