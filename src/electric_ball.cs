/*
 * Draws an electric arc from this object to target with a LineRenderer. Each physics step resets
 * both arc ends and gives the shared material a random horizontal texture offset to make it
 * flicker, and updates stop while the object is not visible.
 */
using UnityEngine;
using System;

[Serializable]
public class electric_ball : MonoBehaviour
{
	public LineRenderer electricArc;
	public Transform target;
	private Vector3 zapNoise = Vector3.zero;
	
	public virtual void OnEnable ()
	{
		electricArc.enabled = true;
	}
	
	public virtual void FixedUpdate ()
	{
		DoElectricArc();
	}
	
	public virtual void DoElectricArc ()
	{
		zapNoise = transform.rotation * zapNoise;
		electricArc.SetPosition(0, electricArc.transform.position);
		electricArc.SetPosition(1, target.position + zapNoise);
		float offsetAmount = UnityEngine.Random.value;
		var uvOffset = electricArc.sharedMaterial.mainTextureOffset;
		uvOffset.x = offsetAmount;
		// The offset is set on sharedMaterial, so every renderer using that material flickers with
		// it.
		electricArc.sharedMaterial.mainTextureOffset = uvOffset;
	}
	
	public virtual void OnBecameInvisible ()
	{
		// Turning the component off stops FixedUpdate until OnBecameVisible turns it back on.
		enabled = false;
	}
	
	public virtual void OnBecameVisible ()
	{
		enabled = true;
	}
}
