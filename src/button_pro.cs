/*
 * Maps this object's mesh UVs onto one cell of a square sprite atlas, can step through the cells
 * as a timed flipbook, and records mouse hover and press state in public flags. Start remaps the
 * runtime mesh unless SetNowAll has already baked the mapping into the shared mesh. Later steps
 * only add offsets to the UVs already on the mesh, so each one relies on the previous mapping
 * being intact. ResetAll puts back the UVs saved in uvs0.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
     [Serializable]
     public class button_pro : MonoBehaviour
	{
		public button_pro() : base()
		{
			this.sizeAtlas = 2048;
			this.sizeSprite = 1024;
			this.columnSize = 3;
			this.rowSize = 3;
			this.framesPerSecond = 24;
			this.totalFrames = 9;
		}

		/// <summary>
		/// True once SetNowAll has written the atlas mapping into the shared mesh; Start checks it
		/// so the scaling is not applied twice.
		/// </summary>
		public bool setNow;

		public float sizeAtlas;

		public float sizeSprite;

		public float startX;

		public float startY;

		public int startIndex;

		private int tempIndex;

		public bool isAnimation;

		public int columnSize;

		public int rowSize;

		private int indexX;

		private int indexY;

		public float framesPerSecond;

		public int totalFrames;

		public float timeDelay;

		private float time;

		private float timeStart;

		private bool startAnimation;

		private Mesh mesh;

		private Vector2[] uvs;

		/// <summary>
		/// Serialized copy of the mesh's original UVs, taken by SetNowAll on first use and restored
		/// by ResetAll.
		/// </summary>
		public Vector2[] uvs0;

		private Vector3[] vertices;

		private float size;

		private float x;

		private float y;

		private int u;

		private int v;

		private int index;

		private Vector3 startScale;

		public bool stateDown;

		public bool stateUp;

		public virtual void Start()
		{
			this.tempIndex = this.startIndex;
			this.startScale = this.transform.localScale;
			this.mesh = ((MeshFilter)this.GetComponent(typeof(MeshFilter))).mesh;
			this.vertices = this.mesh.vertices;
			this.uvs = new Vector2[this.vertices.Length];
			// With the defaults, size is 1024/2048 = 0.5. With startX = startY = 0 and startIndex
			// 0, x = 0 and y = (2048-1024)/2048 = 0.5, so UVs in 0..1 land in the atlas's top-left
			// cell.
			this.size = this.sizeSprite / this.sizeAtlas;
			this.x = this.startX / this.sizeAtlas + this.startIndex * this.size;
			this.y = (this.sizeAtlas - this.sizeSprite - this.startY) / this.sizeAtlas;
			if (!this.setNow)
			{
				for (int i = 0; i < this.uvs.Length; i++)
				{
					ref Vector2 uv = ref this.uvs[i];
					uv = new Vector2(this.mesh.uv[i].x * this.size + this.x, this.mesh.uv[i].y * this.size + this.y);
				}
				this.mesh.uv = this.uvs;
			}
		}

		public virtual void OnMouseEnter()
		{
			this.transform.localScale = new Vector3(this.startScale.x + 0.02f, this.startScale.y + 0.02f, 1);
		}

		public virtual void OnMouseExit()
		{
			this.transform.localScale = this.startScale;
			this.stateUp = false;
			this.stateDown = false;
		}

		public virtual void OnMouseUp()
		{
			this.stateUp = true;
			this.stateDown = false;
		}

		public virtual void OnMouseDown()
		{
			this.stateDown = true;
			this.stateUp = false;
		}

		public virtual void FixedUpdate()
		{
			if (this.tempIndex != this.startIndex)
			{
				this.size = this.sizeSprite / this.sizeAtlas;
				// The offset is relative to the UVs already on the mesh: moving startIndex from 0
				// to 2 with size 0.5 adds 1.0 to every U.
				this.x = (this.startIndex - this.tempIndex) * this.size;
				this.y = 0;
				for (int i = 0; i < this.uvs.Length; i++)
				{
					ref Vector2 uv = ref this.uvs[i];
					uv = new Vector2(this.mesh.uv[i].x + this.x, this.mesh.uv[i].y + this.y);
				}
				this.mesh.uv = this.uvs;
				this.tempIndex = this.startIndex;
			}
			if (this.isAnimation)
			{
				if (this.timeStart == 0)
				{
					this.timeStart = Time.realtimeSinceStartup;
				}
				this.time = Time.realtimeSinceStartup - this.timeStart;
				if (!(this.time < this.timeDelay) && !this.startAnimation)
				{
					this.startAnimation = true;
					this.timeStart = 0;
				}
				if (!(this.time < 1 / this.framesPerSecond) && this.startAnimation)
				{
					this.timeStart = 0;
					this.index++;
					if (this.index == this.totalFrames)
					{
						this.index = 0;
						this.startAnimation = false;
						// After the last frame this jumps back to frame 0. With 9 frames in 3
						// columns, u = 2 and v = 2, so U moves by -1.0 and V by +1.0 at size 0.5.
						// Clearing startAnimation makes timeDelay pass again before the next
						// cycle.
						this.u = (this.totalFrames - 1) % this.columnSize;
						this.v = (this.totalFrames - 1) / this.columnSize;
						this.x = -this.size * this.u;
						this.y = this.size * this.v;
						this.v = 0;
					}
					else
					{
						// index is below totalFrames here, so u is 0 and y reduces to -v*size. v
						// is 1 only when index starts a new row: index 3 gives x = 0.5 - 1.5 =
						// -1.0 and y = -0.5, which is column 0 one row down. Otherwise x = size
						// moves one column right.
						this.u = this.index / this.totalFrames;
						this.v = this.index / this.columnSize - this.v;
						this.x = this.size - this.v * this.columnSize * this.size;
						this.y = -this.v * this.size + this.u * this.rowSize * this.size;
						this.v = this.index / this.columnSize;
					}
					for (int i = 0; i < this.uvs.Length; i++)
					{
						ref Vector2 uv = ref this.uvs[i];
						uv = new Vector2(this.mesh.uv[i].x + this.x, this.mesh.uv[i].y + this.y);
					}
					this.mesh.uv = this.uvs;
				}
			}
		}

		[ContextMenu("Set")]
		public virtual void SetNowAll()
		{
			// Restores the saved UVs first so the new mapping scales the original 0..1 coordinates
			// rather than an already mapped cell; unlike Start, x here ignores startIndex.
			if (this.setNow)
			{
				this.ResetAll();
			}
			this.mesh = ((MeshFilter)this.GetComponent(typeof(MeshFilter))).sharedMesh;
			this.vertices = this.mesh.vertices;
			this.uvs = new Vector2[this.vertices.Length];
			if (this.uvs0.Length == 0)
			{
				this.uvs0 = new Vector2[this.vertices.Length];
				for (int i = 0; i < this.mesh.uv.Length; i++)
				{
					ref Vector2 uv = ref this.uvs0[i];
					uv = this.mesh.uv[i];
				}
			}
			this.size = this.sizeSprite / this.sizeAtlas;
			this.x = this.startX / this.sizeAtlas;
			this.y = (this.sizeAtlas - this.sizeSprite - this.startY) / this.sizeAtlas;
			for (int i = 0; i < this.uvs.Length; i++)
			{
				ref Vector2 uv = ref this.uvs[i];
				uv = new Vector2(this.mesh.uv[i].x * this.size + this.x, this.mesh.uv[i].y * this.size + this.y);
			}
			this.mesh.uv = this.uvs;
			this.setNow = true;
		}

		[ContextMenu("Reset All")]
		public virtual void ResetAll()
		{
			if (this.setNow || this.uvs0.Length != 0)
			{
				this.mesh = ((MeshFilter)this.GetComponent(typeof(MeshFilter))).sharedMesh;
				this.vertices = this.mesh.vertices;
				this.uvs = new Vector2[this.vertices.Length];
				for (int i = 0; i < this.uvs.Length; i++)
				{
					ref Vector2 uv = ref this.uvs[i];
					uv = this.uvs0[i];
				}
				this.mesh.uv = this.uvs;
			}
			this.setNow = false;
		}

		public virtual void Main()
		{
		}
	}
