/*
 * Each physics step sets this object's local X angle to its start value minus the target's local Z
 * angle, keeping its start Y and Z.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
     [Serializable]
     public class camera_door : MonoBehaviour
	{
		public camera_door() : base()
		{
		}

		public Transform target;

		private Vector3 startRotation;

		public virtual void Start()
		{
			this.startRotation = this.transform.localEulerAngles;
		}

		public virtual void FixedUpdate()
		{
			this.transform.localEulerAngles = new Vector3(this.startRotation.x - (this.target.transform.localEulerAngles.z % 360), this.startRotation.y, this.startRotation.z);
		}

		public virtual void Main()
		{
		}
	}
