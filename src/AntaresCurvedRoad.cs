/*
 * Inspector for a CurvedRoad on a curve object. Its buttons create, delete and rebuild a child
 * road object through CreateRoad. Changes to the raycast layer, material, width and vertical
 * offset mark the road as needing an update, and Update Road is highlighted while that mark is
 * set. The class also adds two menu commands, each with a validator: one adds CurvedRoad to a
 * selected curve, the other adds CameraLayersDistance to a selected camera.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(CurvedRoad))]
public class AntaresCurvedRoad : UnityEditor.Editor
{
    CurvedRoad targetObject;
    SerializedObject serializedObject;
    /// <summary>
    /// Set when a road field changes or the road is deleted. It tints Update Road, and that button
    /// clears it.
    /// </summary>
    bool roadNeedUpdate;
    /// <summary>
    /// Lets ApplyModifiedProperties run only once per pending update. It is set after that first
    /// apply and cleared again by Update Road.
    /// </summary>
    bool applyChanges;

    void OnEnable()
    {
        targetObject = target as CurvedRoad;
        targetObject.InitFromEditor();
        serializedObject = new SerializedObject(targetObject);
        // If there is no road object yet, no update is marked.
        if (targetObject.road == null)
        {
            roadNeedUpdate = false;
        }
    }

    [MenuItem("Antares/Curve/Create Curved Road")]
	static public void AddCurvedRoad()
	{
		Selection.activeGameObject.AddComponent<CurvedRoad>();
	}

	[MenuItem("Antares/Curve/Create Curved Road", true)]
	static public bool ValidateAddCurvedRoad()
	{
		// Validator for the menu item above. Unity greys the item out unless the selected object
		// has a curve controller and no CurvedRoad yet.
		if (Selection.activeGameObject == null)  return false;

		return (Selection.activeGameObject.GetComponent<AntaresBezierController>() != null) && (Selection.activeGameObject.GetComponent<CurvedRoad>() == null);
	}

	[MenuItem("Antares/Camera/Add Camera Layers Distance component")]
	static public void AddCameraDistance()
	{
		Selection.activeGameObject.AddComponent<CameraLayersDistance>();
	}

	[MenuItem("Antares/Camera/Add Camera Layers Distance component", true)]
	static public bool ValidateAddCameraDistance()
	{
		if (Selection.activeGameObject == null)  return false;

		return (Selection.activeGameObject.GetComponent<Camera>() != null) && (Selection.activeGameObject.GetComponent<CameraLayersDistance>() == null);
	}

    public override void OnInspectorGUI()
    {       
        serializedObject.Update();

        AntaresGameObjectCustom.Routines.DrawHeader("ANTARES CURVED ROAD");

        EditorGUILayout.BeginHorizontal();
        // Create Road is enabled only when there is no road object. The flag is flipped right
        // after, so Delete Road is enabled only when a road exists.
        GUI.enabled = targetObject.road == null;
        if (GUILayout.Button("Create Road", EditorStyles.miniButtonLeft))
        {
            // The new road is placed at the curve's position as its child, and then CreateRoad
            // fills it.
            targetObject.road = new GameObject("Curve Road");
            targetObject.road.transform.position = targetObject.gameObject.transform.position;
            targetObject.road.transform.parent = targetObject.gameObject.transform;
            targetObject.CreateRoad();
        }
        GUI.enabled = !GUI.enabled;
        if (GUILayout.Button("Delete Road", EditorStyles.miniButtonRight))
        {
            if (EditorUtility.DisplayDialog("Delete Road", "Are you sure ?", "Delete", "Cancel"))
            {
                Undo.RegisterSceneUndo("Delete Curved Road");
                GameObject.DestroyImmediate(targetObject.road);
                // After a deletion, Update Road is highlighted, but it stays disabled until a road
                // exists again.
                roadNeedUpdate = true;
            }
        }
        EditorGUILayout.EndHorizontal();

        GUI.enabled = targetObject.road ? true : false;

        if (roadNeedUpdate)
        {
            GUI.color = AntaresEdWindow.colorSelected;
        }
        if (GUILayout.Button("Update Road", EditorStyles.miniButton))
        {
            Undo.RegisterSceneUndo("Curved Road Update");
            // The road is rebuilt from scratch: the old object is destroyed and a new child is
            // made the same way as in Create Road. Both flags are then cleared.
            GameObject.DestroyImmediate(targetObject.road);
            targetObject.road = new GameObject("Curve Road");
            targetObject.road.transform.position = targetObject.gameObject.transform.position;
            targetObject.road.transform.parent = targetObject.gameObject.transform;
            targetObject.CreateRoad();                      

            applyChanges = false;
            roadNeedUpdate = false;
        }
        // Removes the highlight tint set above so the controls after it draw normally.
        if (GUI.color != Color.white)
        {
            GUI.color = Color.white;
        }

        GUI.enabled = true;

        EditorGUILayout.BeginHorizontal();
        //layer
        int raycastLayerPrev = targetObject.raycastLayer;
        GUILayout.Label(new GUIContent("Raycast Layer : ", "Select your Terrain layer"));
        targetObject.raycastLayer = EditorGUILayout.LayerField(targetObject.raycastLayer, GUILayout.Width(200f));
        if (targetObject.raycastLayer != raycastLayerPrev)
        {
            roadNeedUpdate = true;
        }
        EditorGUILayout.EndHorizontal();

        EditorGUILayout.BeginHorizontal();
        //material
        Material roadMaterialPrev = targetObject.roadMaterial;
        GUILayout.Label(new GUIContent("Road Material : ", "Material of the road mesh"));
        targetObject.roadMaterial = EditorGUILayout.ObjectField(targetObject.roadMaterial, typeof(Material), GUILayout.Width(200f)) as Material;
        if (targetObject.roadMaterial != roadMaterialPrev)
        {
            roadNeedUpdate = true;
        }
        EditorGUILayout.EndHorizontal();

        EditorGUILayout.BeginHorizontal();
        //width
        float roadWidthPrev = targetObject.roadWidth;
        GUILayout.Label(new GUIContent("Road Width : ", ""));
        targetObject.roadWidth = EditorGUILayout.FloatField(targetObject.roadWidth, GUILayout.Width(64f));
        if (roadWidthPrev != targetObject.roadWidth)
        {
            roadNeedUpdate = true;
        }

        float yShiftPrev = targetObject.yShift;
        GUILayout.Label(new GUIContent("Y Shift : ", "The height of a roadbed from an terrain surface"));
        targetObject.yShift = EditorGUILayout.FloatField(targetObject.yShift, GUILayout.Width(64f));
        if (yShiftPrev != targetObject.yShift)
        {
            roadNeedUpdate = true;
        }

        EditorGUILayout.EndHorizontal();

        if (GUI.changed)
        {
            EditorUtility.SetDirty(targetObject);
        }
        // Modified properties are applied only on the first redraw after a change is marked. Later
        // redraws skip this step until Update Road clears applyChanges.
        if (roadNeedUpdate && !applyChanges)
        {
            serializedObject.ApplyModifiedProperties();
            applyChanges = true;
        }

        AntaresGameObjectCustom.Routines.DrawFooter();
    }
}
