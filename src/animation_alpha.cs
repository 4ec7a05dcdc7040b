/*
 * Pulses the material's alpha between 50/255 and fully opaque at 90 steps per second of real time,
 * so it keeps animating when timeScale is 0; one sweep of 205 steps takes about 2.3 seconds.
 */
using UnityEngine;
[System.Serializable]
public class animation_alpha : MonoBehaviour {
	private float timeTemp;
	private float alpha;
	private int d;
	public virtual void  Start (){
		timeTemp = Time.realtimeSinceStartup;
		alpha = 0;
		d = 1;		
	}
	public virtual void  OnEnable (){
		timeTemp = Time.realtimeSinceStartup;
		alpha = 0;
		d = 1;		
		Color color = renderer.material.color;
		color.a = alpha;
		renderer.material.color = color;		
	}
	/// <summary>
	/// After OnEnable sets alpha to 0, the first frame clamps it up to 50.
	/// </summary>
	public virtual void  Update (){
		alpha += d*90*(Time.realtimeSinceStartup - timeTemp);
		if(alpha > 255){
			alpha = 255;
			d = -1;
		}			
		if(alpha < 50){
			alpha = 50;
			d = 1;
		}
		Color color = renderer.material.color;
		color.a = alpha/255f;
		renderer.material.color = color;
		timeTemp = Time.realtimeSinceStartup;
	}
}
