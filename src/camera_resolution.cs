/*
 * After a 0.1 s wait, widens the perspective field of view on narrower screens; with view set,
 * Update logs the screen size and recomputes every frame.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
     [Serializable]
     public class camera_resolution : MonoBehaviour
	{
		public bool view;

		public camera_resolution() : base()
		{
		}

		public virtual IEnumerator Start()
		{
			yield return new WaitForSeconds(0.1f);
			float ratio;
			float winW = (float)Screen.width;
			float winH = (float)Screen.height;
			ratio = winW / winH;
			// Up to a ratio of 1.6 the FOV is 120 - 37.5*ratio, so 4:3 gives 70, and the value
			// meets 60 at 1.6.
			this.camera.fieldOfView = ((ratio <= 1.6f) ? (60 + (60 - ratio * 37.5f)) : 60);
		}

		public virtual void Update()
		{
			if (this.view)
			{
				MonoBehaviour.print("Width:   " + Screen.width);
				MonoBehaviour.print("Height:  " + Screen.height);
				float ratio;
				float winW = (float)Screen.width;
				float winH = (float)Screen.height;
				ratio = winW / winH;
				this.camera.fieldOfView = ((ratio <= 1.6f) ? (60 + (60 - ratio * 37.5f)) : 60);
			}
		}

		public virtual void Main()
		{
		}
	}
