/*
 * Inspector for one curve point: between the shared header and footer it shows a button that
 * selects the point's parent object.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(AntaresCurvePoint))]
public class AntaresCurvePointEditor : UnityEditor.Editor
{
    AntaresCurvePoint targetObject;

    void OnEnable()
    {
        targetObject = target as AntaresCurvePoint;
    }

    public override void OnInspectorGUI()
    {
        AntaresGameObjectCustom.Routines.DrawHeader(GUILayoutUtility.GetLastRect());
        if (GUILayout.Button("Go to the root", EditorStyles.miniButton))
        {
            // This needs the point to have a parent, since it reads parent.gameObject.
            Selection.activeGameObject = targetObject.transform.parent.gameObject;
        }
        AntaresGameObjectCustom.Routines.DrawFooter();
    }
}
