using UnityEngine;
using System.Collections.Generic;

// On the bike mesh ("motomesh"): Combine joins the meshes of its active parts into its own mesh,
// drawn with the one material the scene gives it, and hides the parts' own renderers.
[System.Serializable]
public class CombineChildrenPro : MonoBehaviour
{
	public virtual void Combine()
	{
		MeshFilter own = (MeshFilter)GetComponent(typeof(MeshFilter));
		List<Vector3> vertices = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<int> triangles = new List<int>();
		foreach (MeshFilter filter in GetComponentsInChildren(typeof(MeshFilter)))
		{
			// The object's own filter is skipped, so its previous combined mesh is not merged into
			// the new one.
			if (filter == own) continue;
			Mesh part = filter.sharedMesh;
			// Indices are shifted by the vertices already gathered. This must run before this
			// part's vertices are added.
			foreach (int t in part.triangles) triangles.Add(vertices.Count + t);
			// Each vertex is moved from the part's local space into this object's local space.
			foreach (Vector3 v in part.vertices) vertices.Add(transform.InverseTransformPoint(filter.transform.TransformPoint(v)));
			uv.AddRange(part.uv);
			// The parts stop drawing themselves; only the combined mesh shows them.
			filter.renderer.enabled = false;
		}
		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.uv = uv.ToArray();
		mesh.triangles = triangles.ToArray();
		own.mesh = mesh;
	}
}
