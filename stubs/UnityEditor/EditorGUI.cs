// Stand-in for the Unity editor API (UnityEditor): editor GUI controls (printing, queued input), handles, scene view.
// Not Unity's code; written from its callers.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
	public static class EditorStyles
	{
		public static GUIStyle miniButton = new GUIStyle(), miniButtonLeft = new GUIStyle(), miniButtonMid = new GUIStyle(), miniButtonRight = new GUIStyle(), textField = new GUIStyle();
	}

	public static class EditorGUI
	{
		public static void DropShadowLabel(Rect position, string text) { StandIn.Label("DropShadowLabel", text, null); }
	}

	public static class EditorGUILayout
	{
		/// <summary>
		/// This stub lists only Unity's built-in tags. Unity's TagField also lists tags added in
		/// the project.
		/// </summary>
		static readonly string[] tags = { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController" };

		public static void Separator() { }
		/// <summary>
		/// Layout groups are no-ops in this stub. Unity arranges the controls placed between Begin
		/// and End.
		/// </summary>
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		/// <summary>
		/// Returns the scroll position unchanged in this stub. Unity's scroll view returns the
		/// position after the user scrolls.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, GUIStyle background, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		public static bool Foldout(bool foldout, string content) { return Foldout(foldout, new GUIContent(content)); }
		public static bool Foldout(bool foldout, GUIContent content) { return StandIn.Field("Foldout", content, foldout, StandIn.ParseBool, null, new GUILayoutOption[0]); }
		public static bool InspectorTitlebar(bool foldout, Object targetObj) { return StandIn.Field("InspectorTitlebar", new GUIContent(ObjectNames.GetInspectorTitle(targetObj)), foldout, StandIn.ParseBool, null, new GUILayoutOption[0]); }
		public static bool Toggle(bool value, params GUILayoutOption[] options) { return StandIn.Field("Toggle", null, value, StandIn.ParseBool, null, options); }
		public static float FloatField(float value, params GUILayoutOption[] options) { return StandIn.Field("FloatField", null, value, StandIn.ParseFloat, null, options); }
		public static int IntField(int value, params GUILayoutOption[] options) { return StandIn.Field("IntField", null, value, s => int.Parse(s.Trim()), null, options); }
		public static string TextField(string text, params GUILayoutOption[] options) { return StandIn.Field("TextField", null, text, s => s, null, options); }
		public static Color ColorField(Color value, params GUILayoutOption[] options) { return StandIn.Field("ColorField", null, value, StandIn.ParseColor, null, options); }
		public static float Slider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			return StandIn.Field("Slider", null, value, s => Mathf.Clamp(StandIn.ParseFloat(s), leftValue, rightValue), null, options);
		}
		public static Vector3 Vector3Field(string label, Vector3 value, params GUILayoutOption[] options) { return StandIn.Field("Vector3Field", new GUIContent(label), value, StandIn.ParseVector3, null, options); }

		public static Object ObjectField(Object obj, Type objType, params GUILayoutOption[] options) { return ObjectField(null, obj, objType, options); }
		public static Object ObjectField(GUIContent label, Object obj, Type objType, params GUILayoutOption[] options)
		{
			return StandIn.Field("ObjectField", label, obj, s => Resolve(s, objType), null, options);
		}
		/// <summary>An object by scene name or asset path; a GameObject given for a component gives its component of that type, as a drag does.</summary>
		static Object Resolve(string value, Type objType)
		{
			Object found = StandInEditor.Find(value);
			if (found is GameObject && typeof(Component).IsAssignableFrom(objType)) found = ((GameObject)found).GetComponent(objType);
			return found != null && objType.IsInstanceOfType(found) ? found : null;
		}

		public static Enum EnumPopup(Enum selected, params GUILayoutOption[] options)
		{
			string[] names = Enum.GetNames(selected.GetType());
			int index = StandIn.Choice("EnumPopup", null, Array.IndexOf(names, selected.ToString()), names, null, options);
			return (Enum)Enum.Parse(selected.GetType(), names[index]);
		}
		public static int Popup(int selectedIndex, GUIContent[] displayedOptions, params GUILayoutOption[] options)
		{
			return StandIn.Choice("Popup", null, selectedIndex, Array.ConvertAll(displayedOptions, c => c.text), null, options);
		}
		public static int Popup(string label, int selectedIndex, string[] displayedOptions, params GUILayoutOption[] options)
		{
			return StandIn.Choice("Popup", new GUIContent(label), selectedIndex, displayedOptions, null, options);
		}
		public static string TagField(string tag, params GUILayoutOption[] options)
		{
			return tags[StandIn.Choice("TagField", null, Array.IndexOf(tags, tag), tags, null, options)];
		}
		public static int LayerField(int layer, params GUILayoutOption[] options)
		{
			string[] names = new string[32];
			for (int i = 0; i < 32; i++) names[i] = LayerMask.LayerToName(i);
			return StandIn.Choice("LayerField", null, layer, names, null, options);
		}
	}

	public class SceneView
	{
		public static SceneView current = new SceneView();
		public Vector3 pivot;
		/// <summary>
		/// Returns true without moving the view in this stub. Unity frames the selection in the
		/// scene view.
		/// </summary>
		public bool FrameSelected() { return true; }
	}

	/// <summary>The scene view looks straight down: GUI point (x, y) is the ray from high above world (x, z = y).</summary>
	public static class HandleUtility
	{
		/// <summary>
		/// This stub assumes a view looking straight down. Unity builds the ray from the current
		/// scene camera.
		/// </summary>
		public static Ray GUIPointToWorldRay(Vector2 position) { return new Ray(new Vector3(position.x, 10000f, position.y), Vector3.down); }
		public static object RaySnap(Ray ray)
		{
			RaycastHit hit;
			if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity)) return hit;
			return null;
		}
		public static void Repaint() { }
	}

	public static class Handles
	{
		public static Color color = Color.white;
		/// <summary>
		/// SetCamera, BeginGUI and EndGUI do nothing in this stub. Unity sets the handle camera and
		/// switches to GUI space.
		/// </summary>
		public static void SetCamera(Rect position, Camera camera) { }
		public static void BeginGUI(Rect position) { }
		public static void EndGUI() { }
		/// <summary>
		/// This stub prints the line instead of drawing it in the scene view, as Unity does.
		/// </summary>
		public static void DrawLine(Vector3 p1, Vector3 p2) { StandIn.Print("[Handles.DrawLine] " + p1 + " " + p2); }
		public static void DrawAAPolyLine(params Vector3[] points) { StandIn.Print("[Handles.DrawAAPolyLine] " + points.Length + " points from " + points[0] + " to " + points[points.Length - 1]); }
	}

	/// <summary>Stand-in plumbing for the host: finding objects by scene name or asset path.</summary>
	public static class StandInEditor
	{
		public static Object Find(string value)
		{
			value = value.Trim();
			if (value.StartsWith("Assets/")) return AssetDatabase.LoadMainAssetAtPath(value);
			foreach (GameObject go in Scene.objects) if (go.name == value) return go;
			return null;
		}
	}
}
