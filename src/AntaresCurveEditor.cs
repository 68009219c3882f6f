/*
 * Inspector and scene tools for a Bezier curve object. The inspector shows the control point
 * count, curve point count and length, edits the smoothing and spiral parameters, and runs invert,
 * clear, reset, spiral and line-renderer actions on the controller. Click-to-add is a mode held in
 * a static flag and also passed to AntaresGameObjectCustom. While the mode is on, OnSceneGUI
 * raycasts each mouse press into the scene and adds a child point where the ray hits. A menu
 * command builds a new curve object and selects it.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(AntaresBezierController))]
public class AntaresCurveEditor : UnityEditor.Editor
{
    AntaresBezierController targetObject;

    /// <summary>
    /// Static, so every instance of this editor shares the click-to-add mode and it stays set when
    /// the selection changes. OnSceneGUI reads it to decide whether to react to clicks.
    /// </summary>
    public static bool createPoints;

    SerializedObject serializedObject;

    /// <summary>
    /// Read once in OnEnable and not refreshed during OnInspectorGUI. Its only job is to enable or
    /// disable the Create Curved Road button.
    /// </summary>
    CurvedRoad road;

    void OnEnable()
    {
        targetObject = target as AntaresBezierController;
        serializedObject = new SerializedObject(target);
        road = targetObject.gameObject.GetComponent<CurvedRoad>();
    }

    public override void OnInspectorGUI()
    {
        serializedObject.Update();

        AntaresGameObjectCustom.Routines.DrawHeader("ANTARES CURVE");

        GUILayout.BeginHorizontal();
        GUILayout.Label("Hide Gizmos");
        targetObject.hideGizmos = EditorGUILayout.Toggle(targetObject.hideGizmos);
        GUILayout.EndHorizontal();

        GUILayout.Label("Control Points : " + targetObject.transform.childCount);
        GUILayout.Label("Curve points Count : " + targetObject.wayPoints.Length);
        // The length is shown with two decimals, so 12.3456 is shown as 12.35 metres.
        GUILayout.Label("Curve Length : " + targetObject.GetCurveLenght().ToString("f2") + " metres");

        EditorGUILayout.BeginHorizontal();
        GUILayout.Label("Smooth steps : ");
        targetObject.curvedPontsCount = EditorGUILayout.IntField(targetObject.curvedPontsCount, GUILayout.Width(64f));
        EditorGUILayout.EndHorizontal();

        //curve points
        if (createPoints) GUI.color = AntaresEdWindow.colorSelected;
        // The button is tinted while the mode is on so its state is visible. The colour goes back
        // to colorGUI right after the button is drawn.
        if (GUILayout.Button("Create Points by Mouse Click", EditorStyles.miniButton))
        {
            createPoints = !createPoints;            
            // Turning the mode on hands this curve object to AntaresGameObjectCustom. Turning it
            // off only raises the deactivate flag and leaves the rest to that class.
            if (createPoints)
            {
                AntaresGameObjectCustom.addCurvePointsActivated = targetObject.gameObject;
            }
            else
            {
                AntaresGameObjectCustom.addCurvePointsDeactivate = true;
            }            
        }
        GUI.color = AntaresEdWindow.colorGUI;

        //invert
        EditorGUILayout.BeginHorizontal();
        if (GUILayout.Button("Invert Curve", EditorStyles.miniButtonLeft))
        {
            targetObject.InvertCurve();
        }

        if (GUILayout.Button("Clear Curve", EditorStyles.miniButtonMid))
        {
            Undo.RegisterSceneUndo("Delete Curve Points List");
            targetObject.ClearCurve();
        }

        if (GUILayout.Button("Reset Curve", EditorStyles.miniButtonRight))
        {
            Undo.RegisterSceneUndo("Reset Spiral parameters");
            targetObject.ResetCurveParameters();
        }
        EditorGUILayout.EndHorizontal();

        //spiral
        EditorGUILayout.BeginHorizontal();
        // Either button rebuilds the spiral from the current spiral parameters through
        // CreateSpiral, after a scene undo is registered.
        if (GUILayout.Button("Create Spiral", EditorStyles.miniButtonLeft) || GUILayout.Button("Refresh Spiral", EditorStyles.miniButtonRight))
        {
            Undo.RegisterSceneUndo("Create Curve Spiral");
            targetObject.CreateSpiral();
        }
        EditorGUILayout.EndHorizontal();

        //camber road
        GUI.enabled = road == null;
        // This button is disabled while a CurvedRoad was found in OnEnable.
        if(GUILayout.Button("Create Curved Road", EditorStyles.miniButtonLeft))
        {
            targetObject.gameObject.AddComponent<CurvedRoad>();
        }
        GUI.enabled = true;

        // The foldout state is kept on the controller, not in this editor.
        targetObject.spiralPropFoldout = EditorGUILayout.Foldout(targetObject.spiralPropFoldout, "Spiral Parameters");
        if (targetObject.spiralPropFoldout)
        {
            EditorGUILayout.BeginHorizontal();
            GUILayout.Label("Spiral Height : ");
            targetObject.spiralHeight = EditorGUILayout.FloatField(targetObject.spiralHeight, GUILayout.Width(64f));
            EditorGUILayout.EndHorizontal();
            EditorGUILayout.BeginHorizontal();
            GUILayout.Label("Bottom Radius : ");
            targetObject.radiusD = EditorGUILayout.FloatField(targetObject.radiusD, GUILayout.Width(64f));
            EditorGUILayout.EndHorizontal();
            EditorGUILayout.BeginHorizontal();
            GUILayout.Label("Up Radius : ");
            targetObject.radiusU = EditorGUILayout.FloatField(targetObject.radiusU, GUILayout.Width(64f));
            EditorGUILayout.EndHorizontal();
            EditorGUILayout.BeginHorizontal();
            GUILayout.Label("Rounds : ");
            targetObject.oborots = EditorGUILayout.FloatField(targetObject.oborots, GUILayout.Width(64f));
            EditorGUILayout.EndHorizontal();
            EditorGUILayout.BeginHorizontal();
            GUILayout.Label("Control Points Count : ");
            targetObject.pointCount = EditorGUILayout.FloatField(targetObject.pointCount, GUILayout.Width(64f));
            EditorGUILayout.EndHorizontal();
            targetObject.CW = GUILayout.Toggle(targetObject.CW, "Clock Wise Directon");
        }

        EditorGUILayout.BeginHorizontal();
        // Each line-renderer button is disabled once its reference on the controller is set, so
        // this editor does not add a second renderer for the same role. GUI.enabled is switched
        // back on before the next button.
        if (targetObject.lineRendererCurve != null)
        {
            GUI.enabled = false;
        }
	    if (GUILayout.Button("Add Line Renderer for Curve", EditorStyles.miniButtonLeft))
        {
            Undo.RegisterSceneUndo("Add Line Renderer for Curve");
            LineRenderer line = targetObject.gameObject.AddComponent<LineRenderer>();
            // The controller sets up the new renderer and then stores it as lineRendererCurve,
            // which disables this button on later redraws.
            targetObject.SetLineRendererForCurve(line);
            targetObject.lineRendererCurve = line;
            EditorUtility.SetDirty(line);
        }
        GUI.enabled = true;

        if (targetObject.lineRendererControl != null)
        {
            GUI.enabled = false;
        }
        if (GUILayout.Button("Add Line Renderer for Controls", EditorStyles.miniButtonRight))
        {
            Undo.RegisterSceneUndo("Add Line Renderer for Controls");
            LineRenderer line = targetObject.gameObject.AddComponent<LineRenderer>();
            targetObject.SetLineRenderer(line);
            targetObject.lineRendererControl = line;
            EditorUtility.SetDirty(line);
        }
        GUI.enabled = true;
        EditorGUILayout.EndHorizontal();

        // The fields above are written directly to the component rather than through
        // serializedObject, so any change marks the controller dirty here.
        if (GUI.changed)
        {
            EditorUtility.SetDirty(targetObject);
        }
        serializedObject.ApplyModifiedProperties();

        AntaresGameObjectCustom.Routines.DrawFooter();
    }

    /// <summary>
    /// Closes the Antares editor window and creates the shared addon controller if it is not there
    /// yet. It then makes a GameObject named Curve with AntaresAddon and AntaresBezierController
    /// and selects it, which opens this inspector.
    /// </summary>
    [MenuItem("Antares/Curve/Create Curve")]
    static void CreateCurve()
    {
        var wind = EditorWindow.GetWindow(typeof(AntaresEdWindow));
        if (wind != null)
        {
            EditorWindow.GetWindow(typeof(AntaresEdWindow)).Close();
        }

        if (AntaresGameObjectCustom.addonController == null)
        {
            AntaresGameObjectCustom.InitController();
        }

        GameObject curve = new GameObject("Curve", typeof(AntaresAddon), typeof(AntaresBezierController));
        AntaresAddon addon = curve.GetComponent<AntaresAddon>();

        addon.objectDescription = "New Antares Curve";

        Selection.activeGameObject = curve;
    }

    void OnSceneGUI()
    {
        //to handle curve points
        if (!createPoints)
        {
            return;
        }

        // Only a mouse press is handled, and the code above has already returned if the
        // click-to-add mode is off.
        if (Event.current.type == EventType.MouseDown)
        {
            Ray ray = HandleUtility.GUIPointToWorldRay(Event.current.mousePosition);

            try
            {
                // RaySnap returns null when nothing is hit, and casting null to RaycastHit throws.
                // The catch below then logs the message and adds no point.
                RaycastHit hit = (RaycastHit)HandleUtility.RaySnap(ray);
                if (hit.transform != null)
                {
                    Undo.RegisterSceneUndo("Create curve Pont");
                    GameObject curvePoint = new GameObject("Point", typeof(AntaresCurvePoint));
                    curvePoint.transform.position = hit.point;
                    // The parent is set between two InvertCurve calls, so InvertCurve decides
                    // where the new point falls in the curve's order. Keep these three lines
                    // together.
                    targetObject.InvertCurve();
                    curvePoint.transform.parent = targetObject.transform;
                    targetObject.InvertCurve();
                    EditorGUIUtility.PingObject(targetObject.gameObject);
                    // The curve object is handed to AntaresGameObjectCustom again so the mode
                    // stays on for the next click.
                    AntaresGameObjectCustom.addCurvePointsActivated = targetObject.gameObject;
                }
            }
            catch
            {
                Debug.Log("Filed to add Curve point.");
            }
        }
    }
}
