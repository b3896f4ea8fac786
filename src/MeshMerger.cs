using UnityEngine;

/// <summary>
/// Combines every child mesh into one mesh on this object and hides the child renderers.
/// </summary>
public class MeshMerger : MonoBehaviour
{
	public MeshFilter[] meshFilters;
	public Material material;

	public void Merge()
	{
		// fill array with mesh filters in the children
		Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
		// GetComponentsInChildren also finds a MeshFilter on this object itself.
		meshFilters = new MeshFilter[filters.Length];
		int j = 0;
		foreach(Component filter in filters)
		{
			meshFilters[j++] = (MeshFilter)filter;
		}

		// find total lenght of combined mesh
		int verticeslen = 0;
		int normalslen = 0;
		int trislen = 0;
		int uvlen = 0;
		foreach(MeshFilter filter in meshFilters)
		{
			verticeslen += filter.mesh.vertices.Length;
			normalslen += filter.mesh.normals.Length;
			trislen += filter.mesh.triangles.Length;
			uvlen += filter.mesh.uv.Length;

			// Set material from first child.
			if(material == null)
				material = filter.gameObject.renderer.material;
		}

		// create empty arrays to receive combined mesh parts
		Vector3[] vertices = new Vector3[verticeslen];
		// Every child mesh needs normals and uvs for each vertex, so these arrays line up with
		// vertices.
		Vector3[] normals = new Vector3[normalslen];
		int[] tris = new int[trislen];
		Vector2[] uvs = new Vector2[uvlen];

		// fill the arrays
		int vertOffset = 0;
		int triOffset = 0;
		int normOffset = 0;
		int uvOffset = 0;
		int children = 0;

		foreach(MeshFilter filter in meshFilters)
		{
			foreach(int t in filter.mesh.triangles)
			{
				// Shifts indices by the vertices already copied: if the first mesh has 24
				// vertices, the second mesh's index 0 becomes 24. This must run before the vertex
				// loop advances vertOffset.
				tris[triOffset++] = t + vertOffset;
			}

			foreach(Vector3 v in filter.mesh.vertices)
			{
				vertices[vertOffset++] = transform.InverseTransformPoint(filter.transform.TransformPoint(v));
			}

			foreach(Vector3 n in filter.mesh.normals)
			{
				normals[normOffset++] = transform.InverseTransformDirection(filter.transform.TransformDirection(n));
			}

			foreach(Vector2 u in filter.mesh.uv)
			{
				uvs[uvOffset++] = u;
			}

			children++;

			// disable child mesh renderer
			MeshRenderer rend = filter.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			if(rend)
				rend.enabled = false;
		}

		// Vertices and normals are brought from each child's space into this object's.
		Mesh mesh = new Mesh();
		mesh.name = gameObject.name;
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.uv = uvs;
		// Set last, since Unity checks triangle indices against the vertex array already assigned.
		mesh.triangles = tris;

		SkinnedMeshRenderer skinnedMesh = GetComponent<SkinnedMeshRenderer>();
		if(skinnedMesh == null)
			skinnedMesh = gameObject.AddComponent<SkinnedMeshRenderer>();

		skinnedMesh.sharedMesh = mesh;
		renderer.material = material;
	}
}
