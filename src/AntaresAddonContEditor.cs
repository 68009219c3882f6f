/*
 * Draws the inspector for the addon controller object, where the user toggles freeing memory on
 * play and sets the maximum number of description lines, between the shared header and footer.
 */
using UnityEngine;
using UnityEditor;


[CustomEditor(typeof(AntaresAddonController))]
public class AntaresAddonContEditor : UnityEditor.Editor
{

    protected AntaresAddonController controller;
    public static bool tagsFoldout;

    protected SerializedObject serializedObj;

    void OnEnable()
    {
        controller = target as AntaresAddonController;
        serializedObj = new SerializedObject(target);
    }

    public override void OnInspectorGUI()
    {
        serializedObj.Update();

        AntaresGameObjectCustom.Routines.DrawHeader("DO NOT REMOVE THIS OBJECT");

        controller.freeMemoryOnPlay = GUILayout.Toggle(controller.freeMemoryOnPlay, "Free Memory on Play");

        GUILayout.BeginHorizontal();
        GUILayout.Label("Description max lines count : ");
        // Whatever integer is typed, including zero or a negative, is written straight to the
        // component on each redraw.
        controller.maxDescLinesCount = EditorGUILayout.IntField(controller.maxDescLinesCount, GUILayout.Width(64f));
        GUILayout.EndHorizontal();

        serializedObj.ApplyModifiedProperties();

        AntaresGameObjectCustom.Routines.DrawFooter();
    }
}
