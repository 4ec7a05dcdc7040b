/*
 * Shows a full-screen coloured flash that fades out. The Set methods re-enable it at alpha 0.9 in
 * red, green or blue. FixedUpdate lowers alpha by minusAlpha per second, then disables it at 0.
 */
using UnityEngine;

[System.Serializable]
public class gui_damage : MonoBehaviour
{
	private GUITexture gui;
	private Rect defaultRect;
	private float minusAlpha = 1f;

	void Start ()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));

		Color c = gui.color;
		c.a = 0;
		gui.color = c;

		transform.position = Vector3.zero;
		transform.localScale = Vector3.zero;

		// Covers the screen with a square the size of the longer side, centred. For example,
		// 800x480 gives an 800x800 square offset by -160 vertically.
		if(Screen.width - Screen.height > 0) gui.pixelInset = new Rect(0, -(Screen.width - Screen.height) / 2, Screen.width, Screen.width);
		else gui.pixelInset = new Rect(-(Screen.height - Screen.width) / 2, 0, Screen.height, Screen.height);
	}
	void FixedUpdate ()
	{
		// At minusAlpha 1, a 0.9 flash fades out in 0.9 seconds.
		if(!(gui.color.a <= 0))
		{
			if(!(gui.color.a - minusAlpha * Time.deltaTime < 0))
			{
				float newAlpha = gui.color.a - minusAlpha * Time.deltaTime;
				Color c = gui.color;
				c.a = newAlpha;
				gui.color = c;
			}
			else
			{
				int newAlpha = 0;
				Color c = gui.color;
				c.a = newAlpha;
				gui.color = c;
				gui.enabled = false;
			}
		}
	}

	public void SetDamage()
	{
		if(!gui.enabled) gui.enabled = true;
		gui.color = new Color(1, 0, 0, 0.9f);
	}

	public void SetBonusGreen()
	{
		if(!gui.enabled) gui.enabled = true;
		gui.color = new Color(0, 1, 0.29f, 0.9f);
	}

	public void SetBonusBlue()
	{
		if(!gui.enabled) gui.enabled = true;
		gui.color = new Color(0, 0.33f, 1, 0.9f);
	}
}
