/*
 * Mirrors the global settings for health, shield and nitro on three HUD scales. Each physics step
 * it regenerates nitro and eases each scale toward its setting through offsetValue. It also
 * flashes a scale when its value changes, tints an assigned shield object, and sets scene_game's
 * damage and game-over flags.
 */
using UnityEngine;

[System.Serializable]
public class controller_value : MonoBehaviour
{
	private float  tempHP = 0;
	private float  tempSHIELD = 0;
	private float  tempNITRO = 0;
	
	public GameObject ScaleHp;
	public GameObject ScaleShield;
	public GameObject ScaleNitro;
	
	private float  offsetHp = 0;
	private float  offsetShield = 0;
	private float  offsetNitro = 0;
	
	
	private GameObject MotoShield;
	private Color mColor;

	// Use this for initialization
	public void Start ()
	{
		((atlas_set)ScaleHp.GetComponent(typeof(atlas_set))).SetTexture(50 - 0.5f * settings.HP);
		((atlas_set)ScaleShield.GetComponent(typeof(atlas_set))).SetTexture(50 - 0.5f * settings.SHIELD);
		((atlas_set)ScaleNitro.GetComponent(typeof(atlas_set))).SetTexture(50 - 0.5f * settings.NITRO);
		
		offsetHp = settings.HP;
		offsetShield = settings.SHIELD;
		offsetNitro = settings.NITRO;
		tempHP = settings.HP;
		tempSHIELD = settings.SHIELD;
		tempNITRO = settings.NITRO;
	}
	
	/// <summary>
	/// Stores the full-strength tint, which every update scales by SHIELD/100. Until this is
	/// called, FixedUpdate skips shield tinting and the shield flash.
	/// </summary>
	public void setMotoShield(GameObject shield)
	{
		MotoShield = shield;
		mColor = MotoShield.renderer.material.GetColor("_TintColor");
		MotoShield.renderer.material.SetColor("_TintColor", new Color(mColor.r * settings.SHIELD / 100,mColor.g * settings.SHIELD / 100,mColor.b * settings.SHIELD / 100));
	}
	
	public void FixedUpdate ()
	{
		if(settings.USE_NITRO)
			if(settings.NITRO + settings.NITRO_SPEED_REGENERATION * Time.deltaTime <= 100)
				settings.NITRO += settings.NITRO_SPEED_REGENERATION * Time.deltaTime;
			else
				settings.NITRO = 100;
				
		offsetHp = offsetValue(ScaleHp, offsetHp, settings.HP);
		offsetShield = offsetValue(ScaleShield, offsetShield, settings.SHIELD);
		offsetNitro = offsetValue(ScaleNitro, offsetNitro, settings.NITRO);
		
		
		// Scales fade toward transparent black at 5×deltaTime; a value change resets them to
		// white.
		ScaleHp.renderer.material.color = Color.Lerp(ScaleHp.renderer.material.color, new Color(0f,0f,0f,0),Time.deltaTime*5);
		ScaleShield.renderer.material.color = Color.Lerp(ScaleShield.renderer.material.color, new Color(0f,0f,0f,0),Time.deltaTime*5);
		ScaleNitro.renderer.material.color = Color.Lerp(ScaleNitro.renderer.material.color, new Color(0f,0f,0f,0),Time.deltaTime*5);
		if(tempHP != settings.HP)
		{
			ScaleHp.renderer.material.color = new Color(1f, 1f, 1f, 0);
			tempHP = settings.HP;
		}
		if(MotoShield != null && tempSHIELD != settings.SHIELD)
		{
			MotoShield.renderer.material.SetColor("_TintColor", new Color(mColor.r * settings.SHIELD / 100,mColor.g * settings.SHIELD / 100,mColor.b * settings.SHIELD / 100));
			ScaleShield.renderer.material.color = new Color(1f, 1f, 1f, 0);
			tempSHIELD = settings.SHIELD;
		}
		if(tempNITRO != settings.NITRO)
		{
			// Regeneration changes nitro in small steps, so the scale flashes only on a jump of at
			// least 1, on reaching 100, or on rising past 10.
			if(Mathf.Abs(tempNITRO - settings.NITRO) >= 1 || settings.NITRO == 100 || settings.NITRO >= 10 && tempNITRO < 10)
			{
				ScaleNitro.renderer.material.color = new Color(1f, 1f, 1f, 0);
			}
			tempNITRO = settings.NITRO;
		}
		
		// Damage turns on below 15 HP with no shield and off once any shield returns.
		if( settings.HP < 15 &&  settings.SHIELD == 0 && !scene_game.MOTO_DAMAGE)
			scene_game.MOTO_DAMAGE = true;
		else if( settings.SHIELD > 0 && scene_game.MOTO_DAMAGE)
			scene_game.MOTO_DAMAGE = false;
		
		if ( settings.HP == 0 )
			scene_game.GAME_OVER = true;
	}
	
	
	/// <summary>
	/// Steps toward the target at |difference|+10 per second and snaps once the next step would
	/// pass it. Example: 80 toward 50 at deltaTime 0.02 gives speed 40, the texture set from 80
	/// (50-0.5·80=10), and 79.2 returned.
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
