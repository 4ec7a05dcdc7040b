/*
 * Animates two gauge textures through atlas_set. One tracks settings.HANDLING_MAX and the other
 * MidleValue, and each shown value eases toward its target every physics step.
 */
using UnityEngine;

[System.Serializable]
public class handling : MonoBehaviour
{
	public GameObject ScaleTop;
	public GameObject ScaleMidle;
	public float MidleValue = 50;

	private float tempTOP;
	private float tempMIDLE;
	private float offsetTop;
	private float offsetMidle;
	
	/// <summary>
	/// The texture offset 50 - 0.5*v matches offsetValue's formula with maxValue 100.
	/// </summary>
	void Start ()
	{
		((atlas_set)ScaleTop.GetComponent(typeof(atlas_set))).SetTexture(50 - 0.5f * settings.HANDLING_MAX);
		((atlas_set)ScaleMidle.GetComponent(typeof(atlas_set))).SetTexture(50 - 0.5f * MidleValue);
		offsetTop = settings.HANDLING_MAX;
		offsetMidle = MidleValue;
		tempTOP = settings.HANDLING_MAX;
		tempMIDLE = MidleValue;
	}
	void FixedUpdate ()
	{
		offsetTop = offsetValue(ScaleTop, offsetTop, settings.HANDLING_MAX, 100);
		offsetMidle = offsetValue(ScaleMidle, offsetMidle, MidleValue, 100);

		if(tempTOP != settings.HANDLING_MAX) tempTOP  = settings.HANDLING_MAX;
		if(tempMIDLE != MidleValue) tempMIDLE  = MidleValue;
	}

	/// <summary>
	/// Moves offsetTemp toward offsetFinish at (gap + 35) units per second and sets the texture to
	/// 50 - 50/maxValue*value. It snaps to the target when the next step would reach or pass it.
	/// For example, going from 20 to 60 moves (40+35)*deltaTime in the first step. Callers must
	/// keep the returned value for the next step.
	/// </summary>
	public float offsetValue(GameObject obj, float offsetTemp, float offsetFinish, float maxValue)
	{
		if(offsetTemp != offsetFinish)
		{
			int direction;

			float deltaValue = Mathf.Abs(offsetTemp - offsetFinish) + 35;
			if(offsetTemp <= offsetFinish) direction = 1;
			else direction = -1;
			
			if(!(direction * offsetTemp + direction * deltaValue * Time.deltaTime >= direction * offsetFinish))
			{
				((atlas_set)obj.GetComponent(typeof(atlas_set))).SetTexture(50 - 50 / maxValue * offsetTemp);
				offsetTemp += direction * deltaValue * Time.deltaTime;
			}
			else
			{
				offsetTemp = offsetFinish;
				((atlas_set)obj.GetComponent(typeof(atlas_set))).SetTexture(50 - 50 / maxValue * offsetFinish);
			}
		}

		return offsetTemp;
	}
}
