/*
 * After a 0.1 s wait, sets the orthographic size from the aspect ratio: 1.34 - 0.4*ratio up to 1.6
 * (4:3 gives about 0.81), and 0.67 above that.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
     [Serializable]
     public class camera_resolution_orto : MonoBehaviour
	{
		public camera_resolution_orto() : base()
		{
		}

		public virtual IEnumerator Start()
		{
			yield return new WaitForSeconds(0.1f);
			float ratio;
			float winW = (float)Screen.width;
			float winH = (float)Screen.height;
			ratio = winW / winH;
			this.camera.orthographicSize = ((ratio <= 1.6f) ? (1.34f - ratio * 0.4f) : 0.67f);
		}

		public virtual void Main()
		{
		}
	}
