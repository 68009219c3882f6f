using UnityEngine;
using System.Collections.Generic;
using UnityEditor;

[CustomEditor(typeof(AI_Range))]
public class AI_RangeEditor: Editor
{
	// PRIVATE VARIABLES AND CONTROLS VARIABLES
	private AI_Range _target; // reference to target class
	private SerializedObject _serializedObject; // reference to target class serialized
	private bool _changed = false; // boolean to apply the changes to the edito
	private Rect _startRect; // gui rect y offset
	private float _startRectHeight = 100f; // gui rect height
	
	// EDITOR VOIDS
	
	// unity editor method, wen the script is called
	private void OnEnable ()
	{
		_target = target as AI_Range;
		_serializedObject = new SerializedObject (_target);
	}
	
	[MenuItem ("Antares/AI/Add Range Zones")]
	public static void AddRangeZones ()
	{
		Selection.activeGameObject.AddComponent<AI_Range> ();
	}
	
	[MenuItem ("Antares/AI/Add Range Zones", true)]
	public static bool AddRangeZonesValidation ()
	{
		return Selection.activeGameObject != null && Selection.activeGameObject.GetComponent<AI_Range> () == null;
	}
	
	// unity editor method: set to run in editor mode the UI script and it will allow changes in the inspector window
	public override void OnInspectorGUI ()
	{
		
		// grab the last rect location to place the UI offset
		_startRect = GUILayoutUtility.GetLastRect ();
		_startRect.y += 65f; // GUI offset
		
		// update values
		_serializedObject.Update ();
		_changed = false; // stop editor from beign changed if nothing happened to it
		
		// separator
		EditorGUILayout.Separator ();
		
		// begin horizontal
		GUILayout.BeginHorizontal ();
		{
			GUILayout.Label ("Show View Rings");
			_target.showRings = EditorGUILayout.Toggle (_target.showRings);
			
			// inform the editor if there has been a change
			if (GUI.changed) {
				_changed = true;
				EditorUtility.SetDirty (_target.gameObject);
			}
		}
		GUILayout.EndHorizontal ();	
		
		// begin horizontal
		GUILayout.BeginHorizontal ();
		{
			if (GUILayout.Button ("Add Range Zone", EditorStyles.miniButtonLeft, GUILayout.Width (128f))) {
				_target.showRings = true;
				_target.CreateMarker ();
				_changed = true;
			}
			if (GUILayout.Button ("Clear All Zones", EditorStyles.miniButtonRight, GUILayout.Width (128f))) {
				Undo.RegisterSceneUndo ("Clear All Zones");
				ClearAllZones ();		
			}
		}
		GUILayout.EndHorizontal ();	
		
		
		// zones options and list
		ShowRingsSettings ();
		
		// apply modified values
		if (_changed)
			_serializedObject.ApplyModifiedProperties ();
		
		// footer
		GUILayout.Space (-25f);
		AntaresGameObjectCustom.Routines.DrawFooter ();
	}
	
	// VOIDS
	
	// clear all zones from the game object
	void ClearAllZones ()
	{
		_target.showRings = false;
		foreach (AI_RangeMarker marker in _target.markersComponents)
			DestroyImmediate (marker.gameObject);
		_target.markersComponents.Clear ();
		_changed = true;
	}
	
	// when the editor is set to show rings settings, loop through all the zones and allow to change them
	void ShowRingsSettings ()
	{
		for (int count=_target.markersComponents.Count,i=0; i<count; i++) {
			// grab rect section and place and render it
			Rect newRect = new Rect (3, _startRect.y, _startRect.width - 6, _startRectHeight);
			GUI.Box (newRect, "");
			_startRect.y += _startRectHeight + 2f;
			
			// name
			string markerName = _target.markersComponents [i].zoneName;
			_target.markersComponents [i].zoneName = EditorGUILayout.TextField (_target.markersComponents [i].zoneName, GUILayout.Width (256f));
			if (markerName != _target.markersComponents [i].zoneName)
				_changed = true;
			
			// color and radius
			GUILayout.BeginHorizontal ();
			{
				Color markerColor = _target.markersComponents [i].color;
				_target.markersComponents [i].color = EditorGUILayout.ColorField (_target.markersComponents [i].color, GUILayout.Width (128f));
				if (_target.markersComponents [i].color != markerColor)
					_changed = true;
				
				_target.markersComponents [i].radius = Vector3.Distance (_target.markersComponents [i].transform.position, _target.transform.position);
				
				GUILayout.Label ("Radius : " + _target.markersComponents [i].radius);
			}
			GUILayout.EndHorizontal ();
			
			// angle
			float markerAngle = _target.markersComponents [i].angleView;
			_target.markersComponents [i].angleView = EditorGUILayout.Slider (_target.markersComponents [i].angleView, 1f, 360f, GUILayout.Width (256f));
			if (_target.markersComponents [i].angleView != markerAngle) {
				_changed = true;
				EditorUtility.SetDirty (_target.markersComponents [i].gameObject);
			}
			
			// Gameobject parent
			GUILayout.BeginHorizontal ();
			{
				Transform markerParent = _target.markersComponents [i].parentTransform;
				_target.markersComponents [i].parentTransform = EditorGUILayout.ObjectField (_target.markersComponents [i].parentTransform, typeof(Transform), GUILayout.Width (128f)) as Transform;
				if (_target.markersComponents [i].parentTransform != markerParent)
					_changed = true;
				
				// parent movement axis
				GUI.enabled = _target.markersComponents [i].parentTransform != null;
				GUILayout.Label (new GUIContent ("   Axis : ", "The LooakAt axis of the selected target object"));
				AI_RangeMarker.Axis parentAxis = _target.markersComponents [i].parentTransformLookAtAxis;
				_target.markersComponents [i].parentTransformLookAtAxis = (AI_RangeMarker.Axis)EditorGUILayout.EnumPopup (_target.markersComponents [i].parentTransformLookAtAxis, GUILayout.Width (128f));
				if (_target.markersComponents [i].parentTransformLookAtAxis != parentAxis)
					_changed = true;
			}
			GUILayout.EndHorizontal ();
			GUI.enabled = true;
			
			// the zone's own fields were written directly, so mark it to be saved with the scene
			if (_changed)
				EditorUtility.SetDirty (_target.markersComponents [i].gameObject);
			
			// delete selected zone
			if (GUILayout.Button ("Delete Zone", EditorStyles.miniButton, GUILayout.Width (128f))) {
				Undo.RegisterSceneUndo ("Delete Zone");
				AI_RangeMarker zoneToRemove = _target.markersComponents [i];
				_target.markersComponents.Remove (zoneToRemove);
				DestroyImmediate (zoneToRemove.gameObject);
				count--;
				i--;
			}
			
			
			
			// space
			EditorGUILayout.Separator ();
		}
	}
	
}
