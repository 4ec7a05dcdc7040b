/*
 * Spins this object about its local Z axis at 130 degrees per real second. It measures real time,
 * so it keeps turning while Time.timeScale is 0. The angle wraps modulo 360.
 */
using UnityEngine;
using System;

[System.Serializable]
public class rotation_local : MonoBehaviour {
    private float angleZ;
    private float timeTemp;

    public virtual void Start () {
        this.angleZ = transform.localEulerAngles.z;
        this.timeTemp = Time.realtimeSinceStartup;
    }

    public virtual void Update () {
        this.angleZ = (this.angleZ + 130 * (Time.realtimeSinceStartup - this.timeTemp)) % 360;
        transform.localEulerAngles = new Vector3(
                transform.localEulerAngles.x, 
                transform.localEulerAngles.y, 
                this.angleZ);
        this.timeTemp = Time.realtimeSinceStartup;
    }
}
