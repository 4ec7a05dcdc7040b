/*
 * Keeps the object on the ground each physics step: ray A casts down and snaps the position to its
 * hit, and the rotation turns toward ray B's hit below. Side rays R and L look for pipe walls.
 * When both hit the same layer, B casts from the midpoint between them. Rotation changes only when
 * both A and B find ground. Start must run first to find the controller and build the layer masks.
 */
using UnityEngine;

[System.Serializable]
public class follow_ground_ : MonoBehaviour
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

	private controller Controller;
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
	private float distCenter;
	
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
	private float dist;
	private Vector3	bPosition;
	private Vector3	bDirection;
	private Ray		bRay;
	private RaycastHit bHit;
	private Quaternion bTarget;

	void Start ()
	{
		Controller = (controller)GameObject.Find("controller_transform").GetComponent(typeof(controller));
		// The masks select layers 8, 9 and 10. Ground rays try 9 before 8, and pipe rays try 10
		// before 8.
		layerMask = 1 << 8;
		layerMaskGround = 1 << 9;
		layerMaskRotate = 1 << 10;
	}

	void FixedUpdate ()
	{
// Point A
		aPosition	= transform.position + transform.up * 1.5f;
		aDirection	= - transform.up;
		// The ray starts 1.5 units above the pivot and reaches aDistance (2) down, so ground up to
		// 0.5 below the pivot is found.
		aRay		= new Ray (aPosition, aDirection);
		Debug.DrawLine (aRay.origin, aRay.origin + aRay.direction * aDistance, Color.red);

		inGroundA = false;
		if(Physics.Raycast (aRay, out aHit, aDistance, layerMaskGround) || Physics.Raycast (aRay, out aHit, aDistance, layerMask))
		{
			// motorcycle ground Road
			inGroundA = true;
			if(aHit.collider.name == "springboard" || afterSpring) afterSpring = false;
			transform.position = aHit.point;
		}

// Points R, L - Start point
		rPosition	= transform.position + transform.TransformDirection(new Vector3(0, 1.5f, -1.3f));
		rDirection	= transform.TransformDirection(Vector3.right);
		rRay		= new Ray (rPosition, rDirection);
		rDistance = 5f;
		Debug.DrawLine (rRay.origin, rRay.origin + rRay.direction * rDistance, Color.yellow);

		lPosition	= transform.position + transform.TransformDirection(new Vector3(0, 1.5f, -1.3f));
		lDirection	= transform.TransformDirection(Vector3.left);
		lRay		= new Ray (lPosition, lDirection);
		lDistance = 5f;
		Debug.DrawLine (lRay.origin, lRay.origin + lRay.direction * lDistance, Color.blue);

		inPipe = false;
		// && binds tighter than ||, so a pipe counts only when both side rays hit the same layer.
		// A layer 10 wall on one side and a layer 8 wall on the other does not count.
		if(
			Physics.Raycast (rRay, out rHit, rDistance, layerMaskRotate) &&
			Physics.Raycast (lRay, out lHit, lDistance, layerMaskRotate) ||
			Physics.Raycast (rRay, out rHit, rDistance, layerMask) &&
			Physics.Raycast (lRay, out lHit, lDistance, layerMask)
		  ){
			// motorcycle ground Pipe

			Debug.DrawLine (rHit.point, rHit.point + rHit.normal, Color.green);
			Debug.DrawLine (lHit.point, lHit.point + lHit.normal, Color.green);

			inPipe = true;

			dist = Vector3.Distance (lHit.point, rHit.point);

			targetDr = rHit.point - rRay.direction * (dist / 2) - transform.position;
		}

// Point B
		bPosition	= inPipe ? rHit.point - rRay.direction * (dist / 2) : rPosition;
		// Midpoint example: walls 4 units apart put B 2 units left of the right hit. Without a
		// pipe, B starts at the side-ray origin.
		bDirection	= - transform.up;
		bRay		= new Ray (bPosition, bDirection);
		Debug.DrawLine (bRay.origin, bRay.origin + bRay.direction * bDistance, Color.cyan);

		inGroundB = false;
		if(Physics.Raycast (bRay, out bHit, bDistance, layerMaskGround) || Physics.Raycast (bRay, out bHit, bDistance, layerMask))
		{
			// motorcycle ground Road
			inGroundB = true;
		}

		// Right Rotation
		targetDr = rHit.point - rRay.direction * (dist / 2) - transform.position;

		if(!inGroundA || !inGroundB) return;
		// The forward axis points from bHit back to the object, with A's surface normal as up. The
		// blend uses the constant 20, not smoothRatio, times deltaTime divided by timeScale, e.g.
		// 20*0.02/1 = 0.4 of the remaining turn per step.
		targetQ.SetLookRotation(transform.position - bHit.point, aHit.normal);
		
		transform.rotation = Quaternion.Lerp (transform.rotation, targetQ, 20 * Time.deltaTime / Time.timeScale);

	}
}
