using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(AI_RangeMarker))]
public class AI_RangeMarkerEditor : Editor
{
	// PRIVATE VARIABLES AND CONTROLS VARIABLES
	private AI_RangeMarker _target; // reference to target class
	
	// EDITOR VOIDS
	
	// unity editor method, wen the script is called
	private void OnEnable ()
	{
		_target = target as AI_RangeMarker;
	}
	
	// unity editor method: set to run in editor mode the UI script and it will allow changes in the inspector window
	public override void OnInspectorGUI ()
	{
		
		// View Radius
		EditorGUILayout.Separator ();
		GUILayout.Label ("DO NOT REMOVE THIS COMPONENT MANUALLY");
		EditorGUILayout.Separator ();
		
		_target.radius = Vector3.Distance (_target.transform.position, _target.holder.transform.position);
		GUILayout.Label ("Radius : " + _target.radius);
	}
	
}
