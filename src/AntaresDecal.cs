/*
 * Builds a flat decal: a 3x3 grid of vertices on the XZ plane from -0.5 to 0.5, two triangles per
 * cell, on a new object with the given material.
 */
using UnityEngine;

public static partial class AntaresDecal
{
	/// <summary>
	/// Flat decal of 3x3 vertices, one unit wide, with the material.
	/// </summary>
	public static GameObject CreateDecalGameObject(Material material)
	{
		GameObject decalObject = new GameObject("Decal");
		Vector3[] vertices = new Vector3[9];
		Vector2[] uv = new Vector2[9];
		for (int i = 0; i < 9; i++)
		{
			// Index i gives column i % 3 and row i / 3. For example, i = 5 gives x = 0.5, z = 0
			// and uv (1, 0.5).
			vertices[i] = new Vector3((i % 3) * 0.5f - 0.5f, 0, (i / 3) * 0.5f - 0.5f);
			uv[i] = new Vector2((i % 3) * 0.5f, (i / 3) * 0.5f);
		}
		int[] triangles = new int[24];
		int t = 0;
		for (int row = 0; row < 2; row++)
		{
			for (int column = 0; column < 2; column++)
			{
				// v is the cell's corner at the lower row and column; v + 3 is the vertex one row
				// above it.
				int v = row * 3 + column;
				triangles[t++] = v;
				triangles[t++] = v + 3;
				triangles[t++] = v + 1;
				triangles[t++] = v + 1;
				triangles[t++] = v + 3;
				triangles[t++] = v + 4;
			}
		}

		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();

		decalObject.AddComponent<MeshFilter>().sharedMesh = mesh;
		decalObject.AddComponent<MeshRenderer>().sharedMaterial = material;
		return decalObject;
	}
}
