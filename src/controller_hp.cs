/*
 * Keeps HP, shield and nitro bars in step with their values. Each bar's x scale eases toward
 * value/100. Any change makes the bar flash white and bulge in depth, then it settles back. Nitro
 * refills over time, and shield strength also dims the bike's shield material. It raises the
 * scene's damage and game-over flags from HP and shield.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class controller_hp : UnityEngine.MonoBehaviour
{
	public float HP = 100;
	
	public float SHIELD = 50;
	
	public float NITRO = 100;
	
	/// <summary>
	/// Last seen values, compared each step to detect changes; Start overwrites them with the
	/// current values.
	/// </summary>
	private float tempHP = 100;
	
	private float tempSHIELD = 50;
	
	private float tempNITRO = 50;
	
	public float ARMOR = 1;
	
	public float NITRO_TIME = 5f;
	
	public int TIMESCALE_COUNT = 3;
	
	public int TIMESCALE_TIME = 5;
	
	public UnityEngine.GameObject scaleHp;
	
	public UnityEngine.GameObject scaleShield;
	
	public UnityEngine.GameObject scaleNitro;
	
	private UnityEngine.Renderer rendererHp;
	
	private UnityEngine.Renderer rendererNitro;
	
	private UnityEngine.Renderer rendererShield;
	
	private UnityEngine.Color colorHp;
	
	private UnityEngine.Color colorNitro;
	
	private UnityEngine.Color colorShield;
	
	private UnityEngine.Vector3 tempColorHp;
	
	private UnityEngine.Vector3 tempColorShield;
	
	private UnityEngine.Vector3 tempColorNitro;
	
	public UnityEngine.GameObject MotoShield;
	
	private UnityEngine.Color mColor;
	
	public virtual void Start()
	{
		if (this.scaleNitro == null)
		{
			this.scaleNitro = UnityEngine.GameObject.Find("gmScaleNitro");
		}
		// The scene lookup is only a fallback for bars not assigned in the inspector. The renderer
		// colour read here is the resting colour that flashes fade back to.
		this.scaleNitro.transform.localScale = new UnityEngine.Vector3(this.NITRO / 100, 1f, 1f);
		this.rendererNitro = (UnityEngine.Renderer)this.scaleNitro.GetComponentInChildren(typeof(UnityEngine.Renderer));
		this.colorNitro = this.rendererNitro.material.GetColor("_Color");
		if (this.scaleShield == null)
		{
			this.scaleShield = UnityEngine.GameObject.Find("gmScaleShield");
		}
		this.scaleShield.transform.localScale = new UnityEngine.Vector3(this.SHIELD / 100, 1f, 1f);
		this.rendererShield = (UnityEngine.Renderer)this.scaleShield.GetComponentInChildren(typeof(UnityEngine.Renderer));
		this.colorShield = this.rendererShield.material.GetColor("_Color");
		if (this.scaleHp == null)
		{
			this.scaleHp = UnityEngine.GameObject.Find("gmScaleHp");
		}
		this.scaleHp.transform.localScale = new UnityEngine.Vector3(this.HP / 100, 1f, 1f);
		this.rendererHp = (UnityEngine.Renderer)this.scaleHp.GetComponentInChildren(typeof(UnityEngine.Renderer));
		this.colorHp = this.rendererHp.material.GetColor("_Color");
		if (this.MotoShield != null)
		{
			this.mColor = this.MotoShield.renderer.material.GetColor("_Color");
			// Shield material brightness is the original colour times SHIELD/100; at 50 every
			// channel is halved.
			this.MotoShield.renderer.material.SetColor("_Color", new UnityEngine.Color(this.mColor.r * this.SHIELD / 100, this.mColor.g * this.SHIELD / 100, this.mColor.b * this.SHIELD / 100));
		}
		this.tempColorHp = new UnityEngine.Vector3(this.colorHp.r, this.colorHp.g, this.colorHp.b);
		this.tempColorShield = new UnityEngine.Vector3(this.colorShield.r, this.colorShield.g, this.colorShield.b);
		this.tempColorNitro = new UnityEngine.Vector3(this.colorNitro.r, this.colorNitro.g, this.colorNitro.b);
		this.tempHP = this.HP;
		this.tempSHIELD = this.SHIELD;
		this.tempNITRO = this.NITRO;
	}

	public virtual void FixedUpdate()
	{
		// Nitro refills by 1 per second of scaled time and is capped at 100.
		if (!(this.NITRO + 1 * UnityEngine.Time.deltaTime > 100))
		{
			this.NITRO = this.NITRO + 1 * UnityEngine.Time.deltaTime;
		}
		else
		{
			this.NITRO = 100;
		}
		// Each bar eases toward value/100 on x. Flashes set z to 2 and colour to white, and these
		// Slerps bring them back to z 1 and the resting colour.
		this.scaleNitro.transform.localScale = UnityEngine.Vector3.Slerp(this.scaleNitro.transform.localScale, new UnityEngine.Vector3(this.NITRO / 100, 1f, 1f), UnityEngine.Time.deltaTime * 5);
		this.scaleShield.transform.localScale = UnityEngine.Vector3.Slerp(this.scaleShield.transform.localScale, new UnityEngine.Vector3(this.SHIELD / 100, 1f, 1f), UnityEngine.Time.deltaTime * 5);
		this.scaleHp.transform.localScale = UnityEngine.Vector3.Slerp(this.scaleHp.transform.localScale, new UnityEngine.Vector3(this.HP / 100, 1f, 1f), UnityEngine.Time.deltaTime * 5);
		this.tempColorNitro = UnityEngine.Vector3.Slerp(this.tempColorNitro, new UnityEngine.Vector3(this.colorNitro.r, this.colorNitro.g, this.colorNitro.b), UnityEngine.Time.deltaTime * 2);
		this.rendererNitro.material.SetColor("_Color", new UnityEngine.Color(this.tempColorNitro.x, this.tempColorNitro.y, this.tempColorNitro.z, 1f));
		this.tempColorShield = UnityEngine.Vector3.Slerp(this.tempColorShield, new UnityEngine.Vector3(this.colorShield.r, this.colorShield.g, this.colorShield.b), UnityEngine.Time.deltaTime * 2);
		this.rendererShield.material.SetColor("_Color", new UnityEngine.Color(this.tempColorShield.x, this.tempColorShield.y, this.tempColorShield.z, 1f));
		this.tempColorHp = UnityEngine.Vector3.Slerp(this.tempColorHp, new UnityEngine.Vector3(this.colorHp.r, this.colorHp.g, this.colorHp.b), UnityEngine.Time.deltaTime * 2);
		this.rendererHp.material.SetColor("_Color", new UnityEngine.Color(this.tempColorHp.x, this.tempColorHp.y, this.tempColorHp.z, 1f));
		if (this.tempHP != this.HP)
		{
			this.scaleHp.transform.localScale = new UnityEngine.Vector3(this.scaleHp.transform.localScale.x, 1f, 2f);
			this.tempColorHp = new UnityEngine.Vector3(1f, 1f, 1f);
			this.tempHP = this.HP;
		}
		if (this.tempSHIELD != this.SHIELD)
		{
			if (this.MotoShield != null)
			{
				this.MotoShield.renderer.material.SetColor("_Color", new UnityEngine.Color(this.mColor.r * this.SHIELD / 100, this.mColor.g * this.SHIELD / 100, this.mColor.b * this.SHIELD / 100));
			}
			this.scaleShield.transform.localScale = new UnityEngine.Vector3(this.scaleShield.transform.localScale.x, 1f, 2f);
			this.tempColorShield = new UnityEngine.Vector3(1f, 1f, 1f);
			this.tempSHIELD = this.SHIELD;
		}
		if (this.tempNITRO != this.NITRO)
		{
			// tempNITRO follows every step, so the slow refill (about 0.02 per step at 50 Hz)
			// stays under 1 and does not flash. Only jumps of at least 1, or the step that reaches
			// 100, do.
			if (UnityEngine.Mathf.Abs(this.tempNITRO - this.NITRO) >= 1 || this.NITRO == 100)
			{
				this.scaleNitro.transform.localScale = new UnityEngine.Vector3(this.scaleNitro.transform.localScale.x, 1f, 2f);
				this.tempColorNitro = new UnityEngine.Vector3(1f, 1f, 1f);
			}
			this.tempNITRO = this.NITRO;
		}
		// Damage state turns on when HP is under 15 and shield is exactly 0, and turns off only
		// once shield is above 0.
		if (!(this.HP >= 15) && this.SHIELD == 0 && !scene_game.MOTO_DAMAGE)
		{
			scene_game.MOTO_DAMAGE = true;
		}
		else
		{
			if (!(this.SHIELD <= 0) && scene_game.MOTO_DAMAGE)
			{
				scene_game.MOTO_DAMAGE = false;
			}
		}
		// Game over is raised only on an exact HP of 0 and is not cleared here.
		if (this.HP == 0)
		{
			scene_game.GAME_OVER = true;
		}
	}

	public virtual void Main()
	{
	}
}
