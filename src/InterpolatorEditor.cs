/*
 * Custom inspector for AntaresInterpolator that lets the user pick an AnimationClip, copies the
 * clip's first curve into the component, and binds it to a field of another script. Choosing a
 * GameObject's Transform as target makes FindTarget scan every component on that object by
 * reflection for instance fields of type AntaresInterpolator; each match becomes a popup entry,
 * and the chosen entry's name is stored in fieldName. _fieldContentList holds the entries and
 * RebuildContent copies it into _fieldContent, which the popup reads, so the array must be rebuilt
 * after every list change. DrawCurve draws the curve with Handles through a temporary hidden
 * camera and opens a Handles GUI area that OnInspectorGUI closes at its end.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using UnityEditor;
using System;
using static AntaresGameObjectCustom;

/// <summary>
/// Interpolator editor.
/// </summary>
[CustomEditor (typeof (AntaresInterpolator))]
public partial class InterpolatorEditor : Editor
{
    AntaresInterpolator _targetObject;
    SerializedObject _serializableObject;
    /// <summary>
    /// Array snapshot of _fieldContentList that the popup reads; replaced on every RebuildContent.
    /// </summary>
    GUIContent[] _fieldContent;
    List<GUIContent> _fieldContentList;
    int _selectedField;
    /// <summary>
    /// Set during a GUI pass when settings change; ApplyModifiedProperties runs only when it is
    /// true.
    /// </summary>
    bool _apply;
    Camera _handleCamera;
    /// <summary>
    /// _handleRect is captured at the start of each inspector pass; _lastHandleRect keeps the last one
    /// with a usable width, for passes where layout returns a placeholder.
    /// </summary>
    Rect _handleRect;
    Rect _lastHandleRect;
    bool _handleGUIOn;
    /// <summary>
    /// True only after DrawCurve has opened a Handles GUI area this pass, telling OnInspectorGUI to
    /// close it.
    /// </summary>
    bool _handleShow;
    readonly int _curvePointsCount;
    /// <summary>
    /// Polyline of the curve plus two two-point guide lines, drawn by DrawCurve after it calls
    /// CalculateCurve.
    /// </summary>
    Vector3[] _curvePoints;
    Vector3[] _curvePointsZero;
    Vector3[] _curvePointsTime;

    //--------------------------------------------------------------------------------------------
    // system function
    //--------------------------------------------------------------------------------------------
    void OnEnable()
    {
        _targetObject = target as AntaresInterpolator;
        _serializableObject = new SerializedObject(_targetObject);

        // you use a name not in range, but still are remembered
        if (!string.IsNullOrEmpty(_targetObject.fieldName))
        {
            bool used = false;
            foreach (GUIContent item in _fieldContentList)
            {
                if (item.text == _targetObject.fieldName)
                {
                    RebuildContent();
                    used = true;
                    break;
                }
            }

            if (!used)
            {
                _fieldContentList.Clear();
                _fieldContentList.Add(new GUIContent(_targetObject.fieldName, ""));
                RebuildContent();
            }
        }
    }

    //--------------------------------------------------------------------------------------------
    // menus
    //--------------------------------------------------------------------------------------------
    [MenuItem("Antares/GameObject/Add Interpolator &i")]
    static void MenuAddInterpolator()
    {
        // Adds a further interpolator each time; the validator only checks that something is
        // selected. "&i" binds Alt+I.
        Selection.activeGameObject.AddComponent<AntaresInterpolator>();
    }

    [MenuItem("Antares/GameObject/Add Interpolator &i", true)]
    static bool ValidateMenuAddInterpolator()
    {
        return Selection.activeTransform != null;
    }

    //--------------------------------------------------------------------------------------------
    //  GUI
    //--------------------------------------------------------------------------------------------
    public override void OnInspectorGUI()
    {
        // Captured before anything is drawn here, so it marks where this inspector starts;
        // DrawCurve positions the graph from it.
        _handleRect = GUILayoutUtility.GetLastRect();
        _apply = false;
        Routines.DrawHeader("ANTARES INTERPOLATOR");
        _serializableObject.Update();

        GUILayout.BeginHorizontal();
        GUILayout.Label("Animation Clip : ");

        // The old clip is kept so the curve is replaced only when a different non-null clip is
        // chosen, taking the first curve the clip returns, or none when it has no curves yet.
        AnimationClip oldClip = _targetObject.sourceClip;
        _targetObject.sourceClip = EditorGUILayout.ObjectField(
                _targetObject.sourceClip,
                typeof(AnimationClip),
                GUILayout.Width(256)
                ) as AnimationClip;
        if (_targetObject.sourceClip != null)
        {
            if (_targetObject.sourceClip != oldClip)
            {
                _targetObject.curve = FirstCurve(_targetObject.sourceClip);
            }
        }
        GUILayout.EndHorizontal();

        // Holds the target from before this pass so a change can be detected after the object
        // field.
        Component oldTarget = _targetObject.target;
        if (_targetObject.target == null)
        {
            _targetObject.fieldName = "";
            GUI.enabled = false;
            GUILayout.Label("   Drag objects with script which need to\n interpolated value.");
            GUI.enabled = true;
        }

        // The foldout is greyed out until both a clip and a curve exist.
        GUI.enabled = _targetObject.sourceClip != null && _targetObject.curve != null;
        _handleShow = EditorGUILayout.Foldout(_handleShow, "ShowCurve");
        // Reset every pass; DrawCurve sets it again when it opens its GUI area.
        _handleGUIOn = false;
        GUI.enabled = true;
        if (_handleShow)
        {
            DrawCurve();
        }

        // Without a clip the target field is disabled, so FindTarget, which reads the clip, only
        // runs with one set.
        GUI.enabled = _targetObject.sourceClip != null;

        GUILayout.BeginHorizontal();
        GUILayout.Label("Interpolation for : ");

        _targetObject.target = EditorGUILayout.ObjectField(
                _targetObject.target,
                typeof(Component),
                GUILayout.Width(256)
                ) as Component;

        GUILayout.EndHorizontal();

        // Rescan only when the target changed to exactly a Transform, which stands for its whole
        // GameObject. FindTarget then replaces target with the last component holding a matching
        // field, so the next pass does not rescan; with no match, target stays the Transform and
        // fieldName stays empty.
        if (oldTarget != _targetObject.target)
        {
            if (_targetObject.target != null)
            {
                if (_targetObject.target.GetType() == typeof(Transform))
                {
                    _targetObject.fieldName = "";
                    _selectedField = 0;
                    _fieldContentList.Clear();
                    foreach (Component item in _targetObject.target.GetComponents<Component>())
                    {
                        FindTarget(item);
                    }
                    RebuildContent();
                }
            }
        }
        GUI.enabled = true;

        // The hint appears only when a clip is set but no matching field was found.
        if (_fieldContent == null || _fieldContent.Length == 0)
        {
            if (_targetObject.sourceClip != null)
            {
                GUI.enabled = false;
                GUILayout.Label("No field found.\n   You must have at least one field\nof type Interpolator in anyone script on your object.\n   But remember : only one script can use interpolation\nfor one GameObject.");
                GUI.enabled = true;
            }
        }
        else
        {
            GUI.enabled = false;
            GUILayout.Label("Select Interpolator variable, which you wish\nuse for interpolation");
            GUI.enabled = true;

            GUILayout.BeginHorizontal();
            GUILayout.Label("Interpolation var : ");
            int oldField = _selectedField;
            // fieldName is rewritten from the selected entry on every pass, but _apply is raised
            // only when the index changed.
            _selectedField = EditorGUILayout.Popup(_selectedField, _fieldContent, GUILayout.Width(256));
            _targetObject.fieldName = _fieldContent[_selectedField].text;
            if (oldField != _selectedField)
            {
                _apply = true;
            }
            GUILayout.EndHorizontal();
        }

        GUILayout.Space(3);
        if (GUILayout.Button("Reset All settings", EditorStyles.miniButton))
        {
            // The undo record is taken before Reset so the reset can be undone.
            Undo.RegisterSceneUndo("Reset Interpolator");
            _handleShow = false;
            _targetObject.Reset();
            _apply = true;
        }

        if (_apply)
        {
            _serializableObject.ApplyModifiedProperties();
        }

        // Negative space pulls the footer 20 px up.
        GUILayout.Space(-20);
        Routines.DrawFooter();

        // Closes the area opened by Handles.BeginGUI in DrawCurve and repaints.
        if (_handleGUIOn)
        {
            Handles.EndGUI();
            HandleUtility.Repaint();
        }
    }

    void OnSceneGUI()
    {
        // Re-reads the first curve from the clip on each scene GUI event while the object is
        // selected, so clip edits reach the component.
        if (_targetObject.sourceClip != null)
        {
            _targetObject.curve = FirstCurve(_targetObject.sourceClip);
        }
    }

    void DrawCurve()
    {
        try
        {
            // Returning here skips the BeginGUI at the end, so _handleGUIOn stays false and
            // OnInspectorGUI closes nothing.
            if (_targetObject.curve == null)
            {
                return;
            }

            // A new camera is created and destroyed on every call; HideAndDontSave keeps it out of
            // the hierarchy and scene saves, and disabling it stops it rendering on its own,
            // leaving it only as the projection for Handles.SetCamera.
            _handleCamera =
                (new GameObject("Handle Interpolator Camera", typeof(Camera))).GetComponent<Camera>();

            _handleCamera.gameObject.hideFlags = HideFlags.HideAndDontSave;
            _handleCamera.enabled = false;
            _handleCamera.isOrthoGraphic = true;
            _handleCamera.cullingMask = (int)Mathf.Pow(3, 2);

            CalculateCurve();

            Rect r = _handleRect;
            // During a Layout event GetLastRect returns a 1×1 placeholder, so the last real rect
            // stored in _lastHandleRect is used.
            if (_handleRect.width == 1.0f || _handleRect.height == 0)
            {
                r = _lastHandleRect;
            }

            // Graph starts 100 px below the captured rect, as wide as it and half as tall: width
            // 300 gives a 300×150 area.
            Rect graph = new Rect(r.x, r.y + 100, r.width, r.width * .5f);

            Handles.SetCamera(graph, _handleCamera);
            Handles.color = AntaresEdWindow.colorSelected;
            Handles.DrawLine(_curvePointsZero[0], _curvePointsZero[1]);
            Handles.DrawLine(_curvePointsTime[0], _curvePointsTime[1]);
            Handles.color = Color.Lerp(Color.cyan, Color.black, 0.35f);
            Handles.DrawAAPolyLine(_curvePoints);
            if (_handleRect.width != 1.0f)
            {
                _lastHandleRect = _handleRect;
            }
            DestroyImmediate(_handleCamera.gameObject);
        }
        catch (Exception ex)
        {
            Debug.Log("Handle Error : " + ex);
        }

        _handleGUIOn = true;
        // The area starts just under the graph: with y 20 and width 300 it begins at 20 + 100 +
        // 150 = 270 and is 180 px tall.
        Rect rect = new Rect(0, _lastHandleRect.y + 100 + _lastHandleRect.width * 0.5f, _lastHandleRect.width, 180);
        Handles.BeginGUI(rect);
    }

    void RebuildContent()
    {
        _fieldContent = new GUIContent[_fieldContentList.Count];
        _fieldContentList.CopyTo(_fieldContent);
    }

    void FindTarget(Component component)
    {
        // Reads public and non-public instance fields of the component's runtime type.
        FieldInfo[] fields =
            component.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

        // Refreshes the curve from the clip on each call; sourceClip must be set.
        _targetObject.curve = FirstCurve(_targetObject.sourceClip);

        foreach (FieldInfo field in fields)
        {
            // interpolator using
            if (field.FieldType == typeof(AntaresInterpolator))
            {
                // Fields from several components all join the list, but target ends as the last
                // component that had one.
                _targetObject.target = component;
                _apply = true;
                _fieldContentList.Add(new GUIContent(field.Name, ""));
            }
        }
    }
}
