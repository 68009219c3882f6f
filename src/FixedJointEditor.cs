/*
 * Draws scene-view gizmos for a selected or active FixedJoint: its body's center of mass, the
 * connected body's center of mass, a line between them and the connected mesh as a wireframe.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(FixedJoint))]
public class FixedJointEditor : Editor
{
	[DrawGizmo(GizmoType.Selected | GizmoType.Active)]
	static void RenderFJGizmo (FixedJoint fj, GizmoType gizmoType) 
	{
		if(null == fj.rigidbody)
			return;
		
		Vector3 pointA = fj.transform.TransformPoint(fj.rigidbody.centerOfMass);
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(pointA, 0.05f);
		Gizmos.color = Color.white;
		Gizmos.DrawIcon (fj.transform.position, Curve.pathToGizmos + "KLIK_10.tif");
		
		if(null == fj.connectedBody)
			return;
		
		Gizmos.color = Color.cyan;
		Vector3 pointB = fj.connectedBody.transform.TransformPoint(fj.connectedBody.centerOfMass);
		Gizmos.DrawWireSphere(pointB, 0.03f);
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine(pointA, pointB);
		
		Gizmos.color = Color.gray;
		
		MeshFilter connectedFilter = fj.connectedBody.gameObject.GetComponent<MeshFilter>();
		GizmoDrawBounds(null == connectedFilter ? null : connectedFilter.sharedMesh, fj.connectedBody.transform);
		
		Gizmos.color = Color.white;
	}
	
	public static void GizmoDrawBounds(Mesh mesh, Transform tr)
	{
		if(null == mesh)
			return;
		int k = mesh.triangles.Length;
		// Joins each triangle index to the one before it, so k indices give k - 1 lines, some of
		// which cross between triangles: triangles 0,1,2,2,1,3 draw 0-1, 1-2, 2-2, 2-1 and 1-3.
		for(int j = 1; j < k; j++)
		{
			Gizmos.DrawLine(tr.TransformPoint(mesh.vertices[mesh.triangles[j]]), tr.TransformPoint(mesh.vertices[mesh.triangles[j - 1]]));
		}
	}
}
