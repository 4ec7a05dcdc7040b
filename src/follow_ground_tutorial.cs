/*
 * Smoothed ground-follow with air handling. Ray A casts down from above the pivot and pulls the
 * position toward the ground. Two pairs of side rays, 0.5 and 1.4 units ahead, detect pipe walls.
 * Ray B picks the point the bike faces. Which of A and B hit decides the look direction and
 * lengthens the other ray for the next step. When neither hits, a fall speed that grows with the
 * controller's movSpeed pulls the object down. Start must run first to find the controller and
 * build the layer masks.
 */
using UnityEngine;

[System.Serializable]
public class follow_ground_tutorial : MonoBehaviour
{
	public float smoothRatio = 20f;

	public bool autoRotation = true;

	public bool inGroundA = false;
	public bool inGroundB = false;

	private bool inPipe = false;
	private bool inPipeCenter;
	private float aDistance = 2f;
	private float bDistance = 2f;

	private Quaternion targetQ;
	private int layerMask;
	private int layerMaskGround;
	private int layerMaskRotate;

	private controller_tutorial Controller;
	private float dow = 0;
	private bool afterSpring = false;

// Point A - Road line
	private Vector3	aPosition;
	private Vector3	aDirection;
	private Ray		aRay;
	private RaycastHit aHit;

// Point D - to the point B
	private Vector3	drPosition;
	private Vector3	drDirection;
	private Ray		drRay;
	private RaycastHit drHit;
	private float drDistance;

// Point D - to the point B
	private Vector3	dlPosition;
	private Vector3	dlDirection;
	private Ray		dlRay;
	private RaycastHit dlHit;
	private float dlDistance;

	private Vector3	targetDr;
	
// Point R - of pipe
	private Vector3	rPosition;
	private Vector3	rDirection;
	private Ray		rRay;
	private RaycastHit rHit;
	private float rDistance;

// Point L - of pipe
	private Vector3	lPosition;
	private Vector3	lDirection;
	private Ray		lRay;
	private RaycastHit lHit;
	private float lDistance;

// Point B - for direction motorcycle to smooth angle pipe
	private Vector3	bPosition;
	private Vector3	bDirection;
	private Ray		bRay;
	private RaycastHit bHit;
	private Quaternion bTarget;

	void Start ()
	{
		Controller = (controller_tutorial)GameObject.Find("controller_transform").GetComponent(typeof(controller_tutorial));
		layerMask = 1 << 8;
		layerMaskGround = 1 << 9;
		layerMaskRotate = 1 << 10;
	}

	void FixedUpdate ()
	{
// Point A
		aPosition	= transform.position + transform.TransformDirection(new Vector3(0, 1.5f, 0));
		aDirection	= transform.TransformDirection(Vector3.down);
		aRay		= new Ray (aPosition, aDirection);

		inGroundA = false;
		if(Physics.Raycast (aRay, out aHit, aDistance, layerMaskGround) || Physics.Raycast (aRay, out aHit, aDistance, layerMask))
		{
			// motorcycle ground Road
			inGroundA = true;
			// Landing on the springboard, or right after an air phase, turns on the renderer of
			// the object named sparks and clears afterSpring.
			if(aHit.collider.name == "springboard" || afterSpring) { GameObject.Find("sparks").renderer.enabled = true; afterSpring = false; }
			Vector3 target = aHit.point;
			// Moves a fraction smoothRatio*deltaTime/timeScale of the way to the hit, e.g.
			// 20*0.02/1 = 0.4 of the gap for a 0.02 step at normal time scale.
			transform.position = Vector3.Lerp(transform.position, target, smoothRatio * Time.deltaTime / Time.timeScale);
		}

// Points R, L - Start point
		drPosition	= transform.position + transform.TransformDirection(new Vector3(0, 1.5f, 0.5f));
		drDirection	= transform.TransformDirection(Vector3.right);
		drRay		= new Ray (drPosition, drDirection);
		drDistance = 5f;

		dlPosition	= transform.position + transform.TransformDirection(new Vector3(0, 1.5f, 0.5f));
		dlDirection	= transform.TransformDirection(Vector3.left);
		dlRay		= new Ray (dlPosition, dlDirection);
		dlDistance = 5f;

		inPipeCenter = false;
		// Inner pair, 0.5 ahead: when both walls hit, targetDr points from the pivot to their
		// midpoint. It is later used as the up vector, tilting the bike toward the pipe centre.
		if(
			Physics.Raycast (dlRay, out dlHit, dlDistance, layerMaskRotate) &&
			Physics.Raycast (drRay, out drHit, drDistance, layerMaskRotate) ||
			Physics.Raycast (dlRay, out dlHit, dlDistance, layerMask) &&
			Physics.Raycast (drRay, out drHit, drDistance, layerMask)
		  ){
			inPipeCenter = true;

			float distCenter = Vector3.Distance (dlHit.point, drHit.point);
			targetDr = drHit.point - drRay.direction * (distCenter / 2) - transform.position;
		}



		rPosition	= transform.position + transform.TransformDirection(new Vector3(0, 1.5f, 1.4f));
		rDirection	= transform.TransformDirection(Vector3.right);
		rRay		= new Ray (rPosition, rDirection);
		rDistance = 5f;

		lPosition	= transform.position + transform.TransformDirection(new Vector3(0, 1.5f, 1.4f));
		lDirection	= transform.TransformDirection(Vector3.left);
		lRay		= new Ray (lPosition, lDirection);
		lDistance = 5f;

		// The outer pair, 1.4 ahead, only measures wall spacing so point B can be placed.
		inPipe = false;
		float dist = 0;
		if(
			Physics.Raycast (rRay, out rHit, rDistance, layerMaskRotate) &&
			Physics.Raycast (lRay, out lHit, lDistance, layerMaskRotate) ||
			Physics.Raycast (rRay, out rHit, rDistance, layerMask) &&
			Physics.Raycast (lRay, out lHit, lDistance, layerMask)
		  ){
			// motorcycle ground in Pipe
			inPipe = true;

			dist = Vector3.Distance (lHit.point, rHit.point);
		}

// Point B
		if(autoRotation && inPipe)
		{
			// point B for Rotation auto mod
			bPosition	= rHit.point - rRay.direction * (dist / 2);
			bDirection	= transform.TransformDirection(Vector3.down);
		}
		else
		{
			// point B for Rotation manual mod
			bPosition	= transform.position + transform.TransformDirection(new Vector3(0, 1.5f, 0));
			bDirection	= transform.TransformDirection(new Vector3(0, -1, 1)); // Point B2
		}
		bRay		= new Ray (bPosition, bDirection);

		inGroundB = false;
		if(Physics.Raycast (bRay, out bHit, bDistance, layerMaskGround) || Physics.Raycast (bRay, out bHit, bDistance, layerMask))
		{
			// motorcycle ground Road
			inGroundB = true;
		}

// Rotation
		if(inGroundA && inGroundB)
		{
			// on the ground Roads A and B

			if(inPipeCenter)
				targetQ.SetLookRotation(bHit.point - transform.position, targetDr);
			else targetQ.SetLookRotation(bHit.point - transform.position, aHit.normal);

			// With both rays on ground, both reaches go back to 2 and the fall speed resets to 0.
			aDistance = 2f;
			bDistance = 2f;
			dow = 0;
		}
		else if(inGroundA)
		{
			// on the ground Road A only

			if(inPipeCenter)
				targetQ.SetLookRotation(transform.TransformDirection(Vector3.forward), targetDr);
			else targetQ.SetLookRotation(transform.TransformDirection(Vector3.forward), aHit.normal);

			// With only A on ground, B's reach grows to 5 on a surface tagged road, so it can find
			// the ground ahead again.
			if(aHit.collider.tag == "road") bDistance = 5f;
			dow = 0;
		}
		else if(inGroundB)
		{
			// on the ground Road B only
			Vector3 target = bHit.point - transform.TransformDirection(new Vector3(0, 0, 1.4f));
			// With only B on ground, the position is pulled toward a point 1.4 units behind B's
			// hit, and A's reach grows to 5 for the next step.
			transform.position = Vector3.Lerp(transform.position, target, smoothRatio * Time.deltaTime / Time.timeScale);

			if(inPipeCenter)
				targetQ.SetLookRotation(transform.TransformDirection(Vector3.forward), targetDr);
			else targetQ.SetLookRotation(transform.TransformDirection(Vector3.forward), bHit.normal);

			aDistance = 5f;
			dow = 0;
		}
		// This runs every step, even in the air, so the last targetQ keeps being approached while
		// falling.
		gameObject.transform.rotation = Quaternion.Slerp (gameObject.transform.rotation, targetQ, smoothRatio * Time.deltaTime / Time.timeScale);

		if(!inGroundA && !inGroundB)
		{
			afterSpring = true;
			// Fall speed grows each second by 11 + 20*|movSpeed/MAX_SPEED_X*2|^1.5. At movSpeed
			// equal to half of MAX_SPEED_X that is 11 + 20*1 = 31. dow is a speed, moved times
			// deltaTime along local down. Setting afterSpring makes the next landing show sparks.
			dow += (11.0f + 20.0f * Mathf.Pow(Mathf.Abs(Controller.movSpeed / settings.MAX_SPEED_X * 2), 1.5f)) * Time.deltaTime;
			transform.Translate(0.0f, -dow * Time.deltaTime, 0.0f, Space.Self);
		}

	}
}
