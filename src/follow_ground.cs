/*
 * Keeps this object stuck to the track surface with raycasts each physics step. Ray A goes down
 * from 1.5 units up, snaps the position to the ground and takes the surface normal as up. Side
 * rays that hit walls on both sides point up toward the midpoint between them instead. Ray B goes
 * forward and down, starting from the pipe centre when the forward side rays hit walls, and aims
 * the rotation at its hit. If neither A nor B hits, the last grounded pose is restored and
 * Controller.movSpeedR is set to 0.
 */
using UnityEngine;
using System;

[Serializable]
public class follow_ground : MonoBehaviour
{
    public bool inGroundA;
    public bool inGroundB;
    private bool inPipe;
    private bool inPipeCenter;
    private float aDistance = 2f;
    private float bDistance = 2.5f;
    private Quaternion targetQ;
    private Quaternion targetQR;
    private int layerMask;
    private int layerMaskGround;
    private int layerMaskRotate;
    private controller Controller;
    private Vector3 tempPosition;
    private Quaternion tempRotation;
    private float dow;
    private bool afterSpring;
    private Vector3 aPosition;
    private Vector3 aDirection;
    private Ray aRay;
    private RaycastHit aHit;
    private Vector3 drPosition;
    private Vector3 drDirection;
    private Ray drRay;
    private RaycastHit drHit;
    private float drDistance;
    private Vector3 dlPosition;
    private Vector3 dlDirection;
    private Ray dlRay;
    private RaycastHit dlHit;
    private float dlDistance;
    private Vector3 targetDr;
    private float distCenter;
    private Vector3 rPosition;
    private Vector3 rDirection;
    private Ray rRay;
    private RaycastHit rHit;
    private float rDistance;
    private Vector3 lPosition;
    private Vector3 lDirection;
    private Ray lRay;
    private RaycastHit lHit;
    private float lDistance;
    private float dist;
    private Vector3 bPosition;
    private Vector3 bDirection;
    private Ray bRay;
    private RaycastHit bHit;
    private Quaternion bTarget;
    
    public virtual void Start ()
    {
        Controller = (controller) GameObject.Find("controller_transform").GetComponent(typeof(controller));
        tempPosition = transform.position;
        tempRotation = transform.rotation;
        // Layer 8 is the general mask, layer 9 is ground and layer 10 is rotation walls. Ground
        // and wall checks try the specific layer first and layer 8 as a fallback.
        layerMask = 1 << 8;
        layerMaskGround = 1 << 9;
        layerMaskRotate = 1 << 10;
    }
    
    public virtual void FixedUpdate ()
    {
        aPosition = transform.position + (transform.up * 1.5f);
        aDirection = - transform.up;
        aRay = new Ray(aPosition, aDirection);
        inGroundA = false;
        if (Physics.Raycast(aRay, out aHit, aDistance, layerMaskGround) || Physics.Raycast(aRay, out aHit, aDistance, layerMask))
        {
            inGroundA = true;
            // The reach goes back to 2 after a hit. It is widened to 10 after a step with no hits,
            // so ground can be found again.
            aDistance = 2f;
            targetDr = aHit.normal;
            transform.position = aHit.point;
        }
        drPosition = transform.position + (transform.up * 1.5f);
        drDirection = transform.right;
        drRay = new Ray(drPosition, drDirection);
        drDistance = 5f;
        dlPosition = transform.position + (transform.up * 1.5f);
        dlDirection = - transform.right;
        dlRay = new Ray(dlPosition, dlDirection);
        dlDistance = 5f;
        inPipeCenter = false;
        // && binds tighter than ||, so both sides must hit layer 10 or both must hit layer 8.
        if (Physics.Raycast(dlRay, out dlHit, dlDistance, layerMaskRotate) && Physics.Raycast(drRay, out drHit, drDistance, layerMaskRotate) || Physics.Raycast(dlRay, out dlHit, dlDistance, layerMask) && Physics.Raycast(drRay, out drHit, drDistance, layerMask))
        {
            inPipeCenter = true;
            distCenter = Vector3.Distance(dlHit.point, drHit.point);
            // drHit.point minus half the gap along the ray is the midpoint between the walls. The
            // up direction points from the object toward it. If nothing hits, targetDr keeps its
            // earlier value.
            targetDr = (drHit.point - (drRay.direction * (distCenter / 2))) - transform.position;
        }
        bPosition = transform.position + (transform.up * 1.5f);
        bDirection = transform.forward * 1 - transform.up * 1;
        bDistance = 5f;
        rPosition = transform.position + (transform.up * 1.5f) + (transform.forward * 0.9f);
        rDirection = transform.right;
        rRay = new Ray(rPosition, rDirection);
        rDistance = 5f;
        lPosition = transform.position + (transform.up * 1.5f) + (transform.forward * 0.9f);
        lDirection = - transform.right;
        lRay = new Ray(lPosition, lDirection);
        lDistance = 5f;
        inPipe = false;
        if (Physics.Raycast(rRay, out rHit, rDistance, layerMaskRotate) && Physics.Raycast(lRay, out lHit, lDistance, layerMaskRotate) || Physics.Raycast(rRay, out rHit, rDistance, layerMask) && Physics.Raycast(lRay, out lHit, lDistance, layerMask))
        {
            inPipe = true;
            dist = Vector3.Distance(lHit.point, rHit.point);
            // Inside a pipe, ray B starts at the centre between the forward wall hits, tilts more
            // steeply and reaches 2.5 instead of 5.
            bPosition = rHit.point - (rRay.direction * (dist / 2));
            bDirection = transform.forward * 0.5f - transform.up * 1;
            bDistance = 2.5f;
        }
        bRay = new Ray(bPosition, bDirection);
        inGroundB = false;
        // The default keeps the current forward and only changes up. A B hit instead turns forward
        // toward the hit point.
        targetQR = Quaternion.LookRotation(transform.forward, targetDr);
        if (Physics.Raycast(bRay, out bHit, bDistance, layerMaskGround) || Physics.Raycast(bRay, out bHit, bDistance, layerMask))
        {
            targetQR = Quaternion.LookRotation(bHit.point - transform.position, targetDr);
            inGroundB = true;
        }
        if (inGroundA || inGroundB)
        {
            // The pose is saved before the new rotation is applied, so a failed later step returns
            // to this pose.
            tempPosition = transform.position;
            tempRotation = transform.rotation;
        }
        transform.rotation = targetQR;
        if (inGroundA == false && inGroundB == false)
        {
            transform.position = tempPosition;
            transform.rotation = tempRotation;
            Controller.movSpeedR = 0;
            aDistance = 10f;
            bDistance = 10f;
        }
    }
    
    public virtual void setRestart ()
    {
		// Resets the fallback pose to the current one. Without this, a restart would snap back to
		// the old place the first time the rays miss.
		tempPosition = transform.position;
		tempRotation = transform.rotation;
    }
}
