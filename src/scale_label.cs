/*
 * Bounces the Y scale on each re-enable using real time, so it runs while paused. Unity calls
 * OnEnable before Start, so the first activation does not animate.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class scale_label : MonoBehaviour {
    private float timeTemp;
    private bool isStart;

    public virtual void Start () {
        this.isStart = true;
    }

    public virtual void OnEnable () {
        if (this.isStart) StartCoroutine (this.scaleLabel ());
    }

    public virtual IEnumerator scaleLabel () {
        this.timeTemp = Time.realtimeSinceStartup;
        var speed = 3f;
        var k = 1.932f;
        transform.localScale = new Vector3 (transform.localScale.x, k, transform.localScale.z);
        // Shrinks from 1.932 to 1.085 with speed starting at 3 and rising by 1 per second. speed -
        // 2 is therefore at least 1, so the rise to 1.318 always ends. The label then settles at
        // 1.137, each stage snapping to its bound.
        while (k > 1.085f) {
            k = k - speed * (Time.realtimeSinceStartup - this.timeTemp);
            transform.localScale = new Vector3 (transform.localScale.x, k, transform.localScale.z);
            speed = speed + 1 * (Time.realtimeSinceStartup - this.timeTemp);
            this.timeTemp = Time.realtimeSinceStartup;
            yield return null;
        }
        k = 1.085f;
        while (k < 1.318f) {
            k = k + (speed - 2) * (Time.realtimeSinceStartup - this.timeTemp);
            transform.localScale = new Vector3 (transform.localScale.x, k, transform.localScale.z);
            this.timeTemp = Time.realtimeSinceStartup;
            yield return null;
        }
        k = 1.318f;
        while (k > 1.137f) {
            k = k - 1 * (Time.realtimeSinceStartup - this.timeTemp);
            transform.localScale = new Vector3 (transform.localScale.x, k, transform.localScale.z);
            this.timeTemp = Time.realtimeSinceStartup;
            yield return null;
        }
        k = 1.137f;
        transform.localScale = new Vector3 (transform.localScale.x, k, transform.localScale.z);
    }
}
