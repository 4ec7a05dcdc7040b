/*
 * Same HUD logic as controller_value, but HP, SHIELD and NITRO are this component's own public
 * fields, which controller_tutorial reads and writes. Nitro always regenerates at 1 per second.
 */
using UnityEngine;

[System.Serializable]
public class controller_value_tutorial : MonoBehaviour
{
	public float  HP = 100;
	public float  SHIELD = 50;
	public float  NITRO = 100;
	
	private float  tempHP = 100;
	private float  tempSHIELD = 50;
	private float  tempNITRO = 50;
	
	public float  ARMOR = 1;
	
	public float  NITRO_TIME = 5.0f;
	public int 	TIMESCALE_COUNT = 3;
	/// <summary>
	/// Slow-motion length in real seconds, read by controller_tutorial.
	/// </summary>
	public int TIMESCALE_TIME = 5;
	
	public GameObject ScaleHp;
	public GameObject ScaleShield;
	public GameObject ScaleNitro;
	
	private float  offsetHp = 0;
	private float  offsetShield = 0;
	private float  offsetNitro = 0;
	
	
	public GameObject MotoShield;
	private Color mColor;

	// Use this for initialization
	public void Start ()
	{
		((atlas_set)ScaleHp.GetComponent(typeof(atlas_set))).SetTexture(50 - 0.5f * HP);
		((atlas_set)ScaleShield.GetComponent(typeof(atlas_set))).SetTexture(50 - 0.5f * SHIELD);
		((atlas_set)ScaleNitro.GetComponent(typeof(atlas_set))).SetTexture(50 - 0.5f * NITRO);
		
		offsetHp = HP;
		offsetShield = SHIELD;
		offsetNitro = NITRO;
		
		// MotoShield is optional; without it, shield changes still flash the scale, but nothing is
		// tinted.
		if(MotoShield != null)
		{
			mColor = MotoShield.renderer.material.GetColor("_TintColor");
			MotoShield.renderer.material.SetColor("_TintColor", new Color(mColor.r * SHIELD / 100,mColor.g * SHIELD / 100,mColor.b * SHIELD / 100));
		}
		tempHP = HP;
		tempSHIELD = SHIELD;
		tempNITRO = NITRO;
	}
	
	public void FixedUpdate ()
	{
		if(NITRO + 1 * Time.deltaTime <= 100)
			NITRO += 1 * Time.deltaTime;
		else
			NITRO = 100;
				
		offsetHp = offsetValue(ScaleHp, offsetHp, HP);
		offsetShield = offsetValue(ScaleShield, offsetShield, SHIELD);
		offsetNitro = offsetValue(ScaleNitro, offsetNitro, NITRO);
		
		
		ScaleHp.renderer.material.color = Color.Lerp(ScaleHp.renderer.material.color, new Color(0f,0f,0f,0),Time.deltaTime*5);
		ScaleShield.renderer.material.color = Color.Lerp(ScaleShield.renderer.material.color, new Color(0f,0f,0f,0),Time.deltaTime*5);
		ScaleNitro.renderer.material.color = Color.Lerp(ScaleNitro.renderer.material.color, new Color(0f,0f,0f,0),Time.deltaTime*5);
		if(tempHP != HP)
		{
			ScaleHp.renderer.material.color = new Color(1f, 1f, 1f, 0);
			tempHP = HP;
		}
		if(tempSHIELD != SHIELD)
		{
			if(MotoShield != null)
				MotoShield.renderer.material.SetColor("_TintColor", new Color(mColor.r * SHIELD / 100,mColor.g * SHIELD / 100,mColor.b * SHIELD / 100));
			ScaleShield.renderer.material.color = new Color(1f, 1f, 1f, 0);
			tempSHIELD = SHIELD;
		}
		if(tempNITRO != NITRO)
		{
			// Flashes on a jump of at least 1 or on reaching 100; unlike controller_value, rising
			// past 10 alone does not flash.
			if(Mathf.Abs(tempNITRO - NITRO) >= 1 || NITRO == 100)
			{
				ScaleNitro.renderer.material.color = new Color(1f, 1f, 1f, 0);
			}
			tempNITRO = NITRO;
		}
		
		if( HP < 15 &&  SHIELD == 0 && !scene_game.MOTO_DAMAGE)
			scene_game.MOTO_DAMAGE = true;
		else if( SHIELD > 0 && scene_game.MOTO_DAMAGE)
			scene_game.MOTO_DAMAGE = false;
		
		// Only HP of exactly 0 ends the game.
		if ( HP == 0 )
			scene_game.GAME_OVER = true;
	}
	
	
	/// <summary>
	/// Works like controller_value.offsetValue: it moves at |difference|+10 per second and snaps
	/// instead of overshooting.
	/// </summary>
	public float offsetValue(GameObject obj, float offsetTemp, float offsetFinish)
	{
		if(offsetTemp != offsetFinish)
		{
			int offsetKoef;
			float speed = Mathf.Abs(offsetTemp - offsetFinish) + 10;
				
			if(offsetTemp > offsetFinish)
				offsetKoef = -1;
			else
				offsetKoef = 1;
				
			if(offsetKoef * offsetTemp + offsetKoef * speed * Time.deltaTime<offsetKoef * offsetFinish)
			{
				((atlas_set)obj.GetComponent(typeof(atlas_set))).SetTexture(50 - 0.5f * offsetTemp);
				offsetTemp+= offsetKoef * speed * Time.deltaTime;
			}
			else
			{
				offsetTemp = offsetFinish;
				((atlas_set)obj.GetComponent(typeof(atlas_set))).SetTexture(50 - 0.5f * offsetFinish);
			}
		}
		return offsetTemp;
	}
}
