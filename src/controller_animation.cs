/*
 * Tilts the bike model toward one of three fixed Euler angles as the controller's left and right
 * flags change, easing between them at a speed that restarts from zero on each change.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class controller_animation : UnityEngine.MonoBehaviour
{
	private float speedMax;
	
	private float speedTemp;
	
	private int index;
	
	private bool left;
	
	private bool right;
	
	private controller Controller;
	
	private UnityEngine.Vector3 tempV;
	
	/// <summary>
	/// Targets by index: 0 with no steering, 1 for right, 2 for left.
	/// </summary>
	private UnityEngine.Vector3[] RotationU = (new[] {new UnityEngine.Vector3(270f, 90f, 0), new UnityEngine.Vector3(320f, 105f, 0), new UnityEngine.Vector3(220f, 75f, 0)});
	
	public virtual void Start()
	{
		this.Controller = (controller)UnityEngine.GameObject.Find("controller_transform").GetComponent(typeof(controller));
		this.index = 0;
		this.tempV = this.RotationU[this.index];
		this.speedTemp = 0;
	}

	public virtual void Update()
	{
		this.Rotate();
	}

	public virtual void FixedUpdate()
	{
		// Returning to index 0 grows the blend speed at a rate proportional to itself plus 5 per
		// unscaled second. Leaning uses a constant rate of DELTA_SPEED_R. Both are capped at a
		// quarter of DELTA_SPEED_R.
		this.speedMax = settings.DELTA_SPEED_R / 4;
		if (this.index == 0)
		{
			if (!(this.speedTemp + (15 * this.speedTemp + 5) * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale > this.speedMax))
			{
				this.speedTemp = this.speedTemp + (15 * this.speedTemp + 5) * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;
			}
			else
			{
				this.speedTemp = this.speedMax;
			}
		}
		else
		{
			if (!(this.speedTemp + (settings.DELTA_SPEED_R + 0) * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale > this.speedMax))
			{
				this.speedTemp = this.speedTemp + (settings.DELTA_SPEED_R + 0) * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;
			}
			else
			{
				this.speedTemp = this.speedMax;
			}
		}
		// Lerps each Euler component separately, so the motion does not follow the shortest
		// rotation.
		this.tempV = UnityEngine.Vector3.Lerp(this.tempV, this.RotationU[this.index], this.speedTemp * UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale);
		this.transform.localEulerAngles = this.tempV;
	}

	public virtual void Rotate()
	{
		if (this.Controller.right && !this.right)
		{
			this.index = 1;
			this.right = true;
			this.speedTemp = 0;
		}
		if (this.Controller.left && !this.left)
		{
			this.index = 2;
			this.left = true;
			this.speedTemp = 0;
		}
		if (!this.Controller.right && this.right)
		{
			// Releasing one side while the other is still held switches to the held side's target
			// rather than to neutral.
			this.index = this.left ? 2 : 0;
			this.right = false;
			this.speedTemp = 0;
		}
		if (!this.Controller.left && this.left)
		{
			this.index = this.right ? 1 : 0;
			this.left = false;
			this.speedTemp = 0;
		}
	}

	public virtual void Main()
	{
	}
}
