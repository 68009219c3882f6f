/*
 * Draws the inspector for an AntaresAddon: a description area with a button that adds the current
 * time, and the tag list with add, delete and remove-all actions, each of which can also be
 * applied to the object's children after a dialog. Any change sets the update flag, and at the end
 * of each pass the object is marked dirty and its serialized copy is refreshed. On enable, it
 * creates the addon controller if none exists.
 */
using UnityEngine;
using System;
using UnityEditor;


[CustomEditor(typeof(AntaresAddon))]
public class AntaresAddonEditor : UnityEditor.Editor
{
    AntaresAddon targetObject;

    SerializedObject serializedObj;

    /// <summary>
    /// Holds the most recently enabled editor.
    /// </summary>
    public static AntaresAddonEditor thisScript;

    /// <summary>
    /// Kept across passes; "Untagged" means no tag has been chosen yet.
    /// </summary>
    string tagToAdd = "Untagged";

    /// <summary>
    /// Reset at the start of each pass and set by any change made during it.
    /// </summary>
    bool update;

    Color buttonColor;

    void OnEnable()
    {
        targetObject = target as AntaresAddon;
        serializedObj = new SerializedObject(target);
        thisScript = this;
        buttonColor = AntaresEdWindow.colorSelected;

        if (AntaresGameObjectCustom.addonController == null)
        {
            AntaresGameObjectCustom.InitController();
        }        
    }

    public override void OnInspectorGUI()
    {
        update = false;
        targetObject = target as AntaresAddon;

        AntaresGameObjectCustom.Routines.DrawHeader("ANTARES ADDON");
        EditorGUILayout.Separator();

        //description
        GUILayout.Label("Object Description : ");
        targetObject.descFoldout = EditorGUILayout.Foldout(targetObject.descFoldout, "");
        if (targetObject.descFoldout)
        {
            //add date
            GUI.SetNextControlName("DateButton");
            GUI.color = buttonColor;
            if(GUILayout.Button("Add Date", EditorStyles.miniButton, GUILayout.Width(64f)))
            {
                // Moves keyboard focus to the button, off the text area, before the text is
                // changed.
                GUI.FocusControl("DateButton");
                targetObject.objectDescription += "\n";
                targetObject.objectDescription += System.DateTime.Now;
                update = true;
            }

            GUI.color = Color.white;
            //to see time
            GUILayout.Label("" + System.DateTime.Now);

            EditorGUILayout.Separator();

            GUILayout.BeginHorizontal();

            GUILayout.Space(5);
            //multilined textArea
            targetObject.descriptionScroll = EditorGUILayout.BeginScrollView(targetObject.descriptionScroll, true, true, GUILayout.Height(256f));
            // The text is compared before and after the text area so that typing also sets update.
            string previousText = targetObject.objectDescription;
            GUIStyle areaStyle = new GUIStyle(EditorStyles.textField);
            areaStyle.wordWrap = true;
            targetObject.objectDescription = GUILayout.TextArea(targetObject.objectDescription, areaStyle, GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true));
            if (previousText != targetObject.objectDescription)
            {
                update = true;
            }
            EditorGUILayout.EndScrollView();

            GUILayout.EndHorizontal();
        }
        
        //multitags
        GUILayout.Label("Multitags : " + targetObject.MultitagsCount());
        targetObject.multiTagFoldout = EditorGUILayout.Foldout(targetObject.multiTagFoldout, "");
        if (targetObject.multiTagFoldout)
        {           
            DrawMultitagsFoldout();
        }

        //Update data
        if (update)
        {
            EditorUtility.SetDirty(targetObject);
            serializedObj.Update();
            serializedObj.ApplyModifiedProperties();
        }

        AntaresGameObjectCustom.Routines.DrawFooter();
    }

    private void DrawMultitagsFoldout()
    {
        // Tag editing is enabled only while this object is the active selection.
        bool selected = Selection.activeTransform == targetObject.transform;
        bool addTag = false;     

        GUI.enabled = selected;

        EditorGUILayout.BeginHorizontal();
        
        string previousTag = tagToAdd;
        tagToAdd = EditorGUILayout.TagField(tagToAdd, GUILayout.Width(128f));
        // A tag is added as soon as a different, real tag is picked in the field; there is no
        // separate add button.
        if (tagToAdd != previousTag && tagToAdd != "Untagged" && tagToAdd != "")
        {
            addTag = true;
        }

        GUI.enabled = tagToAdd != "Untagged";
        GUI.color = buttonColor;
                
        GUILayout.Label("   Select tag to add");

        if (addTag)
        {
            // The undo step is recorded before any object is changed.
            Undo.RegisterSceneUndo("Add Multitag");

            //children
            if (targetObject.transform.childCount > 0)
            {
                if (EditorUtility.DisplayDialog("Add Multitag to children ?", "If 'YES', the Multitag (" + tagToAdd + ") will be added to all childrens of this object (" + targetObject.name + ")", "YES", "NO"))
                {
                    //for all childrens
                    Transform[] childrens = targetObject.gameObject.GetComponentsInChildren<Transform>();
                    foreach (var children in childrens)
                    {
                        AntaresAddon child = children.gameObject.GetComponent<AntaresAddon>();
                        if (child == null)
                        {
                            // Children without an addon are given one so they can hold the tag.
                            child = children.gameObject.AddComponent<AntaresAddon>();
                        }
                        child.MultitagAdd(tagToAdd);                        
                    }
                }
            }

            // The target always gets the tag, whatever the answer to the dialog.
            targetObject.MultitagAdd(tagToAdd);
            update = true;
        }

        AntaresGameObjectCustom.HelpButton("Help","Add as many tags to single object, as you Wish. You can access to the multitags from AntaresAddon Component on this Game Object ");

        EditorGUILayout.EndHorizontal();

        string[] list = null;
        // When selected, the list is rebuilt and the runtime list is shown; otherwise a copy of
        // the saved array is shown.
        if (selected)
        {
            targetObject.TryToRestoreList();
            list = targetObject.GetMultitagsList();
        }
        else
        {
            list = targetObject.GetMultitagsListNoRuntime();
        }
        // list is a copy, so removing tags inside the loop does not disturb the iteration.
        int lC = list.Length;

        EditorGUILayout.Separator();

        GUI.enabled = true;
        GUI.enabled = selected;
        GUI.color = Color.white;

        for (int i = 0; i < lC; i++)
        {
            EditorGUILayout.BeginHorizontal();

            // Shows the tag name only; clicking it does nothing.
            GUILayout.Button(list[i], EditorStyles.miniButtonLeft, GUILayout.Width(128f));

            if (GUILayout.Button("Delete", EditorStyles.miniButtonRight, GUILayout.Width(64f)))
            {
                Undo.RegisterSceneUndo("Remove Multitag");
            
                //children
                if (targetObject.transform.childCount > 0)
                {
                    if (EditorUtility.DisplayDialog("Remove Multitag from children ?", "If 'YES', the Multitag (" + list[i] + ") will be removed from all childrens of this object (" + targetObject.name + ")", "YES", "NO"))
                    {
                        //for all childrens
                        Transform[] childrens = targetObject.gameObject.GetComponentsInChildren<Transform>();
                        foreach (var children in childrens)
                        {
                            AntaresAddon child = children.gameObject.GetComponent<AntaresAddon>();
                            // Only children that already have an addon are changed; this includes
                            // the target itself, and removing the tag again afterwards is a no-op.
                            if (child != null)
                            {
                                child.MultitagRemove(list[i]);
                            }
                        }
                    }
                }
                //origin
                targetObject.MultitagRemove(list[i]);
                update = true;
            }
            EditorGUILayout.EndHorizontal();
        }

        EditorGUILayout.Separator();

        GUI.enabled = lC != 0;
        // Enabled only when there are tags and the object is selected.
        GUI.enabled = GUI.enabled && selected;
        GUI.color = buttonColor;

        if (GUILayout.Button("Remove All Multitags", EditorStyles.miniButton, GUILayout.Width(128f)))
        {
            Undo.RegisterSceneUndo("Remove all Multitags");

            if (targetObject.transform.childCount > 0)
            {
                if (EditorUtility.DisplayDialog("Remove All Multitags from children ?", "If 'YES', All Multitags will be removed from all childrens of this object (" + targetObject.name + ")", "YES", "NO"))
                {
                    //for all childrens
                    Transform[] childrens = targetObject.gameObject.GetComponentsInChildren<Transform>();
                    foreach (var children in childrens)
                    {
                        AntaresAddon child = children.gameObject.GetComponent<AntaresAddon>();
                        if (child != null)
                        {
                            child.RemoveAllMultitags();
                        }
                    }                    
                }
            }
            // The target is cleared whatever the answer to the dialog.
            targetObject.RemoveAllMultitags();
            update = true;
        }
        GUI.color = Color.white;
        // Colour and enabled state are restored so that later GUI, such as the footer, draws
        // normally.
        GUI.enabled = true;
    }
}
