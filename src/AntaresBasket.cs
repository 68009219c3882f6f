/*
 * An editor window that collects project assets dropped onto it into per-kind lists (game objects,
 * scripts, prefabs, textures, materials, colors, sounds) and builds a chosen set into an
 * AssetBundle file. A row of eight tab buttons picks the list that OnGUI draws. Drops are routed
 * to a tab by the type of the first dropped object. Each list row can be removed or dragged back
 * out through a press-and-drag button. The lists are static dictionaries that map each asset to
 * its icon, so an asset is stored at most once per list. The Export tab pairs its list with a
 * main-asset flag per entry, and the flagged asset becomes the bundle's main asset.
 */
using UnityEngine;
using UnityEditor;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Basket for collecting assets and exporting them to AssetBundles
/// </summary>
public class AntaresBasket : EditorWindow
{

    /// <summary>
    /// Set by CreateWindow and used by OnGUI to refocus the window during a drag over it.
    /// </summary>
    private static AntaresBasket       window;

    /// <summary>
    /// Index of the selected tab, 0 to 7. It must match the order of buttonsContent and the cases
    /// of the OnGUI switch.
    /// </summary>
    private static int                  currentButton   = 0;
    /// <summary>
    /// Used both as the size of buttonsContent and as the column count of the selection grid, so
    /// all tabs sit in one row.
    /// </summary>
    private static int                  buttonsCount    = 8;
    /// <summary>
    /// Adds BuildAssetBundleOptions.CompleteAssets in Export when set.
    /// </summary>
    private bool                        completeAssets; //Complete assets
    /// <summary>
    /// Adds BuildAssetBundleOptions.DeterministicAssetBundle in Export when set.
    /// </summary>
    private bool                        deterministicAssetBundle=false; // Deterministic assets - same asset build = first build

    private static GUIContent[]         buttonsContent;
    private static GUIStyle             buttonsStyle;

    /// <summary>
    /// Each list maps an asset to the icon drawn beside it. Being static, the lists are shared by
    /// every instance of the window, and the dictionary keys stop duplicates.
    /// </summary>
    private static Dictionary<GameObject,Texture> listGo            = new Dictionary<GameObject,Texture>();
    private static Dictionary<GameObject,Texture> listPrefabs       = new Dictionary<GameObject,Texture>();
    private static Dictionary<Material,Texture> listMat             = new Dictionary<Material,Texture>();
    private static Dictionary<MonoScript,Texture> listScript        = new Dictionary<MonoScript, Texture>();
    private static Dictionary<Texture2D,Texture> listTexture        = new Dictionary<Texture2D,Texture>();
    /// <summary>
    /// Colors live only in the Color tab, are edited in place and are removed by index.
    /// </summary>
    private static List< Color> listColor                        = new List<Color>();
    private static Dictionary<AudioClip,Texture> listAudio          = new Dictionary<AudioClip, Texture>();
    /// <summary>
    /// listToExport and listToExportMainAsset are always added to and removed from together, so
    /// they keep the same key set. ShowExport indexes the second dictionary with keys from the
    /// first.
    /// </summary>
    private static Dictionary<UnityEngine.Object, Texture> listToExport = new Dictionary<UnityEngine.Object, Texture>();
    private static Dictionary<UnityEngine.Object, bool> listToExportMainAsset = new Dictionary<UnityEngine.Object, bool>();
    

    /// <summary>
    /// The object passed to BuildAssetBundle as the main asset. Its row must also be in
    /// listToExport before Export is allowed.
    /// </summary>
    private UnityEngine.Object          mainAsset;    // отмеченый как "главный"
    /// <summary>
    /// Overwritten with the full path returned by the save panel in Export.
    /// </summary>
    private string                      bundleName = "Enter AssetBundle name";
    /// <summary>
    /// Cleared at the start of each OnGUI. A Remove button sets it while the list is drawn, and the
    /// list's Show method removes it after the loop, so at most one entry goes per frame.
    /// </summary>
    private UnityEngine.Object          toRemove;
    /// <summary>
    /// The object the user pressed "Push &amp; Drag" on. It waits for a mouse-drag event in OnGUI
    /// to start an outgoing drag.
    /// </summary>
    private UnityEngine.Object          toDrag;
    /// <summary>
    /// The object of the row being drawn, handed to PushButton just before it is called.
    /// </summary>
    private UnityEngine.Object          toDragCandidate;
    private bool                        collectDependencies = true;
    private string                      lastSavedFolder     = "";
    private Vector2                     scrollTextures      = Vector2.zero; 

    /// <summary>
    /// Opened from the Antares menu or with Alt+B. It sets up the window and builds the tab
    /// contents and style, which OnGUI needs before it can draw the grid.
    /// </summary>
    [MenuItem("Antares/BASKET &b")] private static void    CreateWindow()
    {
        window                          = (AntaresBasket)GetWindow(typeof(AntaresBasket));
        window.wantsMouseMove           = true;
        window.title                    = "Antares BASKET";
        window.autoRepaintOnSceneChange = true;
        window.minSize                  = new Vector2(550f, 300f);
        window.Show();
        window.ShowUtility();

        // Labels are in tab order: index 0 to 7 must stay aligned with the OnGUI switch and the
        // type routing of drops.
        buttonsContent          = new GUIContent[buttonsCount];
        buttonsContent[0]       = new GUIContent("GameObject", "");
        buttonsContent[1]       = new GUIContent("Script", "");
        buttonsContent[2]       = new GUIContent("Prefab", "");
        buttonsContent[3]       = new GUIContent("Texture", "");
        buttonsContent[4]       = new GUIContent("Material", "");
        buttonsContent[5]       = new GUIContent("Color", "");
        buttonsContent[6]       = new GUIContent("Sound", "");
        buttonsContent[7]       = new GUIContent("Export", "Export to Asset Bundle");

        // A copy of the mini-button style with its text colors changed, so the shared
        // EditorStyles.miniButton is left untouched.
        buttonsStyle             = new GUIStyle(EditorStyles.miniButton);
        buttonsStyle.active.textColor = Color.white;
        buttonsStyle.onActive.textColor    = AntaresEdWindow.colorSelected;
        buttonsStyle.onHover.textColor     = AntaresEdWindow.colorSelected;
    
    }

    /// <summary>
    /// Draws the background and tabs, shows the selected list, then handles drops into the window
    /// and drags out of it. The whole body is wrapped in a try block that logs any exception
    /// instead of letting it escape the GUI pass.
    /// </summary>
    void OnGUI()
    {
        // Skips drawing entirely while scripts are compiling.
        if (EditorApplication.isCompiling) { return; }

        try
        {
            if (AntaresGameObjectCustom.Routines.imageBackground != null)
            {
                GUI.enabled                = false;
                GUIStyle gs                = GUIStyle.none;

                // Anchors a 512×512 image at the bottom-right corner. For a 550×300 window the
                // rect starts at x = 38, y = -212, so the image is clipped at the top.
                Rect imageRect=new Rect(position.width-512, position.height-512, 512, 512);
                    
                // Drawn with GUI disabled, then re-enabled, so the background is not interactive.
                gs.Draw(imageRect, AntaresGameObjectCustom.Routines.imageBackground,false,false,false,false);                
                GUI.enabled                = true;
                             
                // The credits rect sits 115 px from the right and 60 px from the bottom edge.
                AntaresGameObjectCustom.Routines.ShowCredits(new Rect(position.width-115, position.height - 45 - 15, 100, 32));
            
            }

        // When the static tab contents are unset, CreateWindow rebuilds them (and the window
        // reference) before the grid uses them.
        if (buttonsContent == null)
        {
            CreateWindow();
        }
        // Reset every pass so a stale row from the previous frame never becomes a drag source.
        toDragCandidate             = null;

        EditorGUILayout.Separator       ();
        currentButton                   = GUILayout.SelectionGrid( currentButton, buttonsContent, buttonsCount, buttonsStyle );        
        toRemove                        = null;
        
        EditorGUILayout.Separator();
        switch (currentButton)
        {
            case 0 : 
                ShowGameObjects(); 
                break;

            case 1 : 
                ShowScripts();
                break;

            case 2 :
                ShowPrefabs();
                break;

            case 3 :
                ShowTextures();
                break;

            case 4 :
                ShowMaterials();
                break;

            case 5 :
                ShowColors();
                break;

            case 6:
                ShowAudio();
                break;

            case 7:
                ShowExport();
                break;
        }

        // Link visual mode tells the editor the window accepts the drag. AcceptDrag on DragPerform
        // completes it, and focusing the window keeps it in front during the drop.
        if (Event.current.type == EventType.DragUpdated   || Event.current.type == EventType.DragPerform )
        {            
            DragAndDrop.visualMode      = DragAndDropVisualMode.Link;
            if ( Event.current.type     == EventType.DragPerform )
             {
                DragAndDrop.AcceptDrag();
             }
            window.Focus();
        }

        // Any mouse button other than the left one cancels a pending outgoing drag.
        if ( Event.current.button != 0 )
        {
            toDrag                      = null;
        }

        // A drop is processed only when at least one object is carried.
        if (Event.current.type == EventType.DragPerform && DragAndDrop.objectReferences.Length > 0)
        {            
                // If toDrag is still set, the drop is the window's own outgoing drag landing back
                // on it, so it is consumed without adding anything.
                if (toDrag)
                {
                    toDrag              = null;
                    return;
                }
        
                int cnt = 0;
                // Only the first object's type chooses the tab. Each tab's loop below then keeps
                // only objects of exactly its own type, so dropping a texture followed by a
                // material while on any tab but Export adds only the texture.
                Type t = DragAndDrop.objectReferences[0].GetType();

                // On the Export tab no rerouting happens, and every dropped object goes to the
                // export list.
                if (currentButton != 7)
                {
                    // GameObjects switch to tab 0 unless the Prefab tab is open. Both tabs reach
                    // the shared GameObject handling after the switch.
                    if ( t == typeof(GameObject) &&  currentButton != 2)
                     {
                        currentButton   = 0;
                     }
                    else  if (t == typeof(MonoScript))
                     {
                         currentButton  = 1;
                     }
                    else  if (t == typeof(Texture2D))
                     {
                         currentButton  = 3;
                     }
                    else  if (t == typeof(Material))
                     {
                         currentButton  = 4;
                     }

                    else  if (t == typeof(AudioClip))
                     {
                         currentButton  = 6;
                     }
                }

                // Number of dropped objects, reused by each loop.
                int l                           = 0;
                
                switch (currentButton)
                {
                    // Tabs 1, 3, 4 and 6 follow the same pattern: keep objects whose runtime type
                    // equals the tab's type exactly (subclasses are skipped), add the ones not
                    // already listed, and count the additions for the notification.
                    case 1:                        
                        Type typeSc = typeof(MonoScript);
                        l                       = DragAndDrop.objectReferences.Length;

                        for (int i = 0; i < l; i++)
                        {
                            if (DragAndDrop.objectReferences[i].GetType() == typeSc)
                            {
                                if (!listScript.ContainsKey((MonoScript)DragAndDrop.objectReferences[i]))
                                    {
                                        listScript.Add((MonoScript)DragAndDrop.objectReferences[i], AssetDatabase.GetCachedIcon(AssetDatabase.GetAssetPath(DragAndDrop.objectReferences[i])));
                                        cnt++;
                                    }
                            }
                        }
                        break;                    
                    case 3:
                        Type typeTexture            = typeof(Texture2D);
                        l                           = DragAndDrop.objectReferences.Length;

                        for (int i = 0; i < l; i++)
                        {
                            if (DragAndDrop.objectReferences[i].GetType() == typeTexture)
                            {
                                if (!listTexture.ContainsKey((Texture2D)DragAndDrop.objectReferences[i]))
                                    {
                                        // Textures use a mini thumbnail as their icon. The other
                                        // lists use the cached icon of the asset's path.
                                        listTexture.Add((Texture2D)DragAndDrop.objectReferences[i], EditorUtility.GetMiniThumbnail(DragAndDrop.objectReferences[i]));
                                        cnt++;
                                    }
                            }
                        }
                        break;

                    case 4:
                        Type typeMaterial           = typeof(Material);
                        l                           = DragAndDrop.objectReferences.Length;

                        for (int i = 0; i < l; i++)
                        {
                            if (DragAndDrop.objectReferences[i].GetType() == typeMaterial)
                            {
                                if (!listMat.ContainsKey((Material)DragAndDrop.objectReferences[i]))
                                   {
                                        listMat.Add((Material)DragAndDrop.objectReferences[i], AssetDatabase.GetCachedIcon(AssetDatabase.GetAssetPath(DragAndDrop.objectReferences[i])));                                           
                                        cnt++;                    
                                    }
                            }
                        }
                        break;
                    case 6:
                        Type typeSound          = typeof(AudioClip);
                        l                       = DragAndDrop.objectReferences.Length;

                        for (int i = 0; i < l; i++)
                        {
                            if (DragAndDrop.objectReferences[i].GetType() == typeSound)
                            {
                                if (!listAudio.ContainsKey((AudioClip)DragAndDrop.objectReferences[i]))
                                {
                                    listAudio.Add((AudioClip)DragAndDrop.objectReferences[i], AssetDatabase.GetCachedIcon(AssetDatabase.GetAssetPath(DragAndDrop.objectReferences[i])));
                                    cnt++;
                                }
                            }
                        }
                        break;
                    // Accepts any object type, but skips objects whose runtime type is exactly
                    // UnityEngine.Object.
                    case 7:
                        l = DragAndDrop.objectReferences.Length;

                        for (int i = 0; i < l; i++)
                        {
                            if (!listToExport.ContainsKey(DragAndDrop.objectReferences[i]))
                            {
                                if (DragAndDrop.objectReferences[i].GetType() == typeof(UnityEngine.Object))
                                    continue;

                                Texture icon = null;

                                // A failure to look up the icon is logged and the object is
                                // skipped.
                                try
                                {
                                    icon = AssetDatabase.GetCachedIcon(AssetDatabase.GetAssetPath(DragAndDrop.objectReferences[i]));
                                }
                                catch (Exception ex)
                                {
                                    Debug.Log(ex);       
                                    Debug.Log("Object : " + DragAndDrop.objectReferences[i] + " have no source");
                                    continue;
                                }

                                // Only objects that yield an icon are added, and they go into both
                                // export dictionaries at once with the main flag off.
                                if (icon)
                                {
                                    listToExport.Add(DragAndDrop.objectReferences[i], icon);                                    
                                    listToExportMainAsset.Add(DragAndDrop.objectReferences[i], false);
                                    cnt++;
                                }
                            }
                        }

                        break;
                }
                // Runs after the switch because both the GameObject and Prefab tabs fill listGo.
                if (currentButton == 0 || currentButton == 2)
                {
                    Type type                   = typeof(GameObject);
                    l                           = DragAndDrop.objectReferences.Length;

                    for (int i = 0; i < l; i++)
                    {
                        if (DragAndDrop.objectReferences[i].GetType() == type)
                        {
                            if (!listGo.ContainsKey((GameObject)DragAndDrop.objectReferences[i]))
                            {
                                listGo.Add((GameObject)DragAndDrop.objectReferences[i], AssetDatabase.GetCachedIcon(AssetDatabase.GetAssetPath(DragAndDrop.objectReferences[i])));
                                cnt++;
                                
                                // A GameObject also goes into the prefab list when it has a prefab
                                // type and its drag path contains "prefab". DragAndDrop.paths is
                                // indexed by the same i as objectReferences.
                                if (EditorUtility.GetPrefabType(DragAndDrop.objectReferences[i]) != PrefabType.None && DragAndDrop.paths.Length!=0 && DragAndDrop.paths[i].Contains("prefab"))
                                {
                                    listPrefabs.Add((GameObject)DragAndDrop.objectReferences[i], AssetDatabase.GetCachedIcon(AssetDatabase.GetAssetPath(DragAndDrop.objectReferences[i])));                                               
                                }
                            }
                        }
                    }
                }
                // Reports how many objects were newly added. Duplicates and filtered objects are
                // not counted, so the message can read 0.
                ShowNotification(new GUIContent("Received : " + cnt + " objects", AntaresGameObjectCustom.Routines.imageIconSmall));
        }

        // After PushButton has set toDrag, the next mouse-drag event starts an editor drag that
        // carries just that object. The event is then used, and toDrag is cleared so the drag
        // starts only once.
        if (Event.current.type==EventType.mouseDrag && toDrag!=null)
        {
           DragAndDrop.PrepareStartDrag(); 
           DragAndDrop.objectReferences = new UnityEngine.Object[] { toDrag };
           DragAndDrop.StartDrag("Dragging title");
           Event.current.Use();
           DragAndDrop.visualMode  = DragAndDropVisualMode.Link;
           toDrag                  = null;
        }
        
    }

        
    catch (Exception e)
    { 
        Debug.Log(e);
    }
}

    /// <summary>
    /// Draws the export controls and list. It handles the main-asset toggles and removal, and
    /// leaves the build itself to Export.
    /// </summary>
    private void ShowExport()
    {
        int l = listToExport.Count;
        // The export button is disabled and left uncolored while the list is empty.
        GUI.enabled = l > 0;

        EditorGUILayout.BeginHorizontal();

        if(GUI.enabled) 
        GUI.color = AntaresEdWindow.colorSelected;

        if (GUILayout.Button("Export selected", EditorStyles.miniButton, GUILayout.Width(128)))
        {
            // Export runs only with a main asset that is still in the export list. Otherwise a
            // notification asks for one.
            if (mainAsset == null || !listToExport.ContainsKey(mainAsset))
            {
                ShowNotification(new GUIContent("You must select Main Object", AntaresGameObjectCustom.Routines.imageIconSmall));
            }
            else
            {
                Export();
            }
        }

        GUI.enabled = true;
        GUI.color = Color.white;

        // The three toggles are read by Export when it assembles the build options.
        collectDependencies = GUILayout.Toggle(collectDependencies, new GUIContent("Collect Dependencies", "This follows all references to any assets, game objects or components and includes them in the build."));
        completeAssets      = GUILayout.Toggle(completeAssets, new GUIContent("Complete Assets", "For example if you pass a Mesh into the BuildPipeline.BuildAssetBundle function and use CompleteAssets it would also include the game object and any animation clips in the same asset. "));
        deterministicAssetBundle = GUILayout.Toggle(deterministicAssetBundle, new GUIContent("Deterministic AssetBundle", "This allows you to rebuild an asset bundle and reference assets in it directly. When rebuilding the asset bundle the objects in it are guaranteed to have the same id after rebuilding the asset bundle. Due to it being a 32 bit hash space, if you have a lot of objects in the asset bundle it will increase the potential for hash conflicts. Unity will give an error and not build the asset bundle in that case. The hash is based on the GUID of the asset and the local id of the object in the asset. DeterministicAssetBundle are also slower to load from than normal asset bundles, this is because the threaded background loading API usually expects objects to be ordered in a way that makes reading reduce seeking. With DeterministicAssetBundles that is not possible."));


        EditorGUILayout.EndHorizontal();

        EditorGUILayout.Separator();

        // Iterating a copied key array lets the loop write toggle values into
        // listToExportMainAsset without enumerating the dictionary.
        UnityEngine.Object[] tex = new UnityEngine.Object[l];

        listToExport.Keys.CopyTo(tex, 0);

        for (int i = 0; i < l; i++)
        {
            GUILayout.BeginHorizontal();

            GUILayout.Label(new GUIContent(listToExport[tex[i]]), GUILayout.Width(24), GUILayout.Height(24));
            EditorGUILayout.ObjectField(tex[i], typeof(UnityEngine.Object), GUILayout.Width(256));

            if (GUILayout.Button("Remove", EditorStyles.miniButton, GUILayout.Width(60)))
            {
                toRemove                            = tex[i];   
            }

            // mainAsset follows the row whose toggle just changed: turning a row on makes it the
            // main asset, and turning it off clears mainAsset.
            bool wasMain = listToExportMainAsset[tex[i]];
            listToExportMainAsset[tex[i]] = GUILayout.Toggle(listToExportMainAsset[tex[i]], "Main Asset");

            if (wasMain != listToExportMainAsset[tex[i]])
            {
                if (!wasMain) mainAsset = tex[i];
                else mainAsset = null;

                // Counts the rows that are marked. When more than one is marked, the code only
                // warns and leaves the extra marks as they are.
                int cnt = 0;

                for (int j = 0; j < l; j++)
                {
                    if (listToExportMainAsset[tex[j]]) cnt++;
                }

                if (cnt > 1)
                {
                    ShowNotification(new GUIContent("Only one asset must be marked as Main", AntaresGameObjectCustom.Routines.imageIconSmall));
                }
            }

            GUILayout.EndHorizontal();
        }


        // Removal happens after the loop, from both dictionaries. It clears mainAsset if the
        // removed row was the main asset.
        if (toRemove)
        {
            listToExport.Remove(toRemove);

            if (toRemove == mainAsset)
            {
                mainAsset = null;
            }
            listToExportMainAsset.Remove(toRemove);
        }

    }

    /// <summary>
    /// Asks for a target file, then builds a bundle from mainAsset plus every other export entry,
    /// using the options chosen by the toggles.
    /// </summary>
    private void Export()
    {
        string message      = "";

        // Only English and Russian get a prompt. Other languages leave the message empty.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.English:
                message = "Enter file name";
                break;
            case SystemLanguage.Russian:
                message = "Укажите имя файла для сохранения ресурсов";
                break;
        }
        // The panel opens in the last folder used, or in the project's Assets folder the first
        // time.
        string folder = lastSavedFolder;
        if (folder == "") folder = Application.dataPath;
        bundleName = EditorUtility.SaveFilePanel(message, folder, "Export", "unity3d");
        // Returns without building when the panel gives back no path.
        if (folder == "" || bundleName == "") return;
        // Remembers the chosen file's directory for the next export.
        lastSavedFolder = System.IO.Path.GetDirectoryName(bundleName);

        UnityEngine.Object[] tex_c = new UnityEngine.Object[listToExport.Count];
        // Sized Count - 1 because mainAsset, which ShowExport ensured is in the list, is left out.
        // For entries A, B (main) and C, tex_tojoin becomes [A, C].
        UnityEngine.Object[] tex_tojoin = new UnityEngine.Object[listToExport.Count - 1];
        listToExport.Keys.CopyTo(tex_c, 0);

        int j = 0;

        foreach (UnityEngine.Object o in tex_c)
        {
            if (o != mainAsset)
            {
                tex_tojoin[j++] = o;
            }
        }

        // CollectDependencies is on by default. The other flags are OR-ed in as the toggles ask.
        BuildAssetBundleOptions bo = BuildAssetBundleOptions.CollectDependencies;


        if (completeAssets)
        {
            bo |= BuildAssetBundleOptions.CompleteAssets;
        }

        if (deterministicAssetBundle)
        {
            bo |= BuildAssetBundleOptions.DeterministicAssetBundle;
        }

        if (!collectDependencies)
        {
            // The flag was set above and nothing has cleared it, so subtracting its value removes
            // exactly that bit.
            bo -= BuildAssetBundleOptions.CollectDependencies;
        }

        // BuildAssetBundle returns false on failure, which is logged and shown as a notification.
        if (!BuildPipeline.BuildAssetBundle(mainAsset, tex_tojoin, bundleName, bo))
        {
            Debug.Log("Error during Exporting : " + bundleName);
            ShowNotification(new GUIContent("Error during Exporting : " + bundleName, AntaresGameObjectCustom.Routines.imageIconSmall));
        }
        else
        {
            ShowNotification( new GUIContent ("Done", AntaresGameObjectCustom.Routines.imageIconSmall));
            // Refreshes the asset database so a bundle written inside the project shows up, then
            // tries to select it.
            AssetDatabase.Refresh();
            Selection.activeObject = EditorUtility.FindAsset(bundleName, typeof(UnityEngine.Object));
        }
        
    }
    

    /// <summary>
    /// Lists the sound clips with their icon, a Remove button and a drag button. The removal is
    /// applied after the rows are drawn so that the key array stays valid during the loop.
    /// </summary>
    private void ShowAudio()
    {
        int l                           = listAudio.Count;
        AudioClip[] tex                 = new AudioClip[l];

        listAudio.Keys                  .CopyTo(tex, 0);

        for (int i = 0; i < l; i++)
        {
            GUILayout.BeginHorizontal();

            GUILayout.Label(new GUIContent(listAudio[tex[i]]),          GUILayout.Width(24), GUILayout.Height(24));
            EditorGUILayout.ObjectField(tex[i],                         typeof(AudioClip),   GUILayout.Width(256));

            if (GUILayout.Button("Remove", EditorStyles.miniButton, GUILayout.Width(60)))
            {
                toRemove                = tex[i];                   
            }

            // Sets the row's object as the drag candidate just before PushButton reads it.
            toDragCandidate             = tex[i];
                        
            PushButton();

            GUILayout.EndHorizontal();
        }

        if (toRemove != null)
        {
            listAudio.Remove((AudioClip)toRemove);
        }
    }

    /// <summary>
    /// A plain list of colors edited in place. New entries start as opaque white.
    /// </summary>
    private void ShowColors()
    {
        if (GUILayout.Button("Add Color", EditorStyles.miniButton, GUILayout.Width(60)))
        {
            listColor.Add( new Color (1,1,1,1));
        }

        EditorGUILayout.Separator();
        int l                   = listColor.Count;
        // -1 means no Remove button was clicked this frame. Otherwise it holds the index to remove
        // once drawing is done.
        int iremove = - 1;
        
        for (int i = 0; i < l; i++)
        {
            GUILayout.BeginHorizontal();

            listColor[i] = EditorGUILayout.ColorField(listColor[i], GUILayout.Width(256));

            if (GUILayout.Button("Remove", EditorStyles.miniButton, GUILayout.Width(60)))
            {
                iremove = i;                
            }

           GUILayout.EndHorizontal();
        }

        if (iremove > -1) listColor.RemoveAt(iremove);
    }

    /// <summary>
    /// Like the other list tabs, but with 75-px thumbnails inside a scroll view whose position
    /// persists in scrollTextures between frames.
    /// </summary>
    private void ShowTextures()
    {
        int l                       = listTexture.Count;
        Texture2D[] tex             = new Texture2D [l];

        listTexture                 .Keys.CopyTo(tex, 0);

        scrollTextures              = GUILayout.BeginScrollView (scrollTextures, false, false); 
        
        for (int i = 0; i < l; i++)
        {
            GUILayout.BeginHorizontal();

            EditorGUILayout.ObjectField(tex[i], typeof(Texture2D), GUILayout.Width(75), GUILayout.Height(75));

            if (GUILayout.Button("Remove", EditorStyles.miniButton, GUILayout.Width(60)))
            {
                toRemove                = tex[i];                   
            }
            toDragCandidate             = tex[i]; 

            PushButton();

            GUILayout.EndHorizontal();
        }

        GUILayout.EndScrollView(  ) ;

        if (toRemove != null)
        {
            listTexture.Remove((Texture2D)toRemove);
        }
    }

    /// <summary>
    /// The script list, drawn and trimmed the same way as the audio list.
    /// </summary>
    private void ShowScripts()
    {
        int l                       = listScript.Count;
        MonoScript[] tex            = new MonoScript[l];
        
        listScript                  .Keys.CopyTo(tex, 0);

        for (int i = 0; i < l; i++)
        {
            GUILayout.BeginHorizontal();

            GUILayout.Label(new GUIContent(listScript[tex[i]]),         GUILayout.Width(24), GUILayout.Height(24));
            EditorGUILayout.ObjectField(tex[i],                         typeof(MonoScript),  GUILayout.Width(256));

            if (GUILayout.Button("Remove", EditorStyles.miniButton, GUILayout.Width(60)))
            {
                toRemove                = tex[i];                   
            }
            toDragCandidate             = tex[i];           
                        
            PushButton();

            GUILayout.EndHorizontal();
     }

        if (toRemove != null)
        {
            listScript.Remove((MonoScript)toRemove);
        }
    }

    /// <summary>
    /// The material list, drawn and trimmed the same way as the audio list.
    /// </summary>
    private void ShowMaterials()
    {
        int l                       = listMat.Count;
        Material[] tex              = new Material[l];

        listMat.Keys.CopyTo(tex, 0);

        for (int i = 0; i < l; i++)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label(new GUIContent(listMat[tex[i]]), GUILayout.Width(24), GUILayout.Height(24));
            EditorGUILayout.ObjectField(tex[i], typeof(Material), GUILayout.Width(256));

            if (GUILayout.Button("Remove", EditorStyles.miniButton, GUILayout.Width(60)))
            {
                toRemove                = tex[i];            
            }
            toDragCandidate             = tex[i]; 

            PushButton();

            GUILayout.EndHorizontal();
        }

        if (toRemove != null)
        {
            listMat.Remove((Material)toRemove);
        }
    }

    /// <summary>
    /// The GameObject list. Removing an entry whose asset path contains "prefab" also drops it from
    /// the prefab list, keeping the two lists consistent.
    /// </summary>
    private void ShowGameObjects()
    {
        int l           = listGo.Count;
        GameObject[] tex        = new GameObject[l];

        listGo.Keys.CopyTo(tex, 0);

        for (int i = 0; i < l; i++)
        {
            GUILayout.BeginHorizontal();

            GUILayout.Label(new GUIContent(listGo[tex[i]]),         GUILayout.Width(24), GUILayout.Height(24));
            EditorGUILayout.ObjectField(tex[i],                     typeof(GameObject),  GUILayout.Width(256));

            if (GUILayout.Button("Remove", EditorStyles.miniButton, GUILayout.Width(60)))
            {
                toRemove            = tex[i];                   
            }
            toDragCandidate         = tex[i]; 

            PushButton();

            GUILayout.EndHorizontal();
        }   

        if (toRemove != null)
        {
            listGo.Remove((GameObject)toRemove);

            if (AssetDatabase.GetAssetPath(toRemove).Contains("prefab"))
            {
                listPrefabs.Remove((GameObject)toRemove);
            }
        }
    }

    /// <summary>
    /// RepeatButton returns true for every frame the button is held. The check against mouseDrag
    /// keeps a drag frame from resetting toDrag, so the object recorded on press survives until
    /// OnGUI starts the drag.
    /// </summary>
    private void PushButton()
    {
        if (GUILayout.RepeatButton(new GUIContent("Push & Drag" , "Press and start dragging object to the target slots"), EditorStyles.miniButton, GUILayout.Width(80)) && Event.current.type != EventType.mouseDrag)
        {
            toDrag                      = toDragCandidate;
        }
    }

    /// <summary>
    /// The prefab list. Every prefab here was also added to listGo on drop, so removing one also
    /// takes it out of listGo when present.
    /// </summary>
    private void ShowPrefabs()
    {
        int l                       = listPrefabs.Count;
        GameObject[] tex            = new GameObject[l];

        listPrefabs.Keys.CopyTo(tex, 0);

        for (int i = 0; i < l; i++)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label(new GUIContent(listPrefabs[tex[i]]), GUILayout.Width(24), GUILayout.Height(24));
            EditorGUILayout.ObjectField(tex[i], typeof(GameObject), GUILayout.Width(256));

            if (GUILayout.Button("Remove", EditorStyles.miniButton, GUILayout.Width(60)))
            {
                toRemove                = tex[i];                   
            }
            toDragCandidate             = tex[i];

            PushButton();
            
            GUILayout.EndHorizontal();
        }

        if (toRemove != null)
        {
            if (listGo.ContainsKey((GameObject)toRemove)) {
                listGo.Remove((GameObject)toRemove);
            }

            listPrefabs.Remove((GameObject)toRemove);
        }
    }

}
