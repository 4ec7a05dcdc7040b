/*
 * Orbits this object around the target about its own forward axis at 70 degrees per real second,
 * ignoring timeScale. It then restores the local Y angle recorded at Start, so the orbit does not
 * tilt it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class rotation_point : MonoBehaviour {
    public Transform target;
    private float angleY;
    private float timeTemp;

    public virtual void Start () {
        this.angleY = transform.localEulerAngles.y;
        this.timeTemp = Time.realtimeSinceStartup;
    }

    public virtual void Update () {
        transform.RotateAround (this.target.position, transform.forward, 70 * (Time.realtimeSinceStartup - this.timeTemp));
        transform.localEulerAngles = new Vector3 (
            transform.localEulerAngles.x, 
            this.angleY, 
            transform.localEulerAngles.z);
        this.timeTemp = Time.realtimeSinceStartup;
    }
}
