/*
 * Builds a flat one-unit square in the XZ plane at runtime and wraps it in a new game object that
 * has a mesh filter, a renderer using a material loaded from Resources, and a box collider.
 */
using UnityEngine;
public class Create{
	
	/// <summary>
	/// Создаем плоскость
	/// </summary>
	/// <returns>Плоскость</returns>
	public static GameObject PlaneSimple(){
		GameObject planeObject = new GameObject ("Plane");
		MeshFilter meshFilter = planeObject.AddComponent (typeof(MeshFilter)) as MeshFilter;
		
		MeshRenderer renderer = planeObject.AddComponent (typeof(MeshRenderer)) as MeshRenderer;
		renderer.material = Resources.Load ("Menu/Texture/QUI", typeof(Material)) as Material;
		
		planeObject.AddComponent (typeof(BoxCollider));
		
		Mesh mesh = new Mesh ();
		meshFilter.mesh = mesh;
		Vector3[] vertices = new Vector3[4];
		vertices [0] = new Vector3 (-0.5f,0, 0.5f);
		vertices [1] = new Vector3 (0.5f,0,  0.5f);
		vertices [2] = new Vector3 (-0.5f,0, -0.5f);
		vertices [3] = new Vector3 (0.5f, 0, -0.5f);
		mesh.vertices = vertices;
		// The two triangles (0,2,1) and (2,3,1) share the diagonal from vertex 2 to vertex 1 and
		// together cover the square.
		int[] tri = new int[6];
		tri [0] = 0;
		tri [1] = 2;
		tri [2] = 1;
		
		tri [3] = 2;
		tri [4] = 3;
		tri [5] = 1;
		
		mesh.triangles = tri;
		
		// All four normals point along -Y, which suits a single flat face.
		Vector3[] normals = new Vector3[4];
		normals [0] = -Vector3.up;
		normals [1] = -Vector3.up;
		normals [2] = -Vector3.up;
		normals [3] = -Vector3.up;
		
		mesh.normals = normals;
		
		// Each UV matches its vertex's corner: the +Z edge gets v=1 and the -X edge gets u=0, so
		// the texture covers the quad once.
		Vector2[] uv = new Vector2[4];
		uv [0] = new Vector2 (0, 1);
		uv [1] = new Vector2 (1, 1);
		uv [2] = new Vector2 (0, 0);
		uv [3] = new Vector2 (1, 0);
		mesh.uv = uv;
		return planeObject;
	}
}
