/*
 * Draws the shared header of the editor window, keeps an English-to-Russian text table, and scans
 * the project's Assets folder for scripts and other assets. AntInit fills the static tables once,
 * and Lang reads them according to languageSelected. DrawUpSideBar calls AntInit and returns the
 * chosen tab for the caller to draw. The Search overloads reset the line counters, and
 * ProcessStatistic adds each file's count to them. FindObjects returns a Hashtable keyed by
 * DirectoryInfo plus the "Toggles", "Select All" and "Keys" entries, and SaveToBundles expects
 * that same shape; FindMaterialsByTexture reads AntaresEdMainWindow.assetsVar.materialsInProject,
 * so that table must be filled before textures are scanned.
 */
using UnityEngine;
using UnityEditor;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using static AntaresGameObjectCustom;

/**<summary> Class implementing Antares Editor</summary>*/ 
public class AntaresEdWindow : EditorWindow
{
	/// <summary>
	/// DrawField calls the delegate with no arguments between the start and end of its scroll view,
	/// so the delegate draws the view's contents.
	/// </summary>
	public delegate void SectorDelegate(params object[] obj);
	
	public static AntaresEdWindow thisScript;
	
	/// <summary>
	/// These counters are filled by ProcessStatistic; each per-language counter is reset by a
	/// Search call for its mask, and totalLinesCount is reset only by Search(bool, bool).
	/// </summary>
	public int totalSharpLinesCount;
	public int totalJSlinesCount;
	public int	totalLinesCount;
	
	public GUISkin	genericEditorSkin 	= GUIUtility.GetBuiltinSkin( 1 );
	
	/// <summary>
	/// Each value is the entry's position in editOptionsEng and editOptionsRus, whose index 0 is a
	/// blank entry that stands for no choice.
	/// </summary>
	private enum AntEnumEdit
	{
		Language = 1,
		Exit 	 = 2
	}
	private AntEnumEdit enumEdit;
	
	/// <summary>
	/// Index 0 or 1 here matches the value of languageSelected.
	/// </summary>
	protected string[] languages 			= new string[]{"English", "Русский"};
	/// <summary>
	/// The flag is static so that AntInit fills the tables only once; a second run would throw on
	/// the duplicate keys passed to Hashtable.Add.
	/// </summary>
	protected static bool initDone 			= false;
	/// <summary>
	/// Maps each English UI string, used as the key, to its Russian text.
	/// </summary>
	public static Hashtable textElements 	= new Hashtable();
	private static string[] editOptionsEng 	= new string[3];
	private static string[] editOptionsRus 	= new string[3];
	/// <summary>
	/// Holds scroll positions by name; DrawField returns the updated position, and callers must
	/// store it back here.
	/// </summary>
	public static Hashtable scrolls 		= new Hashtable();
	/// <summary>
	/// 0 means English and 1 means Russian; the value is kept in EditorPrefs under "Antares :
	/// Selected Language".
	/// </summary>
	protected static int languageSelected 	= 0;
	/// <summary>
	/// Captured once at static initialisation and used to restore the normal tint after a control
	/// is drawn in colorSelected.
	/// </summary>
	public static Color colorGUI 			= GUI.color;
	public static Color colorSelected 		= Color.Lerp( Color.cyan, Color.white, 0.75f );
	private int editSelectedIndex 			= 0;
	private int tabSelected		  			= 0;
	public static Texture folderIcon;
	public bool showLanguage				= false;
	
	/// <summary>
	/// The first .cs or .js icon fetched is cached, and FindObjects reuses it for every later file
	/// of that kind.
	/// </summary>
	private static Texture cSTex			= null;
	private static Texture jSTex			= null;
	/// <summary>
	/// An empty value makes SaveToBundles start its folder panel at Application.dataPath.
	/// </summary>
	private static string lastSavedFolder			= "";
		
	/// <summary>
	/// The property wraps the static table, so setting it through any window replaces the text for
	/// all of them.
	/// </summary>
	public Hashtable TextElements
	{
		get
		{
			return textElements;
		}
		set
		{
			textElements = value;
		}
	}

	public static void AntInit()
	{
		if (initDone)
			return;

		folderIcon = AssetDatabase.GetCachedIcon( "Assets/Editor" );

		editOptionsEng[0] = "";
		editOptionsEng[1] = "Language";
		editOptionsEng[2] = "Exit";
	
		editOptionsRus[0] = "";
		editOptionsRus[1] = "Язык";
		editOptionsRus[2] = "Выход";
		// The Russian menu entries pass through CheckText, which changes them in place; the table
		// entries below do not.
		editOptionsRus = CheckText( editOptionsRus );

		scrolls.Add( "1-1", new Vector2() );
		scrolls.Add( "1-2", new Vector2() );
		scrolls.Add( "AssetTabExportLeft", new Vector2() );
		scrolls.Add( "AssetTabExportRight", new Vector2() );
		scrolls.Add( "AssetTextures", new Vector2() );
		scrolls.Add( "6-1", new Vector2() );
		scrolls.Add( "6-2", new Vector2() );
		
		
		/* Fill Text	*/
		textElements.Add( "Antares Project Browser",			"Проект Антарес"					);
		textElements.Add( "Assets",							"Ассеты"							);
		textElements.Add( "All Objects",						"Все Объекты"						);
		textElements.Add( "search",							"искать"							);
		textElements.Add( "chosen",							"выбран"							);
		textElements.Add( "Close",								"Закрыть"							);
		
		textElements.Add( "Total C# lines count : ",			"Строк в C# скриптах : "			);
		textElements.Add( "Total JavaScript lines count : ",	"Строк в JavaScript скриптах : "	);
		textElements.Add( "Total scripts lines count : ",		"Всего строк в скриптах : "			);
		
		textElements.Add( "Total Objects Found : ", 			"Найдено объектов : "				);
		textElements.Add( "Total scripts count : ", 			"Всего скриптов : "					);
		textElements.Add( "Total Textures in Project : ",		"Всего Текстур в Проекте : "		);	
		
		textElements.Add( "Textures|Materials", 				"Текстуры|Материалы"				);
		textElements.Add( "Textures", 							"Текстуры"							);
		textElements.Add( "Select All", 						"Выбрать всё"						);
		textElements.Add( "Scripts", 							"Скрипты"							);
		textElements.Add( "Refresh", 							"Обновить"							);
		textElements.Add( "Reserved", 							"Резерв"							);
		
		textElements.Add( "Ignore Antares Scripts", 			"Без скриптов Антареса"				);
		textElements.Add( "Lines Count : ",					"Строк в скрипте :"					);
		
		textElements.Add( "", 									""									);
		textElements.Add( "Language", 							"Язык"								);
		textElements.Add( "Models", 							"Модели"							);
		textElements.Add( "Materials", 						"Материалы"							);
		textElements.Add( "Exit", 								"Выход"								);
		textElements.Add( "Events", 							"События"							);
		textElements.Add( "Edit", 								"Изменить"							);
		
		textElements.Add( "Export Assets",						"Экспорт"							);
		textElements.Add( "Export To Bundle", 					"Экспорт в .unity3d"				);
		
		textElements.Add( "Prefabs", 							"Префабы"							);
		textElements.Add( "Objects Selected : ", 				"Выбрано объектов : "				);
		textElements.Add( "Objects", 							"объектов"							);
		
		textElements.Add( "Find Assets", 						"Найти Ассеты"						);
		textElements.Add( "Donate", 							"Помочь Проекту"					);
		
		
		// Restores the language saved by the toggles in DrawUpSideBar.
		if (EditorPrefs.HasKey("Antares : Selected Language"))
		{
			languageSelected = EditorPrefs.GetInt("Antares : Selected Language");			
		}
		
		initDone = true;
	}

	/// <summary>
	/// Rewrites the given array in place and returns that same array. Empty strings are skipped.
	/// Every character whose code is from 192 to 255 is raised by 848, so code 200 becomes 1048;
	/// any other character is kept as it is.
	/// </summary>
	public static string [] CheckText(params string [] arr)
	{
		for (int i = 0, n = arr.Length; i < n; i++)
		{
			string str = arr[i];
			if (str.Length == 0)
				continue;
			
			string tmp = "";
			foreach (char c in str)
			{
				int c_ = System.Convert.ToInt32(c);
				if (c_ > 191 && c_ < 256)
				{
					c_ += 848;
				}
				char c_a = System.Convert.ToChar(c_);
				tmp += c_a.ToString();
			}
			
			arr[i] = tmp;
		}
		
		return arr;
	}
	
	
	/// <summary>
	/// English returns the key unchanged. Otherwise the Russian text is looked up, and a key
	/// missing from textElements yields null.
	/// </summary>
	public static string Lang(string key)
	{
		if (languageSelected == 0)
			return key;
		
		return (string) textElements[key];
	}
	
	/// <summary>
	/// Each Box is drawn first as a background strip, and the negative Space that follows pulls the
	/// next controls up over it; -1*(32-4) moves them up 28 px inside the 32 px box.
	/// </summary>
	public int DrawUpSideBar()
	{
		AntInit();
	
		GUILayout.Space( 5 );
		GUILayout.Box( "", GUILayout.ExpandWidth( true ), GUILayout.Height( 32 ) );
		GUILayout.Space( -1*(32-4) );
		
		EditorGUILayout.BeginHorizontal();
			GUILayout.Space( -32 );
			editSelectedIndex = EditorGUILayout.Popup( Lang("Edit") , editSelectedIndex, languageSelected == 0 ? editOptionsEng : editOptionsRus,
				GUILayout.Width ( 128 ), GUILayout.Height( 32 )	);
		    // Choosing Exit closes the window. Choosing Language resets the popup to its blank
		    // entry, so the same entry can be picked again to hide the row.
		    if (GUI.changed)
	        {
				switch (editSelectedIndex)
				{
					case (int) AntEnumEdit.Exit:
						this.Close();
						break;
					case (int) AntEnumEdit.Language:
						editSelectedIndex = 0;
						showLanguage = !showLanguage;
						break;
				}
	        }

			GUILayout.Space( 175 );
			// The Donate button alone is tinted, and the tint is reset before the row ends.
			GUI.color = colorSelected;
			if (GUILayout.Button( Lang("Donate") , GUILayout.Width( 128 )))
	        {
				Application.OpenURL(Routines.donationURL);
	        }			
			GUI.color = colorGUI;
		EditorGUILayout.EndHorizontal();
	
		if (showLanguage)
		{
			GUILayout.Space( -1*(32-22) );
			GUILayout.Box( "", GUILayout.ExpandWidth( true ), GUILayout.Height( 32 ) );
			GUILayout.Space( -29 );
			
			GUILayout.BeginHorizontal(  GUILayout.Width ( 128 )	);
				GUILayout.Space( 10 );
			
				// The two toggles act as radio buttons built from the current language. With
				// English active and Russian ticked, show1 is true, so languageSelected becomes 1
				// and is saved. Unticking the active language leaves both false, so neither branch
				// runs and the next frame redraws it as ticked.
				bool show0 = true;
				bool show1 = false;
				if (languageSelected == 1)
				{
					show0 = !show0;
					show1 = !show1;
				}
				
				show0 = GUILayout.Toggle( show0 , languages[0]);
				show1 = GUILayout.Toggle( show1 , languages[1]);
				if (show1 && languageSelected == 0)
				{
					show0 = false;
					languageSelected = 1;
					EditorPrefs.SetInt("Antares : Selected Language", 1);
				}
				else
				if (show0 && languageSelected == 1)
				{
					show1 = false;
					languageSelected = 0;
					EditorPrefs.SetInt("Antares : Selected Language", 0);
				}
				
				
				GUILayout.Space( 20 );
			
				if (GUILayout.Button( AntaresEdWindow.Lang("Close") ))
				{
					showLanguage = false;
				}
			
			GUILayout.EndHorizontal();
			GUILayout.Space( 12 );
		}
	
		
		GUILayout.Space( -1*(32-22) );
		GUILayout.Box( "", GUILayout.ExpandWidth( true ), GUILayout.Height( 32 ) );
		GUILayout.Space( -29 );
		
		
		// The selected tab's button is tinted, and the value returned at the end tells the caller
		// which tab to draw.
		GUILayout.BeginHorizontal();
			GUILayout.Space( 10 );
			if (tabSelected == 0)
				GUI.color = colorSelected;	
			if (GUILayout.Button( Lang("Scripts") , GUILayout.Width( 128 )))
			{
				tabSelected = 0;
			}
			GUI.color = colorGUI;
			
			if (tabSelected == 1)
				GUI.color = colorSelected;
			if (GUILayout.Button( Lang("Assets") , GUILayout.Width( 128 )))
			{
				tabSelected = 1;
			}
			GUI.color = colorGUI;
			
			// Events is drawn disabled, so this bar cannot set tabSelected to 6.
			GUI.enabled = false;

			if (tabSelected == 6)
				GUI.color = colorSelected;				
			if (GUILayout.Button( Lang("Events") , GUILayout.Width( 128 )))
			{
				tabSelected = 6;
			}
			GUI.color = colorGUI;
			
			GUI.enabled = true;
					

		GUILayout.EndHorizontal();
	
		return 	tabSelected;
	}
	
	/// <summary>
	/// prefixLength strips the path up to "Assets". For example, with a dataPath of "C:/P/Assets"
	/// (11 chars) the prefix is 5, so "C:/P/Assets/a.cs" becomes "Assets/a.cs". Unlike the
	/// two-argument overload, this one returns the results unsorted.
	/// </summary>
	public ArrayList Search( string fileMask )
	{
		ArrayList arrayList = new ArrayList();
		int prefixLength = Application.dataPath.Length - 6;
		
		System.Type tMonoScript = null;
		if (fileMask == "*.cs")
		{
			tMonoScript = typeof(MonoScript);
			totalSharpLinesCount = 0;
		}
		else
		if (fileMask == "*.js")		
		{
			tMonoScript = typeof(MonoScript);
			totalJSlinesCount = 0;
		}
		
		FileInfo[] fileInfo = new DirectoryInfo( Application.dataPath ).GetFiles(fileMask, SearchOption.AllDirectories);
		foreach (FileInfo file in fileInfo)
		{
			string path = file.ToString();
			arrayList.Add( AssetDatabase.LoadAssetAtPath( path.Remove( 0, prefixLength ), tMonoScript ) );
			ProcessStatistic(fileMask, path );
		}
		
		return arrayList;
	}
	
	/// <summary>
	/// Walks every material list named under "Keys" in materialsInProject and checks four texture
	/// slots of each material. A material is added once if it is not flagged allTabConteined and
	/// any of its slots holds this texture. Returns null, not an empty list, when nothing matches.
	/// </summary>
	List<AntaresEdMainWindow.ExportedOptions> FindMaterialsByTexture( AntaresEdMainWindow.ExportedOptions texture )
	{
		List<AntaresEdMainWindow.ExportedOptions> resultList = new List<AntaresEdMainWindow.ExportedOptions>();
	
		List<DirectoryInfo> keyList = (List<DirectoryInfo>) AntaresEdMainWindow.assetsVar.materialsInProject["Keys"];
		Texture tex = texture.obj as Texture;
	
		foreach (DirectoryInfo keyDir in keyList)
		{
			List<AntaresEdMainWindow.ExportedOptions> list = (List<AntaresEdMainWindow.ExportedOptions>) AntaresEdMainWindow.assetsVar.materialsInProject[keyDir];
			
			for (int i = 0, n = list.Count; i < n; i++)
			{
				AntaresEdMainWindow.ExportedOptions cMat = list[i];
				
				Material mat = cMat.obj as Material;
				Texture matTexture = null;
				if (mat.HasProperty("_MainTex"))
				{
					matTexture = mat.GetTexture("_MainTex");
					if (!cMat.allTabConteined)
					if (matTexture == tex)
					if (!resultList.Contains( cMat ))
					{
						resultList.Add( cMat );
					}
				}
				
				if (mat.HasProperty("_BumpMap"))
				{
					matTexture = mat.GetTexture("_BumpMap");
					if (!cMat.allTabConteined)
					if (matTexture == tex)
					if (!resultList.Contains( cMat ))
					{
						resultList.Add( cMat );
					}
				}
				
				if (mat.HasProperty("_LightMap"))
				{
					matTexture = mat.GetTexture("_LightMap");
					if (!cMat.allTabConteined)
					if (matTexture == tex)
					if (!resultList.Contains( cMat ))
					{
						resultList.Add( cMat );
					}
				}
				
				if (mat.HasProperty("_Cube"))
				{
					matTexture = mat.GetTexture("_Cube");
					if (!cMat.allTabConteined)
					if (matTexture == tex)
					if (!resultList.Contains( cMat ))
					{
						resultList.Add( cMat );
					}
				}						
			}
			
		}
		

		
		if (resultList.Count == 0)
			return null;
		
		return resultList;
	}
	
	/// <summary>
	/// Loads every file in the subfolders of Assets whose lowered extension, written as "*.ext", is
	/// in fileExtansion, so the list entries must be lower case. objectsCount counts only files
	/// that load as assets. Files lying directly in Assets itself are not listed, since only its
	/// subfolders are enumerated.
	/// </summary>
	public Hashtable FindObjects( List<string> fileExtansion, ref int objectsCount )
	{
		int prefixLength = Application.dataPath.Length + 1;
		Hashtable returnList = new Hashtable();
		
		FileInfo[] fileInfo;
		DirectoryInfo dir = new DirectoryInfo( Application.dataPath );
		DirectoryInfo[] dirArr = dir.GetDirectories("*.*", SearchOption.AllDirectories);
		ArrayList keyList = new ArrayList();
		
		System.Type typeTexture = typeof( Texture2D );
		List<AntaresEdMainWindow.ExportedOptions> allTextureOptions = new List<AntaresEdMainWindow.ExportedOptions>();
		
		objectsCount = 0;            
		foreach (DirectoryInfo di in dirArr)
		{
			fileInfo = di.GetFiles("*.*", SearchOption.TopDirectoryOnly);
			int fileCount = fileInfo.Length;
			List<AntaresEdMainWindow.ExportedOptions> curList = new List<AntaresEdMainWindow.ExportedOptions>();
			
			for (int i = 0; i < fileCount; i++)
			{
				string extName = fileInfo[i].Extension.ToLower();
				if (!fileExtansion.Contains( "*" + extName  ))
				{
					continue;
				}

				AntaresEdMainWindow.ExportedOptions asset = new AntaresEdMainWindow.ExportedOptions();
				// Removing dataPath plus its separator leaves a path relative to Assets, and
				// "Assets/" is added back for loading.
				asset.path = fileInfo[i].ToString().Remove( 0, prefixLength );
				
				asset.obj = AssetDatabase.LoadMainAssetAtPath( "Assets/" + asset.path );
				if (asset.obj != null)
				{
					objectsCount++;
					asset.type = asset.obj.GetType();
					
					switch(extName)
					{
						case ".cs":							
							if (cSTex != null)
							{
								asset.icon.image = cSTex;
								break;
							}
							
							cSTex = AssetDatabase.GetCachedIcon( "Assets/" + asset.path );
							asset.icon.image = cSTex;
							break;
						case ".js":
							if (jSTex != null)
							{
								asset.icon.image = jSTex;
								break;						
							}
							
							jSTex = AssetDatabase.GetCachedIcon( "Assets/" + asset.path );
							asset.icon.image = jSTex;
							break;
						default:
							asset.icon.image = AssetDatabase.GetCachedIcon( "Assets/" + asset.path );
							break;
					}
					
					
					// Only assets whose type is exactly Texture2D get their material list filled.
					if (asset.type == typeTexture)
					{
						asset.textureMaterals = FindMaterialsByTexture( asset );
					}
					
					curList.Add( asset );
					// Every loaded asset from every folder goes into this list, which is later
					// stored under the Assets root key as the all-objects entry.
					allTextureOptions.Add( asset );
				}

			}
			
			// Folders with no matching assets get no key.
			if (curList.Count > 0)
			{
				curList.Sort( SortFilesByName );
				returnList.Add( di, curList );
				keyList.Add( di );	
			}	
		}
		
		returnList.Add( dir, allTextureOptions );
		keyList.Add( dir );	
		
		
		
		// Keys are ordered by full path; because the root's path is a prefix of every subfolder's
		// path, the root entry sorts first.
		keyList.Sort( new UOComparerDirectoryInfo() );
		Hashtable returnListSorted 								= new Hashtable();
		// One toggle flag and one select-all flag are kept per key, in the same order as "Keys".
		List<bool> togglesList 									= new List<bool>();		
		List<bool> toggleSelectList 							= new List<bool>();
		List<DirectoryInfo> sortedKeys							= new List<DirectoryInfo>();
		
		
		foreach (DirectoryInfo di in keyList)
		{
			togglesList.Add( false );	
			toggleSelectList.Add( false );
			sortedKeys.Add( di );
			
			returnListSorted.Add( di, returnList[di] );		
		}		
		
		returnListSorted.Add( "Toggles", 	 		togglesList 		);
		returnListSorted.Add( "Select All", 		toggleSelectList 	);
		returnListSorted.Add( "Keys", 		 		sortedKeys 			);
		
		return returnListSorted;
	}
	
	/// <summary>
	/// Asks for a target folder, then builds one .unity3d bundle for each asset marked to save.
	/// collectDependencies adds CollectDependencies to CompleteAssets.
	/// </summary>
	public static void SaveToBundles( Hashtable toExport, bool collectDependencies )
	{
		string path = lastSavedFolder;
		if (lastSavedFolder == "")
		{
			path = Application.dataPath;	
		}

		string title = "";
		// For system languages other than English and Russian, the panel title stays empty.
		switch (Application.systemLanguage)
		{
			case SystemLanguage.English:
				title = "Save bundles to directory";
				break;
			case SystemLanguage.Russian:
				title = "Укажите папку для сохранения ресурсов";
				break;
		}
		
		
		path = EditorUtility.SaveFolderPanel( title, path, "" );
		// The chosen folder is remembered before the cancel check, so cancelling, which returns
		// "", sends the next panel back to dataPath.
		lastSavedFolder = path;
		if (path == "")
		{
			return;
		}
		
		int exported = 0;

		BuildAssetBundleOptions options =	BuildAssetBundleOptions.CollectDependencies |
			BuildAssetBundleOptions.CompleteAssets;
		if (!collectDependencies)
		{
			options =	BuildAssetBundleOptions.CompleteAssets;
		}			
		
		
		List<DirectoryInfo> keyList						=  (List<DirectoryInfo>) toExport["Keys"];
		
		List<AntaresEdMainWindow.ExportedOptions> exportedList	= new List<AntaresEdMainWindow.ExportedOptions>();
		List<string> exportedNames						= new List<string>();
		foreach (DirectoryInfo key in keyList)
		{
			List<AntaresEdMainWindow.ExportedOptions> list = (List<AntaresEdMainWindow.ExportedOptions>) toExport[key];
			for (int j = 0, n = list.Count; j < n; j++)
			{
				AntaresEdMainWindow.ExportedOptions tmp = list[j];
				
				// An asset appears both in its folder's list and in the root all-objects list, so
				// the Contains check keeps it from being exported twice.
				if (tmp.markedToSave)
				if (!exportedList.Contains( tmp ))
				{
					exportedList.Add( tmp );
					
					// a second asset of the same name gets a number, so it doesn't overwrite the first
					string bundleName = tmp.obj.name;
					// For example, a third asset named "Rock" finds "Rock" and "Rock 2" taken, so
					// it is saved as "Rock 3".
					for (int k = 2; exportedNames.Contains( bundleName ); k++)
					{
						bundleName = tmp.obj.name + " " + k;
					}
					exportedNames.Add( bundleName );
					
					// A failed build is logged by name, and only successful builds add to
					// exported.
					if (!BuildPipeline.BuildAssetBundle( 	
						tmp.obj ,
						null,
						path + Path.DirectorySeparatorChar + bundleName + ".unity3d" ,
						options
						))
	                {
						Debug.Log( "Error during Exporting : " + tmp.obj.name );
	                }
					else
					{
						exported++;
					}
					
				}
			}
		}

		Debug.Log("Total Objects Exported : " + exported);
	}
	
	/// <summary>
	/// A null entry compares as equal to anything; otherwise entries are ordered by the loaded
	/// object's name.
	/// </summary>
	static int SortFilesByName( AntaresEdMainWindow.ExportedOptions a, AntaresEdMainWindow.ExportedOptions b )
	{
		if (a == null || b == null)
			return 0;
		
        return string.Compare( a.obj.name, b.obj.name );
    }

	
	/// <summary>
	/// These comparers cast their arguments directly, so an element of another type throws
	/// InvalidCastException during the sort.
	/// </summary>
	public class UOComparerTextures : IComparer
	{
	    public UOComparerTextures ()
	    {
	    }
	
	    int IComparer.Compare(System.Object a, System.Object b)
	    {
		Texture    first	 = (Texture)a;
		Texture    second	 = (Texture)b;
		return string.Compare(first.name, second.name);
	    }
	}	
	
	public class UOComparer : IComparer
	{
	    public UOComparer ()
	    {
	    }
	
	    int IComparer.Compare(System.Object a, System.Object b)
	    {
		UnityEngine.Object    first     = (UnityEngine.Object)a;
		UnityEngine.Object    second = (UnityEngine.Object)b;
		return string.Compare(first.name, second.name);
	    }
	}	
	
	public class UOComparerDirectoryInfo : IComparer
	{
	    public UOComparerDirectoryInfo ()
	    {
	    }
	
	    int IComparer.Compare(System.Object a, System.Object b)
	    {
		DirectoryInfo    first     = (DirectoryInfo)a;
		DirectoryInfo    second = (DirectoryInfo)b;
		return string.Compare(first.FullName, second.FullName);
	    }
	}		
	
	
	/// <summary>
	/// When ignoreAntaresScripts is set, any file whose full path contains "Antares", with exact
	/// case and including folder names, is left out of both the results and the line counts. The
	/// results are sorted by asset name.
	/// </summary>
	public ArrayList Search(string fileMask, bool ignoreAntaresScripts)
	{
		ArrayList arrayList = new ArrayList();
		int prefixLength = Application.dataPath.Length - 6;
		
		FileInfo[] fileInfo = new DirectoryInfo( Application.dataPath ).GetFiles(fileMask, SearchOption.AllDirectories);
		
		System.Type tMonoScript = typeof(MonoScript);
		if (fileMask == "*.cs")
		{
			totalSharpLinesCount = 0;
		}
		else
		if (fileMask == "*.js")		
		{
			totalJSlinesCount = 0;
		}
		
		foreach (FileInfo file in fileInfo)
		{
			string path = file.ToString();
			if (!ignoreAntaresScripts)
			{
				arrayList.Add( AssetDatabase.LoadAssetAtPath( path.Remove( 0, prefixLength ), tMonoScript ) );	
				ProcessStatistic(fileMask, path );
			}
			else
			{
				if (!file.ToString().Contains("Antares"))
				{
					arrayList.Add( AssetDatabase.LoadAssetAtPath( path.Remove( 0, prefixLength ), tMonoScript ) );	
					ProcessStatistic(fileMask, path );
				}
			}
		}
		
		arrayList.Sort( new UOComparer() );
		return arrayList;		
	}
	
	
	/// <summary>
	/// Each sub-search resets its own per-language counter, while the grand total is reset here. C#
	/// scripts come first and JavaScript after, each group sorted separately.
	/// </summary>
	public ArrayList Search( bool findAllMonoScripts, bool ignoreAntaresScripts)
	{
		totalLinesCount = 0;
		ArrayList arrayList = Search("*.cs", ignoreAntaresScripts );
		ArrayList js = Search("*.js", ignoreAntaresScripts );
		
		for (int i = 0, n = js.Count; i < n; i++)
		{
			arrayList.Add(js[i]);
		}
		
		return arrayList;
	}
	
	
	/// <summary>
	/// Counts the lines by reading until Peek reports the end of the stream. An empty file gives 0,
	/// and a last line with no line break is still counted.
	/// </summary>
	public static int ProcessFile( string filename )
	{
		StreamReader sr = File.OpenText( filename );
		int totalLinesCount = 0;
		
		while (sr.Peek() >= 0)
		{
			sr.ReadLine();
			totalLinesCount++;
		}
	
		
		sr.Close();
		return totalLinesCount;
	}
	
	
	/// <summary>
	/// The file is read before the mask is checked, and a mask other than *.cs or *.js leaves every
	/// counter unchanged.
	/// </summary>
	private void ProcessStatistic(string fileMask, string filePath)
	{
		int tmp = ProcessFile( filePath );
		switch (fileMask)
		{
			case "*.cs":
				totalSharpLinesCount += tmp;
				break;
			case "*.js":
				totalJSlinesCount += tmp;
				break;
			default:
				return;
		}	
		
		totalLinesCount += tmp;
	}
	
	
	
	/// <summary>
	/// Adds a 7 px gap, then opens a scroll view styled with the skin's scrollbars and box. The
	/// delegate draws inside it, and the new scroll position is returned for the caller to store.
	/// </summary>
	public static Vector2 DrawField( SectorDelegate deleg, GUISkin skin, Vector2 scroll, params GUILayoutOption[] option)
	{
		GUILayout.Space( 7 );
		
		scroll 	= EditorGUILayout.BeginScrollView( scroll, false, false, skin.horizontalScrollbar,
			skin.verticalScrollbar, skin.box , option);
		deleg();
		
		EditorGUILayout.EndScrollView();
		return scroll;
	}
	
	/// <summary>
	/// Draws a 3 px full-width bar in the selection tint, then restores the normal colour.
	/// </summary>
	public void DrawSeparator()
	{
		GUI.color = colorSelected;
		GUILayout.Box( "", GUILayout.ExpandWidth( true ), GUILayout.Height( 3 ) );
		GUI.color = colorGUI;
	}

}
