/*
 * Builds a fresh 2×2 quad in the XZ plane at y = 0.01, spanning −1 to 1 on both axes, with UVs,
 * normals and bounds set.
 */
using UnityEngine;

[System.Serializable]
public class MeshCreater{
	public MeshCreater(){}
	
	public static Mesh CreatePlane()
	{
		Mesh mesh = null;
		if( !mesh )
		{
			mesh = new Mesh();
			mesh.name = "Plane";
		}
		
		mesh.Clear();
		mesh.vertices = new Vector3[] {
				new Vector3(-1,0.01f,-1),
				new Vector3(1,0.01f,-1),
				new Vector3(1,0.01f,1),
				new Vector3(-1,0.01f,1)
			};
		
		mesh.uv = new Vector2[]{
			new Vector2(0,0),
			new Vector2(0,1),
			new Vector2(1,1),
			new Vector2(1,0)
		};
		// Two triangles (3,2,0) and (2,1,0) cover the quad, and their winding makes
		// RecalculateNormals point the normals up along +y.
		mesh.triangles = new int[] { 3, 2, 0, 2, 1, 0};
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
		
		return mesh;
        
	}
	
}
