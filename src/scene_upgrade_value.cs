/// <summary>
/// Drives the upgrade screen's stat bars, each a GameObject whose atlas_set texture is set from a
/// value scaled so that zero maps to 50 and the stat's maximum maps to 0. Start loads the current
/// stats from settings and draws every bar at once. FixedUpdate then moves each bar's displayed
/// offset toward its target through offsetValue, and makes a base bar flash when its public stat
/// field changes. The public stat, Plus and Minus fields are the targets, the temp fields hold the
/// last values seen, and the offset fields hold what is currently drawn.
/// </summary>
[System.Serializable] public class scene_upgrade_value : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Targets for the five base bars, copied from settings in Start; changing one makes its bar
	/// flash and then slide to the new value.
	/// </summary>
	public float HP;
	public float SHIELD;
	public float SPEED;
	public float ACCEL;
	public float NITRO;
	/// <summary>
	/// Last-seen copies of the five stats: FixedUpdate compares them with the public fields to
	/// detect a change, and the base bars animate toward these copies.
	/// </summary>
	private float tempHP;
	private float tempSHIELD;
	private float tempSPEED;
	private float tempACCEL;
	private float tempNITRO;
	/// <summary>
	/// Values shown on the Plus and Minus bars, which animate straight toward these fields with a
	/// higher start speed than the base bars.
	/// </summary>
	public float HpPlus;
	public float ShieldPlus;
	public float SpeedPlus;
	public float AccelPlus;
	public float NitroPlus;
	public float ShieldMinus;
	public float SpeedMinus;
	public float AccelMinus;
	/// <summary>
	/// Last-seen copies of the Plus and Minus values, refreshed in FixedUpdate whenever the public
	/// field differs.
	/// </summary>
	private float tempHpPlus;
	private float tempShieldPlus;
	private float tempSpeedPlus;
	private float tempAccelPlus;
	private float tempNitroPlus;
	private float tempShieldMinus;
	private float tempSpeedMinus;
	private float tempAccelMinus;
	/// <summary>
	/// Every bar needs an atlas_set component, fetched and cast on each texture update; the five
	/// base bars also need a renderer, because their material color is faded and flashed.
	/// </summary>
	public UnityEngine.GameObject ScaleHp;
	public UnityEngine.GameObject ScaleShield;
	public UnityEngine.GameObject ScaleSpeed;
	public UnityEngine.GameObject ScaleAccel;
	public UnityEngine.GameObject ScaleNitro;
	public UnityEngine.GameObject ScaleHpPlus;
	public UnityEngine.GameObject ScaleShieldPlus;
	public UnityEngine.GameObject ScaleSpeedPlus;
	public UnityEngine.GameObject ScaleAccelPlus;
	public UnityEngine.GameObject ScaleNitroPlus;
	public UnityEngine.GameObject ScaleShieldMinus;
	public UnityEngine.GameObject ScaleSpeedMinus;
	public UnityEngine.GameObject ScaleAccelMinus;
	/// <summary>
	/// Value each bar currently shows, moved one step per FixedUpdate toward its target by
	/// offsetValue.
	/// </summary>
	private float offsetHp;
	public float offsetShield;
	private float offsetSpeed;
	private float offsetAccel;
	public float offsetNitro;
	private float offsetHpPlus;
	private float offsetShieldPlus;
	private float offsetSpeedPlus;
	private float offsetAccelPlus;
	private float offsetNitroPlus;
	private float offsetShieldMinus;
	private float offsetSpeedMinus;
	private float offsetAccelMinus;
			public virtual void Start()
	{
		// Defaults are set before settings is read. The texture argument is 50 minus the value
		// scaled to 0..50 against its maximum: 100 for HP, shield and nitro (hence 0.5), the
		// fourth ENGINE_MAX_SPEED entry for speed and the fourth TURBINE_ACCELERATION entry for
		// acceleration; HP 60 gives 50 - 30 = 20.
		settings.setDefaultValue();
		((atlas_set)ScaleHp.GetComponent(typeof(atlas_set))).SetTexture(50 - (0.5f * settings.HP));
		((atlas_set)ScaleShield.GetComponent(typeof(atlas_set))).SetTexture(50 - (0.5f * settings.SHIELD));
		((atlas_set)ScaleSpeed.GetComponent(typeof(atlas_set))).SetTexture(50 - ((50 / settings.ENGINE_MAX_SPEED[3]) * settings.MAX_SPEED));
		((atlas_set)ScaleAccel.GetComponent(typeof(atlas_set))).SetTexture(50 - ((50f / settings.TURBINE_ACCELERATION[3]) * settings.DELTA_SPEED));
		((atlas_set)ScaleNitro.GetComponent(typeof(atlas_set))).SetTexture(50 - (0.5f * settings.NITRO));
		((atlas_set)ScaleHpPlus.GetComponent(typeof(atlas_set))).SetTexture(50 - (0.5f * HpPlus));
		((atlas_set)ScaleShieldPlus.GetComponent(typeof(atlas_set))).SetTexture(50 - (0.5f * ShieldPlus));
		((atlas_set)ScaleSpeedPlus.GetComponent(typeof(atlas_set))).SetTexture(50 - ((50 / settings.ENGINE_MAX_SPEED[3]) * SpeedPlus));
		((atlas_set)ScaleAccelPlus.GetComponent(typeof(atlas_set))).SetTexture(50 - ((50 / settings.TURBINE_ACCELERATION[3]) * AccelPlus));
		((atlas_set)ScaleNitroPlus.GetComponent(typeof(atlas_set))).SetTexture(50 - (0.5f * NitroPlus));
		((atlas_set)ScaleShieldMinus.GetComponent(typeof(atlas_set))).SetTexture(50 - (0.5f * ShieldMinus));
		((atlas_set)ScaleSpeedMinus.GetComponent(typeof(atlas_set))).SetTexture(50 - ((50 / settings.ENGINE_MAX_SPEED[3]) * SpeedMinus));
		((atlas_set)ScaleAccelMinus.GetComponent(typeof(atlas_set))).SetTexture(50 - ((50 / settings.TURBINE_ACCELERATION[3]) * AccelMinus));
		// Starting each offset at its target leaves the first FixedUpdate nothing to animate, so
		// the bars stay where Start drew them.
		offsetHp = settings.HP;
		offsetShield = settings.SHIELD;
		offsetSpeed = settings.MAX_SPEED;
		offsetAccel = settings.DELTA_SPEED;
		offsetNitro = settings.NITRO;
		offsetHpPlus = HpPlus;
		offsetShieldPlus = ShieldPlus;
		offsetSpeedPlus = SpeedPlus;
		offsetAccelPlus = AccelPlus;
		offsetNitroPlus = NitroPlus;
		offsetShieldMinus = ShieldMinus;
		offsetSpeedMinus = SpeedMinus;
		offsetAccelMinus = AccelMinus;
		// Public fields and temp copies start equal, so no bar flashes on the first step.
		tempHP = (HP = settings.HP);
		tempSHIELD = (SHIELD = settings.SHIELD);
		tempSPEED = (SPEED = settings.MAX_SPEED);
		tempACCEL = (ACCEL = settings.DELTA_SPEED);
		tempNITRO = (NITRO = settings.NITRO);
		tempHpPlus = HpPlus;
		tempShieldPlus = ShieldPlus;
		tempSpeedPlus = SpeedPlus;
		tempAccelPlus = AccelPlus;
		tempNitroPlus = NitroPlus;
		tempShieldMinus = ShieldMinus;
		tempSpeedMinus = SpeedMinus;
		tempAccelMinus = AccelMinus;
	}
	public virtual void FixedUpdate()
	{
		// Base bars move at 30 per second plus the remaining distance, and Plus and Minus bars at
		// 200 plus the distance. Base targets are the temp copies, so after a change is detected
		// below the slide begins on the next step.
		offsetHp = offsetValue(ScaleHp, offsetHp, tempHP, 100, 30);
		offsetShield = offsetValue(ScaleShield, offsetShield, tempSHIELD, 100, 30);
		offsetSpeed = offsetValue(ScaleSpeed, offsetSpeed, tempSPEED, settings.ENGINE_MAX_SPEED[3], 30);
		offsetAccel = offsetValue(ScaleAccel, offsetAccel, tempACCEL, settings.TURBINE_ACCELERATION[3], 30);
		offsetNitro = offsetValue(ScaleNitro, offsetNitro, tempNITRO, 100, 30);
		offsetHpPlus = offsetValue(ScaleHpPlus, offsetHpPlus, HpPlus, 100, 200);
		offsetShieldPlus = offsetValue(ScaleShieldPlus, offsetShieldPlus, ShieldPlus, 100, 200);
		offsetSpeedPlus = offsetValue(ScaleSpeedPlus, offsetSpeedPlus, SpeedPlus, settings.ENGINE_MAX_SPEED[3], 200);
		offsetAccelPlus = offsetValue(ScaleAccelPlus, offsetAccelPlus, AccelPlus, settings.TURBINE_ACCELERATION[3], 200);
		offsetNitroPlus = offsetValue(ScaleNitroPlus, offsetNitroPlus, NitroPlus, 100, 200);
		offsetShieldMinus = offsetValue(ScaleShieldMinus, offsetShieldMinus, ShieldMinus, 100, 200);
		offsetSpeedMinus = offsetValue(ScaleSpeedMinus, offsetSpeedMinus, SpeedMinus, settings.ENGINE_MAX_SPEED[3], 200);
		offsetAccelMinus = offsetValue(ScaleAccelMinus, offsetAccelMinus, AccelMinus, settings.TURBINE_ACCELERATION[3], 200);
		// Each step moves a base bar's color a fraction deltaTime*5 of the way toward transparent
		// black, which fades out any flash.
		ScaleHp.renderer.material.color = UnityEngine.Color.Lerp(ScaleHp.renderer.material.color, new UnityEngine.Color(0, 0, 0, 0), (UnityEngine.Time.deltaTime * 5));
		ScaleShield.renderer.material.color = UnityEngine.Color.Lerp(ScaleShield.renderer.material.color, new UnityEngine.Color(0, 0, 0, 0), (UnityEngine.Time.deltaTime * 5));
		ScaleSpeed.renderer.material.color = UnityEngine.Color.Lerp(ScaleSpeed.renderer.material.color, new UnityEngine.Color(0, 0, 0, 0), (UnityEngine.Time.deltaTime * 5));
		ScaleAccel.renderer.material.color = UnityEngine.Color.Lerp(ScaleAccel.renderer.material.color, new UnityEngine.Color(0, 0, 0, 0), (UnityEngine.Time.deltaTime * 5));
		ScaleNitro.renderer.material.color = UnityEngine.Color.Lerp(ScaleNitro.renderer.material.color, new UnityEngine.Color(0, 0, 0, 0), (UnityEngine.Time.deltaTime * 5));
		// The flash is set after the fade so it shows in full this step. Updating tempHP here
		// makes the next FixedUpdate slide the bar to the new HP, and the other four stats follow
		// the same pattern.
		if (tempHP != HP)
		{
			ScaleHp.renderer.material.color = new UnityEngine.Color(1, 1, 1, 0);
			tempHP = HP;
		}
		if (tempSHIELD != SHIELD)
		{
			ScaleShield.renderer.material.color = new UnityEngine.Color(1, 1, 1, 0);
			tempSHIELD = SHIELD;
		}
		if (tempSPEED != SPEED)
		{
			ScaleSpeed.renderer.material.color = new UnityEngine.Color(1, 1, 1, 0);
			tempSPEED = SPEED;
		}
		if (tempACCEL != ACCEL)
		{
			ScaleAccel.renderer.material.color = new UnityEngine.Color(1, 1, 1, 0);
			tempACCEL = ACCEL;
		}
		if (tempNITRO != NITRO)
		{
			ScaleNitro.renderer.material.color = new UnityEngine.Color(1, 1, 1, 0);
			tempNITRO = NITRO;
		}
		// These copies are only refreshed, because the Plus and Minus bars already target the
		// public fields directly.
		if (tempHpPlus != HpPlus)
		{
			tempHpPlus = HpPlus;
		}
		if (tempShieldPlus != ShieldPlus)
		{
			tempShieldPlus = ShieldPlus;
		}
		if (tempSpeedPlus != SpeedPlus)
		{
			tempSpeedPlus = SpeedPlus;
		}
		if (tempAccelPlus != AccelPlus)
		{
			tempAccelPlus = AccelPlus;
		}
		if (tempNitroPlus != NitroPlus)
		{
			tempNitroPlus = NitroPlus;
		}
		if (tempSpeedMinus != SpeedMinus)
		{
			tempSpeedMinus = SpeedMinus;
		}
		if (tempAccelMinus != AccelMinus)
		{
			tempAccelMinus = AccelMinus;
		}
		if (tempShieldMinus != ShieldMinus)
		{
			tempShieldMinus = ShieldMinus;
		}
	}
			/// <summary>
			/// Returns the next displayed value for one bar and redraws it. If a step would stay
			/// short of the target, the bar is drawn at the value before the step and the value
			/// then advances. Otherwise it snaps to the target and is drawn there. Equal values
			/// come back unchanged and nothing is redrawn.
			/// </summary>
			public virtual float offsetValue(UnityEngine.GameObject obj, float offsetTemp, float offsetFinish, float maxValue, float startSpeed)
	{
		if (offsetTemp != offsetFinish)
		{
			int sign1;
			// Speed grows with the remaining gap, so large gaps close fast, and startSpeed keeps
			// small gaps moving. Example: 40 toward 60 with startSpeed 30 and deltaTime 0.02 gives
			// speed 50 and a step of 1; 41 is below 60, so the bar is drawn at 50 - 0.5*40 = 30
			// and 41 is returned.
			float speed = (System.Math.Abs(offsetTemp - offsetFinish) + startSpeed);
			if (offsetTemp <= offsetFinish)
			{
				sign1 = 1;
			}
			else
			{
				sign1 = -1;
			}
			// Multiplying both sides by sign1 lets one less-than test catch overshoot in either
			// direction.
			if (((sign1 * offsetTemp) + ((sign1 * speed) * UnityEngine.Time.deltaTime)) < (sign1 * offsetFinish))
			{
				((atlas_set)obj.GetComponent(typeof(atlas_set))).SetTexture(50 - ((50 / maxValue) * offsetTemp));
				offsetTemp += ((sign1 * speed) * UnityEngine.Time.deltaTime);
			}
			else
			{
				offsetTemp = offsetFinish;
				((atlas_set)obj.GetComponent(typeof(atlas_set))).SetTexture(50 - ((50 / maxValue) * offsetFinish));
			}
		}
		return offsetTemp;
	}
			public virtual void Main()
	{
	}
}
