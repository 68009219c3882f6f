/*
 * Custom inspector for CameraLayersDistance. It draws one distance field for each named layer in
 * the camera's culling mask. After an edit it writes the array to both the component and its
 * camera, then marks the object dirty. OnEnable must run first, because it sets the target and
 * serialized object that every redraw uses.
 */
using UnityEngine;
using UnityEditor;


[CustomEditor(typeof(CameraLayersDistance))]
public class AntaresCameraLayersDistance : Editor
{
	private SerializedObject				serializedObject;					// Сериализованный объект
	private CameraLayersDistance			targetObject;						// Редактируемый объект


	void OnEnable()
	{
		targetObject = target as CameraLayersDistance;
		
		serializedObject = new SerializedObject(targetObject);
	}
	
	
	public override void OnInspectorGUI()
	{
		serializedObject.Update();
		
		AntaresGameObjectCustom.Routines.DrawHeader("ANTARES CAMERA LAYERS DISTANCE");
		
		string layerName = "";
		
		float[] layerCull = null;
		
		// While the component holds no array, the camera's own distances are used, so the first
		// edit fills the component from the camera.
		if(targetObject.layerCullDistances == null)
			layerCull = targetObject.camera.layerCullDistances;
		else
			layerCull = targetObject.layerCullDistances;

		bool isChanged = false;

		float oldDistance = 0.0f;
		float resultDistance = float.PositiveInfinity;
		
		
		for(int i = 0; i < 32; i++)
		{
			layerName = LayerMask.LayerToName(i);
			
			if(layerName == "")
				continue;
			
			if(targetObject.HasLayer(i))
			{
				GUILayout.BeginHorizontal();

				GUILayout.Button(new GUIContent(layerName, ""), EditorStyles.miniButton, GUILayout.Width(128));
				GUILayout.Label(" Distance : ");
				
				
				oldDistance = layerCull[i];
				
				// A stored 0 is shown as Infinity. If the user leaves that field alone, it returns
				// Infinity, which is written back but does not count as a change.
				if(layerCull[i] == 0)
					resultDistance = float.PositiveInfinity;
				else
					resultDistance = layerCull[i];
				
				layerCull[i] = EditorGUILayout.FloatField(resultDistance, GUILayout.Width(64));
				
				if(oldDistance != layerCull[i] && layerCull[i] != float.PositiveInfinity)
					isChanged = true;


				GUILayout.EndHorizontal();
			}
			
			if(isChanged)
			{
				targetObject.layerCullDistances = layerCull;
				targetObject.camera.layerCullDistances = layerCull;
				
				EditorUtility.SetDirty(targetObject.gameObject);
				
				serializedObject.ApplyModifiedProperties();
			}
		}
		
		AntaresGameObjectCustom.Routines.DrawFooter();
	}
}
