// Stand-in for Unity's Camera: nothing is drawn, but its projection is real, so that screen points and
// rays (ScreenPointToRay, WorldToScreenPoint) and the pointer's pick of the collider under it work.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public int cullingMask = -1;
		public float depth;
		public float farClipPlane = 1000;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);

		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

		public static Camera[] allCameras
		{
			get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); }
		}

		// Screen point to (-1..1, -1..1) inside the camera's viewport.
		private Vector2 Ndc(Vector3 p)
		{
			float vx = (p.x / Screen.width - rect.x) / rect.width, vy = (p.y / Screen.height - rect.y) / rect.height;
			return new Vector2(vx * 2 - 1, vy * 2 - 1);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector2 n = Ndc(p);
			Transform t = transform;
			if (orthographic)
			{
				Vector3 o = t.position + t.right * (n.x * orthographicSize * aspect) + t.up * (n.y * orthographicSize);
				return new Ray(o, t.forward);
			}
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 d = t.rotation * new Vector3(n.x * h * aspect, n.y * h, 1);
			return new Ray(t.position, d);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float nx, ny;
			if (orthographic) { nx = l.x / (orthographicSize * aspect); ny = l.y / orthographicSize; }
			else
			{
				float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				nx = l.x / (l.z * h * aspect); ny = l.y / (l.z * h);
			}
			return new Vector3(((nx + 1) / 2 * rect.width + rect.x) * Screen.width, ((ny + 1) / 2 * rect.height + rect.y) * Screen.height, l.z);
		}

		public bool Sees(Vector3 screen)
		{
			Vector2 n = Ndc(screen);
			return Math.Abs(n.x) <= 1 && Math.Abs(n.y) <= 1;
		}

		/// <summary>The object whose collider is under the screen point, through the enabled cameras, highest depth first.</summary>
		public static GameObject PickObject(Vector3 screen)
		{
			foreach (Camera cam in allCameras.OrderByDescending(c => c.depth))
			{
				if (!cam.Sees(screen)) continue;
				if (Physics.Raycast(cam.ScreenPointToRay(screen), out RaycastHit hit, cam.farClipPlane, cam.cullingMask & Physics.DefaultRaycastLayers))
					return hit.collider.gameObject;
			}
			return null;
		}
	}
}
