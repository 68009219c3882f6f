using UnityEngine;

/// <summary>
/// Road mesh along the Antares curve on the same object, laid on the ground.
/// </summary>
public class CurvedRoad : MonoBehaviour
{
	public GameObject road;
	public int raycastLayer;
	public Material roadMaterial;
	public float roadWidth = 4f;
	public float yShift = 0.1f;

	private AntaresBezierController curve;

	public void InitFromEditor()
	{
		curve = GetComponent<AntaresBezierController>();
	}

	/// <summary>
	/// A strip roadWidth wide across the curve at each way point, its edges dropped onto the ground and raised by yShift.
	/// </summary>
	public void CreateRoad()
	{
		if (curve == null)
			InitFromEditor();
		Vector3[] points = curve.wayPoints;
		int count = points.Length;

		Vector3[] vertices = new Vector3[count * 2];
		Vector2[] uv = new Vector2[count * 2];
		int[] triangles = new int[Mathf.Max(count - 1, 0) * 6];
		for (int i = 0; i < count; i++)
		{
			Vector3 direction = points[Mathf.Min(i + 1, count - 1)] - points[Mathf.Max(i - 1, 0)];
			Vector3 side = Vector3.Cross(Vector3.up, direction).normalized * (roadWidth * 0.5f);
			vertices[i * 2] = road.transform.InverseTransformPoint(OnGround(points[i] - side));
			vertices[i * 2 + 1] = road.transform.InverseTransformPoint(OnGround(points[i] + side));
			uv[i * 2] = new Vector2(0, i);
			uv[i * 2 + 1] = new Vector2(1, i);
			if (i == count - 1)
				continue;
			int t = i * 6;
			triangles[t] = i * 2;
			triangles[t + 1] = i * 2 + 2;
			triangles[t + 2] = i * 2 + 1;
			triangles[t + 3] = i * 2 + 1;
			triangles[t + 4] = i * 2 + 2;
			triangles[t + 5] = i * 2 + 3;
		}

		Mesh mesh = new Mesh();
		mesh.name = "Curved Road";
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();

		road.AddComponent<MeshFilter>().sharedMesh = mesh;
		road.AddComponent<MeshRenderer>().sharedMaterial = roadMaterial;
	}

	Vector3 OnGround(Vector3 point)
	{
		RaycastHit hit;
		if (Physics.Raycast(point + Vector3.up * 1000f, Vector3.down, out hit, Mathf.Infinity, 1 << raycastLayer))
			return hit.point + Vector3.up * yShift;
		return point;
	}
}
