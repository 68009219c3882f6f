// Stand-in for the Unity editor API (UnityEditor): editors, windows, attributes, selection, assets, prefabs.
// Not Unity's code; written from its callers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class MenuItem : Attribute
	{
		public string menuItem;
		public bool validate;
		public MenuItem(string itemName) : this(itemName, false) { }
		public MenuItem(string itemName, bool isValidateFunction) { menuItem = itemName; validate = isValidateFunction; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class CustomEditor : Attribute
	{
		public Type inspectedType;
		public CustomEditor(Type inspectedType) { this.inspectedType = inspectedType; }
	}

	[Flags]
	public enum GizmoType { NotSelected = 1, SelectedOrChild = 2, Selected = 4, Active = 8, Pickable = 16 }

	[AttributeUsage(AttributeTargets.Method)]
	public class DrawGizmo : Attribute
	{
		public GizmoType drawOptions;
		public DrawGizmo(GizmoType gizmo) { drawOptions = gizmo; }
	}

	public class Editor : ScriptableObject
	{
		public Object target;
		public virtual void OnInspectorGUI() { }
	}

	public class EditorWindow : ScriptableObject
	{
		/// <summary>Stand-in plumbing: the open windows.</summary>
		public static List<EditorWindow> open = new List<EditorWindow>();
		public Rect position = new Rect(100, 100, 800, 600);
		public string title = "";
		public Vector2 minSize, maxSize;
		public bool wantsMouseMove, autoRepaintOnSceneChange;

		public static EditorWindow GetWindow(Type t)
		{
			foreach (EditorWindow w in open) if (w.GetType() == t) return w;
			return Open(t);
		}
		internal static EditorWindow Open(Type t)
		{
			EditorWindow window = (EditorWindow)CreateInstance(t);
			open.Add(window);
			Scene.SendMessage(window, "OnEnable");
			return window;
		}
		public void Close() { open.Remove(this); }
		/// <summary>
		/// Show, ShowUtility and Focus do nothing in this stub. Unity displays or focuses the
		/// window.
		/// </summary>
		public void Show() { }
		public void ShowUtility() { }
		public void Focus() { }
		public void ShowNotification(GUIContent notification) { StandIn.Print("[Notification] " + notification.text); }
	}

	public class ScriptableWizard : EditorWindow
	{
		public static ScriptableWizard DisplayWizard(string title, Type klass)
		{
			ScriptableWizard wizard = (ScriptableWizard)Open(klass);
			wizard.title = title;
			return wizard;
		}
	}

	public class SerializedObject
	{
		public SerializedObject(Object obj) { }
		/// <summary>
		/// Update and ApplyModifiedProperties do nothing in this stub, and Apply always returns
		/// true. Unity syncs the serialized properties and reports whether any changed.
		/// </summary>
		public void Update() { }
		public bool ApplyModifiedProperties() { return true; }
	}

	public static class Undo
	{
		/// <summary>
		/// Records nothing in this stub. Unity stores an undo step for the scene.
		/// </summary>
		public static void RegisterSceneUndo(string name) { }
	}

	public static class Selection
	{
		static Object[] selected = new Object[0];
		public static Object[] objects
		{
			get { return Array.FindAll(selected, o => o != null); }
			set { selected = value ?? new Object[0]; }
		}
		public static Object activeObject
		{
			get { Object[] all = objects; return all.Length > 0 ? all[0] : null; }
			set { selected = value == null ? new Object[0] : new Object[] { value }; }
		}
		public static GameObject activeGameObject { get { return activeObject as GameObject; } set { activeObject = value; } }
		public static Transform activeTransform
		{
			get { GameObject go = activeGameObject; return go != null && !go.isAsset ? go.transform : null; }
			set { activeObject = value == null ? null : value.gameObject; }
		}
		public static GameObject[] gameObjects { get { return Array.ConvertAll(Array.FindAll(objects, o => o is GameObject), o => (GameObject)o); } }
		/// <summary>Scene objects only, top level: none whose parent is selected too.</summary>
		public static Transform[] transforms
		{
			get
			{
				List<Transform> all = new List<Transform>();
				foreach (GameObject go in gameObjects) if (!go.isAsset) all.Add(go.transform);
				return all.FindAll(t => !all.Exists(p => p != t && IsAncestor(p, t))).ToArray();
			}
		}
		static bool IsAncestor(Transform p, Transform t) { for (Transform a = t.parent; a != null; a = a.parent) if (a == p) return true; return false; }
	}

	public enum DragAndDropVisualMode { None, Copy, Link, Move, Generic, Rejected }

	public static class DragAndDrop
	{
		public static Object[] objectReferences = new Object[0];
		public static string[] paths = new string[0];
		public static DragAndDropVisualMode visualMode;
		public static void AcceptDrag() { }
		public static void PrepareStartDrag() { objectReferences = new Object[0]; paths = new string[0]; }
		public static void StartDrag(string title) { }
	}

	public static class EditorPrefs
	{
		/// <summary>
		/// This stub holds only integers, kept in memory for one run. Unity's EditorPrefs persist
		/// between editor sessions and also hold floats, strings and bools.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static int GetInt(string key) { return ints.ContainsKey(key) ? ints[key] : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class EditorApplication
	{
		static Stopwatch clock = Stopwatch.StartNew();
		/// <summary>
		/// Always false in this stub. Unity reports true while scripts are compiling.
		/// </summary>
		public static bool isCompiling { get { return false; } }
		public static double timeSinceStartup { get { return clock.Elapsed.TotalSeconds; } }
	}

	public static class EditorGUIUtility
	{
		static Texture2D white = new Texture2D();
		public static Texture2D whiteTexture { get { return white; } }
		public static void PingObject(Object obj) { StandIn.Print("[Ping] " + StandIn.Show(obj)); }
	}

	public static class ObjectNames
	{
		public static string NicifyVariableName(string name)
		{
			string result = "";
			for (int i = 0; i < name.Length; i++)
			{
				if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1])) result += " ";
				result += i == 0 ? char.ToUpper(name[i]) : name[i];
			}
			return result;
		}
		public static string GetInspectorTitle(Object obj) { return NicifyVariableName(obj.GetType().Name) + (obj is MonoBehaviour ? " (Script)" : ""); }
	}

	public class AnimationClipCurveData
	{
		public AnimationCurve curve;
	}

	public static class AnimationUtility
	{
		public static AnimationClipCurveData[] GetAllCurves(AnimationClip clip)
		{
			// This stub returns at most one curve, taken from the clip's single curve field. Unity
			// returns every curve of the clip.
			if (clip.curve == null) return new AnimationClipCurveData[0];
			AnimationClipCurveData data = new AnimationClipCurveData();
			data.curve = clip.curve;
			return new AnimationClipCurveData[] { data };
		}
	}

	public class MonoScript : Object
	{
		/// <summary>The type named like the script file.</summary>
		public Type GetClass()
		{
			foreach (Assembly assembly in AssemblyLoadContext.GetLoadContext(typeof(MonoScript).Assembly).Assemblies)
			{
				Type t = assembly.GetType(name);
				if (t != null) return t;
			}
			return null;
		}
	}

	public enum PrefabType { None, Prefab, ModelPrefab, PrefabInstance, ModelPrefabInstance, MissingPrefabInstance, DisconnectedPrefabInstance, DisconnectedModelPrefabInstance }

	[Flags]
	public enum BuildAssetBundleOptions { CollectDependencies = 1 << 20, CompleteAssets = 1 << 21, DisableWriteTypeTree = 1 << 23, DeterministicAssetBundle = 1 << 28 }

	public static class BuildPipeline
	{
		/// <summary>Writes a plain text file listing the main asset, the other assets and the options.</summary>
		public static bool BuildAssetBundle(Object mainAsset, Object[] assets, string pathName, BuildAssetBundleOptions assetBundleOptions)
		{
			// This stub writes a text listing instead of an asset bundle. Unity builds a binary
			// archive of the assets.
			List<string> lines = new List<string>();
			lines.Add("main: " + AssetDatabase.GetAssetPath(mainAsset));
			if (assets != null) foreach (Object o in assets) if (o != null) lines.Add("asset: " + AssetDatabase.GetAssetPath(o));
			lines.Add("options: " + assetBundleOptions);
			try { File.WriteAllLines(pathName, lines); return true; }
			catch (Exception) { return false; }
		}
	}
}

namespace UnityEditorInternal
{
	public static class InternalEditorUtility { }
}
