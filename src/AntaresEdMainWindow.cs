/*
 * Draws a Unity editor window with two tabs, chosen by the sidebar index that DrawUpSideBar
 * returns. The script tab lists MonoScript assets from Search, filtered by extension. Picking a
 * script shows its line count from ProcessFile and the scene GameObjects that carry that
 * MonoBehaviour type. The assets tab builds Hashtables with FindObjects so the user can mark
 * prefabs and models to pass to SaveToBundles, or browse textures in rows of five. Static fields
 * keep all of this state between OnGUI calls, and monoScriptListUpdated set to false makes the
 * next GUI pass rebuild the script and icon arrays.
 */
using UnityEditor;
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class AntaresEdMainWindow : AntaresEdWindow {
	/// <summary>
	/// Set only by CreateWindow; OnGUI skips the background and credits while it is null.
	/// </summary>
	public static AntaresEdMainWindow window;
	public AntaresEdMainWindow() : base() {}
	#region Variables
	// icon holder
	private static GUIContent[] iconHolder = null;

	// MonoScript section
	private static bool monoScriptListUpdated = false;
	/// <summary>
	/// Parallel to iconHolder: entry i of both arrays describes the same script row.
	/// </summary>
	private static MonoScript[] monoScriptHolder;
	private static MonoScript monoScriptLastSelected = null;
	private static GUIContent monoScriptLastSelectedContent = null;
	private static bool monoScriptCS = true;
	private static bool monoScriptJS = true;
	private static bool monoScriptIgnoreAntares = true;
	/// <summary>
	/// GameObjects in the open scenes that hold a component of the selected script's class; null
	/// when that class is missing or derives directly from System.Object.
	/// </summary>
	private static GameObject[] monoScriptParents;
	private static int monoScriptCurrentLineCount = 0;
	/// <summary>
	/// Shared row height for object fields and thumbnail buttons, also used by ExportedOptions.
	/// </summary>
	private static readonly int thumbsAndFilds = 25;
	#endregion
	/// <summary>
	/// Opens the window from the editor menu and sets it to repaint on mouse moves and scene
	/// changes, with a minimum size of 800 by 600.
	/// </summary>
	[MenuItem ("Antares/Open Antares Browser")]
	private static void CreateWindow () {
		AntaresEdWindow.AntInit();
		window = (AntaresEdMainWindow)GetWindow( typeof( AntaresEdMainWindow ));
		window.wantsMouseMove = true;
		window.title = Lang( "Antares Project Browser" );
		window.autoRepaintOnSceneChange = true;
		window.minSize = new Vector2( 800,600 );
		window.Show();
		window.ShowUtility();
	}
	/// <summary>
	/// Runs when the window is created or reloaded, so the base setup from AntInit runs again after
	/// scripts recompile.
	/// </summary>
	private void OnEnable() {
		thisScript = this;
		AntInit();
	}
	private void OnGUI() {
		// Nothing is drawn while scripts compile, because the types this window relies on may be
		// reloading.
		if  (EditorApplication.isCompiling==true)return;
		// Any exception from a tab is caught and logged so that one failing pass does not break
		// the window.
		try {
		// The sidebar index picks the tab: 0 is the script browser, 1 is the assets tab, and 6
		// draws nothing.
		switch (DrawUpSideBar()){
		case 0: GetObjectWithScriptTab();break;
		case 1: AssetsTab();break;
		case 6: break;
		}
		if (window!=null) {
			// A 512 by 512 rect in the bottom-right corner. For example, an 800 by 600 window
			// places it at x 288, y 88.
			Rect placementRect = new Rect( window.position.width-512, window.position.height-512, 512, 512 );
			AntaresGameObjectCustom.Routines.DrawBackground(placementRect);
			
			Rect placementCredits = new Rect(window.position.width-120,1, 100,32);
			AntaresGameObjectCustom.Routines.ShowCredits(placementCredits);
		}
		} catch (Exception e) { Debug.Log(e); }
	}
	private void GetObjectWithScriptTab() {
		int colLeftWidth = 400;
		int buttonWidth = 64;
		int objCount;
		Type typeOfObject = typeof( MonoScript );
		GUILayout.Space( 15 );
		GUILayout.BeginHorizontal();
			// Clearing the flag makes the refresh block further down run a new Search in this same
			// pass.
			if (GUILayout.Button( Lang( "Refresh" ), GUILayout.Width( buttonWidth ))){
			  // refresh mode
			  monoScriptListUpdated = false;
			}
			GUILayout.BeginHorizontal( GUILayout.Width( 128 ));
			GUILayout.Space(5);
			monoScriptCS = GUILayout.Toggle( monoScriptCS, "*.cs" );
			// GUI.changed stays true for the rest of the event once any control has changed, so
			// each check after a toggle marks the list for a rebuild.
			if (GUI.changed) monoScriptListUpdated = false;
			monoScriptJS = GUILayout.Toggle( monoScriptJS, "*.js" );
			if (GUI.changed) monoScriptListUpdated = false;
			GUILayout.Space( 15 );
			monoScriptIgnoreAntares = GUILayout.Toggle( monoScriptIgnoreAntares, Lang("Ignore Antares Scripts") );
			if (GUI.changed) monoScriptListUpdated = false;
			GUILayout.EndHorizontal();
			GUILayout.Space( 25 );
			bool grabScriptInfo = false;
			// The header field appears only after a script has been picked from the list.
			if (monoScriptLastSelected!=null) {
				GUILayout.Space( -70 );
				monoScriptLastSelected = EditorGUILayout.ObjectField( monoScriptLastSelectedContent, monoScriptLastSelected, typeOfObject, GUILayout.Width( 256 ), GUILayout.Height( 20 )) as MonoScript;
				// A script dropped into the header field is recounted at once, and grabScriptInfo
				// asks the refresh block to rebuild the scene object list for it.
				if (GUI.changed && monoScriptLastSelected != null) {
					monoScriptListUpdated = false;
					grabScriptInfo = true;
                    monoScriptCurrentLineCount = ProcessFile(AssetDatabase.GetAssetPath(monoScriptLastSelected.GetInstanceID()));
				}
				GUILayout.Label( Lang("Lines Count : ") + monoScriptCurrentLineCount );
			}
		GUILayout.EndHorizontal();
		GUILayout.Space( 5 );
		// Runs a new search, then rebuilds the icons that match the new holder array.
		if (monoScriptListUpdated==false) {
			// refresh mode
			if (monoScriptCS && monoScriptJS) {
				// test Find Both
				monoScriptHolder = Search(true,monoScriptIgnoreAntares).ToArray( typeof(MonoScript)) as MonoScript[];
			}
			else if (monoScriptCS) {
				totalLinesCount = 0;
				monoScriptHolder = Search("*.cs",monoScriptIgnoreAntares).ToArray( typeof(MonoScript)) as MonoScript[];
			}
			else if (monoScriptJS) {
				totalLinesCount = 0;
				monoScriptHolder = Search("*.js",monoScriptIgnoreAntares).ToArray( typeof(MonoScript)) as MonoScript[];
			}
			else { monoScriptHolder = null;return;}
            if (grabScriptInfo)
            {
                // Classes with no resolved type, or ones that derive straight from System.Object,
                // cannot sit on a GameObject, so no parent list is kept.
                if (monoScriptLastSelected.GetClass() == null || monoScriptLastSelected.GetClass().BaseType == typeof(System.Object))
                {
                    monoScriptParents = null;
                }
                else
                {
                    UnityEngine.Object[] objs = new UnityEngine.Object[0];
                    // Only MonoBehaviour subclasses are searched in the scene; any other class
                    // keeps the empty array and shows no parents.
                    if (monoScriptLastSelected.GetClass().IsSubclassOf(typeof(MonoBehaviour)))
                    {
                        objs = UnityEngine.Object.FindObjectsOfType(monoScriptLastSelected.GetClass());
                    }
                    int objsC = objs.Length;
                    monoScriptParents = new GameObject[objsC];
                    for (int i = 0; i < objsC; i++)
                    {
                        MonoBehaviour o = objs[i] as MonoBehaviour;
                        monoScriptParents[i] = o.gameObject;
                    }
                }
            }
			// update gui content
			monoScriptListUpdated = true;
			// update icons
			int monoScriptHolderC = monoScriptHolder.Length;
			// The array is rebuilt at the same length as monoScriptHolder, so the index i used in
			// the row loop is valid in both arrays.
			iconHolder = new GUIContent[ monoScriptHolderC ];
			for (int i = 0; i < monoScriptHolderC; i++) {
				iconHolder[i] = new GUIContent( AssetDatabase.GetCachedIcon( AssetDatabase.GetAssetPath(monoScriptHolder[i])));
			}
		}
		EditorGUILayout.BeginHorizontal();
		// left field
		scrolls[ "1-1" ] = EditorGUILayout.BeginScrollView( (Vector2)scrolls[ "1-1" ], false, false, genericEditorSkin.horizontalScrollbar, genericEditorSkin.verticalScrollbar, genericEditorSkin.box, GUILayout.Width( colLeftWidth ));
		objCount = monoScriptHolder.Length;
		Color whiteColor = GUI.color;
		for (int i = 0; i < objCount; i++) {
			EditorGUILayout.BeginHorizontal();
			// The negative space pulls the field left over the empty label area of ObjectField.
			GUILayout.Space( -80 );
			MonoScript found = EditorGUILayout.ObjectField( iconHolder[i], monoScriptHolder[i], typeOfObject, GUILayout.Height(thumbsAndFilds )) as MonoScript;
			string buttonText = Lang("search");
			// The chosen row is tinted and labelled "chosen"; GUI.color is set back to whiteColor
			// once the row ends.
			if (monoScriptLastSelected == found) {
				buttonText = Lang("chosen");
				GUI.color = colorSelected;
			}
			if (GUILayout.Button( buttonText,GUILayout.Width( buttonWidth ))) {
				// refresh mode
				monoScriptLastSelected = found;
				monoScriptLastSelectedContent = iconHolder[i];
				// When a row holds no script, the three open layout groups (the row, the left
				// scroll view and the outer horizontal) are closed before returning. Otherwise the
				// Begin and End calls would not match and Unity would report a layout error.
				if (found == null) {
					monoScriptListUpdated = false;
					EditorGUILayout.EndHorizontal();
					EditorGUILayout.EndScrollView();
					EditorGUILayout.EndHorizontal();
					return;
				}
                // The line count comes from the script's asset path and is shown beside the header
                // field on later passes.
                monoScriptCurrentLineCount = ProcessFile(AssetDatabase.GetAssetPath(monoScriptLastSelected.GetInstanceID()));
				Type foundType = found.GetClass();
				UnityEngine.Object[] objs = null;
				// Same rule as the refresh block: only MonoBehaviour subclasses are looked up, and
				// a null class gives an empty parent list.
				if (foundType != null && foundType.IsSubclassOf(typeof(MonoBehaviour))){
					objs = UnityEngine.Object.FindObjectsOfType(found.GetClass());
				}
				else {
					objs = new UnityEngine.Object[0];
				}
				int objsC = objs.Length;
				monoScriptParents = new GameObject[objsC];
				for (int j = 0; j < objsC; j++) {
					MonoBehaviour o = objs[j] as MonoBehaviour;
					monoScriptParents[j] = o.gameObject;
				}
			}
			GUI.color = whiteColor;
			EditorGUILayout.EndHorizontal();
		}
		GUILayout.Label( Lang( "Total C# lines count : " ) + totalSharpLinesCount );
		GUILayout.Label( Lang( "Total JavaScript lines count : " ) + totalJSlinesCount );
		GUILayout.Label( Lang( "Total scripts lines count : " ) + totalLinesCount );
		GUILayout.Label( Lang( "Total scripts count : " ) + monoScriptHolder.Length );
		EditorGUILayout.EndScrollView();
		// right field
		scrolls[ "1-2" ] = EditorGUILayout.BeginScrollView( (Vector2)scrolls[ "1-2" ], false, false, genericEditorSkin.horizontalScrollbar, genericEditorSkin.verticalScrollbar, genericEditorSkin.box);
		if (monoScriptParents!=null) {
			objCount = monoScriptParents.Length;
			// Pings every parent, then selects all of them in a single Selection assignment.
			if (objCount > 0 && GUILayout.Button( Lang( "Select All" ), GUILayout.Width( 80 ))) {
				UnityEngine.Object[] objsToSelect = new UnityEngine.Object[objCount];
				for (int q = 0; q < objCount; q++) {
					objsToSelect[ q ] = monoScriptParents[q];
					EditorGUIUtility.PingObject( objsToSelect[ q ] );
				}
				Selection.objects = objsToSelect;
			}
			// The same local now types the GameObject fields in the right column.
			typeOfObject = typeof( GameObject );
			for (int i = 0; i < objCount; i++) {
				// begin line
				EditorGUILayout.BeginHorizontal();
				UnityEngine.Object found = EditorGUILayout.ObjectField( monoScriptParents[i], typeOfObject, GUILayout.Height( thumbsAndFilds ), GUILayout.Width( 256 ) );
				// The thumbnail button pings its GameObject and makes it the only active
				// selection.
				if (GUILayout.Button( EditorUtility.GetMiniThumbnail(found),GUILayout.Width( thumbsAndFilds ),GUILayout.Height( thumbsAndFilds ) ) ) {
					EditorGUIUtility.PingObject( found );
					Selection.activeGameObject = found as UnityEngine.GameObject;
				}
				EditorGUILayout.EndHorizontal();
			}
		}
		EditorGUILayout.EndScrollView();
		EditorGUILayout.EndHorizontal();
	}
	#region Assets Tab
	// Variables
	public static AssetsVar assetsVar = new AssetsVar();
	#region Gui Block
	/// <summary>
	/// Draws the Export and Find Assets tab strip, then the body of the chosen tab. A second click
	/// on Find Assets while it is already chosen opens or closes its toolbar.
	/// </summary>
	private void AssetsTab() {
		GUILayout.Space( 5 );
		// tabs
		GUILayout.Box( "",GUILayout.ExpandWidth( true ), GUILayout.Height(32) );
		// The negative space moves the buttons up into the 32-pixel box drawn just before.
		GUILayout.Space( -29 );
		GUILayout.BeginHorizontal();
		GUILayout.Space( 10 );
		// button 1
		if (assetsVar.choosenTab == AssetTab.Export ) GUI.color = colorSelected;
		if (GUILayout.Button( Lang( "Export To Bundle" ), GUILayout.Width( 128 ) ) ) {
			assetsVar.choosenTab = AssetTab.Export;
		}
		GUI.color = colorGUI;
		// button 2
		if (assetsVar.choosenTab == AssetTab.FindAssets ) GUI.color = colorSelected;
		if (GUILayout.Button( Lang( "Find Assets" ), GUILayout.Width( 128 ) ) ) {
			// close or open in case if asstets already chosen
			if (assetsVar.choosenTab == AssetTab.FindAssets) {
				assetsVar.findAssetsOpen = !assetsVar.findAssetsOpen;
			} else {
				assetsVar.findAssetsOpen = true;
			}
			assetsVar.choosenTab = AssetTab.FindAssets;
		}
		GUI.color = colorGUI;
		GUILayout.EndHorizontal();
		// common options
		if (assetsVar.choosenTab == AssetTab.Export) {
			GUILayout.Space( 15 );
			GUILayout.BeginHorizontal();
			// Exports the current list of found files, using the Dependencies toggle.
			if (GUILayout.Button( "Export", GUILayout.Width( assetsVar.exportButtonWidth ) )) {
				SaveToBundles( assetsVar.filesInProject, assetsVar.collectDependencies );
			}
			int rightFieldWidth = 400;
			GUILayout.BeginHorizontal( GUILayout.Width(512));
			bool refresh = false;
            assetsVar.exportExtPrefab = GUILayout.Toggle(assetsVar.exportExtPrefab, ".prefab");
			if (GUI.changed==true) refresh = true;
			assetsVar.exportExtFBX = GUILayout.Toggle(assetsVar.exportExtFBX, ".fbx");
			if (GUI.changed==true) refresh = true;
			assetsVar.collectDependencies = GUILayout.Toggle(assetsVar.collectDependencies, "Dependencies");
			if (GUI.changed==true) refresh = true;
			// Any change to these toggles rebuilds the export list in this same pass, so the
			// counts below are already up to date.
			if (refresh == true) FillListForExport();
			GUILayout.Label( Lang( "Total Objects Found : " ) + assetsVar.totalAssObjectsCount );
			GUILayout.Label( "/" );
			GUILayout.Label( Lang( "Objects Selected : " ) + assetsVar.totalAssObjectSelected );
			GUILayout.EndHorizontal();
			GUILayout.EndHorizontal();
			GUILayout.Space( 5 );
			// content fields
			// left field
			GUILayout.BeginHorizontal();
			scrolls[ "AssetTabExportLeft" ] = DrawField( AssetExportTabLeftField, genericEditorSkin, (Vector2)scrolls[ "AssetTabExportLeft" ], GUILayout.ExpandWidth( true ));
			// right field
			scrolls[ "AssetTabExportRight" ] = DrawField( AssetExportTabRightField, genericEditorSkin, (Vector2)scrolls[ "AssetTabExportRight" ], GUILayout.Width(rightFieldWidth));
			GUILayout.EndHorizontal();
		}
		else if (assetsVar.choosenTab == AssetTab.FindAssets) {
			AssetFindAssets();
		}
	}
	#region Export
	/// <summary>
	/// Builds file patterns for the current tab and passes them to FindObjects, which returns a
	/// Hashtable and writes a count through its ref argument. On the export tab, .prefab alone
	/// gives ["*.prefab"], and enabling .fbx also adds "*.max". In texture find mode, materials are
	/// collected first; the list is then cleared and reused for the image extensions. Materials
	/// mode builds nothing.
	/// </summary>
	private void FillListForExport() {
		List<string> textures = new List<string>();
		if (assetsVar.choosenTab == AssetTab.Export) {
			if (assetsVar.exportExtPrefab == true) {
				textures.Add( "*.prefab" );
			}
			if (assetsVar.exportExtFBX == true) {
                textures.Add("*.fbx");
				textures.Add("*.max");
			}
			assetsVar.filesInProject = FindObjects( textures, ref assetsVar.totalAssObjectsCount );
			assetsVar.exportedObjectsFound = true;
		}
		else if (assetsVar.choosenTab == AssetTab.FindAssets && assetsVar.fMode == AssetsVar.FindAssetsMode.Textures) {
			textures.Add( "*.mat" );
			assetsVar.materialsInProject = FindObjects( textures, ref assetsVar.totalMaterialsCount );
			textures.Clear();
			textures.Add( "*.jpg" );
			textures.Add( "*.jpeg" );
			textures.Add( "*.psd" );
			textures.Add( "*.gif" );
			textures.Add( "*.bmp" );
			textures.Add( "*.png" );
			textures.Add( "*.tga" );
			textures.Add( "*.pict" );
			textures.Add( "*.tiff" );
			textures.Add( "*.tif" );
			textures.Add( "*.iff" );
			assetsVar.texturesInProject = FindObjects( textures, ref assetsVar.totalTexturesCount );
		}
	}
	/// <summary>
	/// Lists the items marked for saving and recounts totalAssObjectSelected from zero on each
	/// draw. The group index is passed so that ShowGUIRight skips group 0, which the left field
	/// labels "All Objects"; only the later directory groups are listed and counted.
	/// </summary>
	private void AssetExportTabRightField( params object[] obj ) {
		if (assetsVar.filesInProject == null) return;
		assetsVar.totalAssObjectSelected = 0;
		EditorGUILayout.BeginVertical();
		// The table keeps its directory list under "Keys"; each DirectoryInfo key maps to that
		// folder's List of ExportedOptions.
		List<DirectoryInfo> keys = (List<DirectoryInfo>)assetsVar.filesInProject[ "Keys" ];
		int choose = 0;
		foreach (DirectoryInfo tempDI in keys) {
			// each foldout get field
			List<ExportedOptions> fields = (List<ExportedOptions>)assetsVar.filesInProject[ tempDI ];
			int fieldsC = fields.Count;
			for (int i = 0; i < fieldsC; i++) {
				ExportedOptions tempEO = fields[ i ];
				tempEO.ShowGUIRight( choose );
			}
			choose++;
		}
		EditorGUILayout.EndVertical();
	}
	/// <summary>
	/// Draws one foldout per directory with a Select All toggle and the marking buttons for each
	/// item. The list is built on first use when filesInProject is still null.
	/// </summary>
	private void AssetExportTabLeftField( params object[] obj ) {
		if (GUILayout.Button( Lang( "Refresh" ), GUILayout.Width( assetsVar.exportButtonWidth ) )) {
			FillListForExport();
		}
		if (assetsVar.filesInProject == null) {
			FillListForExport();
		}
		EditorGUILayout.BeginVertical();
		List<DirectoryInfo> keys = (List<DirectoryInfo>)assetsVar.filesInProject[ "Keys" ];
		// "Toggles" and "Select All" are lists of bools indexed the same way as "Keys", holding
		// each group's fold state and select-all state.
		List<bool> toggles = (List<bool>)assetsVar.filesInProject[ "Toggles" ];
		List<bool> selectAll = (List<bool>)assetsVar.filesInProject[ "Select All" ];
		int curentCnt = 0;
		foreach (DirectoryInfo tempDI in keys) {
			// each foldout get field
			GUIContent tempContent = new GUIContent( tempDI.FullName, folderIcon );
			// The first key is labelled "All Objects" instead of its folder path.
			if (curentCnt == 0)
				tempContent.text = Lang( "All Objects" );
			toggles[ curentCnt ] = EditorGUILayout.Foldout( toggles[ curentCnt ], tempContent );
			// Collapsed groups still advance curentCnt, so the bool lists stay aligned with the
			// keys.
			if (toggles[ curentCnt ] == false) {
				curentCnt++;
				continue;
			}
			List<ExportedOptions> fields = (List<ExportedOptions>)assetsVar.filesInProject[ tempDI ];
			bool oldSelectAll = selectAll[ curentCnt ];
			selectAll[ curentCnt ] = GUILayout.Toggle( selectAll[ curentCnt ], Lang( "Select All" ) + "  (" + fields.Count + " " + Lang( "Objects" ) + ")" );
			int fieldsC = fields.Count;
			for (int i = 0; i < fieldsC; i++) {
				ExportedOptions tempEO = fields[ i ];
				// Only a change to Select All during this pass is copied to every item. For
				// example, turning it on sets markedToSave to true on all items in the group,
				// while later single clicks on items stay as they are.
				if (selectAll[ curentCnt ] != oldSelectAll)
					tempEO.markedToSave = selectAll[ curentCnt ];
				tempEO.ShowGUI();
			}
			curentCnt++;
		}
		EditorGUILayout.EndVertical();
	}
	#endregion

	#region Find Assets
	/// <summary>
	/// When open, draws the Textures and Materials mode toolbar and the texture total, then the
	/// field for the current mode. Materials mode draws an empty field.
	/// </summary>
	private void AssetFindAssets( params object[] obj ) {
		if (assetsVar.findAssetsOpen) {
			GUILayout.Space( 5 );
			GUILayout.Box( "",GUILayout.ExpandWidth( true ), GUILayout.Height(32) );
			GUILayout.Space( -31 );
			EditorGUILayout.BeginHorizontal();
			GUILayout.Space( 10 );
			// button textures
			if (assetsVar.fMode == AssetsVar.FindAssetsMode.Textures ) GUI.color = colorSelected;
			if (GUILayout.Button( Lang( "Textures" ), GUILayout.Width( 128 ) ) ) {
				assetsVar.fMode = AssetsVar.FindAssetsMode.Textures;
			}
			GUI.color = colorGUI;
			// button Materials
			GUI.enabled = false;
			if (assetsVar.fMode == AssetsVar.FindAssetsMode.Materials ) GUI.color = colorSelected;
			if (GUILayout.Button( Lang( "Materials" ), GUILayout.Width( 128 ) ) ) {
				assetsVar.fMode = AssetsVar.FindAssetsMode.Materials;
			}
			GUI.enabled = true;
			GUI.color = colorGUI;
			// close tab
			if (GUILayout.Button( Lang( "Close" ), GUILayout.Width( 64 ) ) ) {
				assetsVar.findAssetsOpen = false;
			}
			GUILayout.Space( 25 );
			GUILayout.Label( Lang( "Total Textures in Project : " ) + assetsVar.totalTexturesCount );
			EditorGUILayout.EndHorizontal();
		}
		switch (assetsVar.fMode) {
		case AssetsVar.FindAssetsMode.Textures:
			// textures single field
			scrolls[ "AssetTextures" ] = DrawField( AssetFindTextures, genericEditorSkin, (Vector2)scrolls[ "AssetTextures" ], GUILayout.ExpandWidth( true ));
			// Keeps the rect of the last layout element drawn, raising its width to at least 500.
			assetsVar.assetsTextureFieldRect = GUILayoutUtility.GetLastRect();
			if (assetsVar.assetsTextureFieldRect.width < 500) {
				assetsVar.assetsTextureFieldRect.width = 500;
			}
			break;
		case AssetsVar.FindAssetsMode.Materials:
			// material single field
			break;
		}
	}
	/// <summary>
	/// Draws a foldout for each texture directory and lays out its textures in rows. The texture
	/// table is built the first time it is needed.
	/// </summary>
	private void AssetFindTextures( params object[] obj ) {
		if (GUILayout.Button( Lang( "Refresh" ), GUILayout.Width( assetsVar.exportButtonWidth ) )) {
			FillListForExport();
		}
		if (assetsVar.texturesInProject == null) {
			FillListForExport();
		}
		List<DirectoryInfo> keys = (List<DirectoryInfo>)assetsVar.texturesInProject[ "Keys" ];
		List<bool> toggles = (List<bool>)assetsVar.texturesInProject[ "Toggles" ];
		int curentCnt = 0;
		EditorGUILayout.BeginVertical();
		if (keys == null) { FillListForExport(); return; }
		foreach (DirectoryInfo tempDI in keys) {
			// each foldout get field
			GUIContent tempContent = new GUIContent( tempDI.FullName, folderIcon );
			if (curentCnt == 0)
				tempContent.text = Lang( "All Objects" );
			toggles[ curentCnt ] = EditorGUILayout.Foldout( toggles[ curentCnt ], tempContent );
			if (toggles[ curentCnt ] == false) {
				curentCnt++;
				continue;
			}
			List<ExportedOptions> objects = (List<ExportedOptions>)assetsVar.texturesInProject[ tempDI ];
			DrawTexturesLine( objects, 0 );
			curentCnt++;
		}
		EditorGUILayout.EndVertical();
	}
	/// <summary>
	/// Draws the objects from currentIndex onward, five per row. For example, 12 objects from index
	/// 0 give rows of 5, 5 and 2; the inner check stops partway through the last row.
	/// </summary>
	public void DrawTexturesLine( List<ExportedOptions> objects, int currentIndex ) {
		int count = objects.Count;
		DrawSeparator();
		EditorGUILayout.BeginVertical();
			while (count > currentIndex) {
				EditorGUILayout.BeginHorizontal();
				GUILayout.Space( -50 );
				for (int j = 0; j < 5; j++) {
					if (count > currentIndex) {
						objects[ currentIndex++ ].ShowTexturesGUI();
					}
				}
				EditorGUILayout.EndHorizontal();
				EditorGUILayout.Separator();
			}
		EditorGUILayout.EndVertical();
		DrawSeparator();
	}
	#endregion
	#endregion

	#region ExportClass
	/// <summary>
	/// One asset entry shared by the export lists and the texture grid. markedToSave holds its
	/// export selection, and textureMaterals can hold material entries shown under a texture.
	/// </summary>
	public class ExportedOptions {
		public bool allTabConteined;
		public UnityEngine.Object obj;
		public GUIContent icon = new GUIContent();
		public bool selectDependencies = true;
		public string path;
		public Type type;
		public bool markedToSave;

		// textures options
		public bool underFouldoutOpen;
		public List<ExportedOptions> textureMaterals;
		/// <summary>
		/// Left-column row: "&gt;&gt;" on a marked item unmarks it and "&lt;&lt;" marks it. The
		/// marked button is tinted with colorSelected.
		/// </summary>
		internal void ShowGUI() {
			GUILayout.BeginHorizontal();
				GUILayout.Space( -60 );
				EditorGUILayout.ObjectField( this.icon, this.obj, this.type, GUILayout.Height( thumbsAndFilds ) );
				if (this.markedToSave) {
					GUI.color = colorSelected;
					if (GUILayout.Button( ">>",GUILayout.Width(32) )) {
						this.markedToSave = false;
					}
					GUI.color = colorGUI;
				}
				else {
					if (GUILayout.Button( "<<",GUILayout.Width(32) )) {
						this.markedToSave = true;
					}
				}
			GUILayout.EndHorizontal();
		}
		internal void ShowTexturesGUI() {
			int foundMaterials = 0;
			if (this.textureMaterals!=null) foundMaterials = this.textureMaterals.Count;
			EditorGUILayout.BeginVertical();
				EditorGUILayout.ObjectField( this.icon, this.obj, this.type, GUILayout.Height( thumbsAndFilds ) );
				// Uses the field just drawn as a hit area: a right-button event selects the asset,
				// and a drag starts a DragAndDrop that carries this object.
				if (GUILayoutUtility.GetLastRect().Contains( Event.current.mousePosition )) {
					if (Event.current.button == 1) {
						Selection.activeObject = this.obj;
					}
					else if (Event.current.type == EventType.MouseDrag) {
						DragAndDrop.PrepareStartDrag();
						DragAndDrop.objectReferences = new UnityEngine.Object[] { this.obj };
						DragAndDrop.StartDrag( "Dragging title" );
						Event.current.Use();
						DragAndDrop.visualMode = DragAndDropVisualMode.Move;
					}
				}
				else if (Event.current.type == EventType.DragUpdated || Event.current.type == EventType.DragPerform) {
					DragAndDrop.visualMode = DragAndDropVisualMode.Move;
					if (Event.current.type == EventType.DragPerform) {
						DragAndDrop.AcceptDrag();
					}
					Event.current.Use();
				}
				EditorGUILayout.BeginHorizontal();
				GUILayout.Space( 80 );
				// The foldout appears only when the texture has materials; underFouldoutOpen keeps
				// its last value when there are none.
				if (foundMaterials > 0)
					this.underFouldoutOpen = EditorGUILayout.Foldout( this.underFouldoutOpen, Lang("Materials") + " (" + foundMaterials + ")" );
				EditorGUILayout.EndHorizontal();
				if (this.underFouldoutOpen) {
					this.ShowMaterials( foundMaterials );
				}
			EditorGUILayout.EndVertical();
		}
		internal void ShowMaterials( int matCount ) {
			if (this.textureMaterals == null) return;
			for (int x = 0; x < matCount; x++) {
				ExportedOptions temp = this.textureMaterals[ x ];
				EditorGUILayout.ObjectField( temp.icon, temp.obj, temp.type, GUILayout.MaxWidth( 400 ) );
			}
		}
		/// <summary>
		/// Shows only marked items, each with "&lt;&lt;" to unmark it, and adds one to the shared
		/// selected count for every row shown.
		/// </summary>
		internal void ShowGUIRight() {
			if (!markedToSave) return;
			GUILayout.BeginHorizontal();
				if (GUILayout.Button( "<<",GUILayout.Width(32) )) {
					this.markedToSave = false;
				}
				GUILayout.Space( -50 );
				EditorGUILayout.ObjectField( this.icon, this.obj, this.type, GUILayout.Height( thumbsAndFilds ) );
			GUILayout.EndHorizontal();
			AntaresEdMainWindow.assetsVar.totalAssObjectSelected++;
		}
		/// <summary>
		/// Group 0 is skipped; any other group index shows the row.
		/// </summary>
		internal void ShowGUIRight( int index ) {
			if (index != 0) {
				this.ShowGUIRight();
			}
		}
	}
	#endregion

	#region AssetsVar
	/// <summary>
	/// Holds the assets tab state in the single static assetsVar, so choices and found lists last
	/// across GUI passes.
	/// </summary>
	public class AssetsVar {
		public AssetsVar() {
			assetsTextureFieldRect = new Rect();
		}
    public enum FindAssetsMode {
			Textures,
			Materials
		}


		// ui export button width
		public int exportButtonWidth = 64;
		/// <summary>
		/// Total written by FindObjects through its ref argument for the export search.
		/// </summary>
		public int totalAssObjectsCount = 0;
		/// <summary>
		/// Reset by AssetExportTabRightField and raised once for each marked row it draws.
		/// </summary>
		public int totalAssObjectSelected = 0;
		public int totalTexturesCount = 0;
		public int totalMaterialsCount = 0;
		public bool exportedObjectsFound = false;
		public AssetTab choosenTab = AssetTab.Export;
		/// <summary>
		/// Built by FillListForExport; AssetExportTabLeftField fills it again whenever it is null.
		/// </summary>
		public Hashtable filesInProject;
		public Hashtable texturesInProject;
		public Hashtable materialsInProject;
		public bool exportExtPrefab = true;
		public bool exportExtFBX = true;
		public bool collectDependencies = true;

		// assets search options
		public FindAssetsMode fMode = FindAssetsMode.Textures;
		public bool findAssetsOpen = true;
		/// <summary>
		/// Rect of the texture field from the last GUI pass, at least 500 wide.
		/// </summary>
		public Rect assetsTextureFieldRect;
	}
	#endregion
	#endregion

	public enum AssetTab {
		NONE,
		Export,
		FindAssets
	}
}
