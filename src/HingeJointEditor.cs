/*
 * Draws scene-view gizmos for a HingeJoint: a sphere and icon at its anchor, turned from local to
 * world space, and, when a body is connected, a line from the anchor to that body's center of
 * mass.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(HingeJoint))]
public class HingeJointEditor : Editor
{
	[DrawGizmo(GizmoType.Pickable | GizmoType.Selected)]
	static void RenderHJGizmo (HingeJoint hj, GizmoType gizmoType) 
	{
		if(null == hj.rigidbody)
			return;
		
		Vector3 pointA = hj.transform.TransformPoint(hj.anchor);
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(pointA, 0.05f);
		Gizmos.color = Color.white;
		Gizmos.DrawIcon (pointA, Curve.pathToGizmos + "KLIK_10.tif");
		
		if(null == hj.connectedBody)
			return;
		
		Gizmos.color = Color.cyan;
		Vector3 pointB = hj.connectedBody.transform.TransformPoint(hj.connectedBody.centerOfMass);
		Gizmos.DrawWireSphere(pointB, 0.03f);
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine(pointA, pointB);
	}
}
