// Stand-in for the Unity engine API (UnityEngine): immediate-mode GUI with no screen. Each control that shows
// text prints one line; input comes from the host's queue (see StandIn). Not Unity's code; written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, MouseDrag = 3, Repaint = 7, DragUpdated = 9, DragPerform = 10, Used = 12, DragExited = 15,
		mouseDown = 0, mouseUp = 1, mouseDrag = 3
	}

	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
		public Vector2 mousePosition;
		public int button;
		public void Use() { type = EventType.Used; }
	}

	public class GUIContent
	{
		public string text = "";
		public string tooltip = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public bool wordWrap;
		public GUIStyleState active = new GUIStyleState(), onActive = new GUIStyleState(), onHover = new GUIStyleState();
		public static GUIStyle none { get { return new GUIStyle(); } }
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { wordWrap = other.wordWrap; active.textColor = other.active.textColor; onActive.textColor = other.onActive.textColor; onHover.textColor = other.onHover.textColor; }
		/// <summary>
		/// Draws nothing in this stub, unlike Unity's, which paints the style into the rect.
		/// </summary>
		public void Draw(Rect position, Texture image, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { }
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle(), horizontalScrollbar = new GUIStyle(), verticalScrollbar = new GUIStyle();
	}

	public class GUILayoutOption
	{
		internal string kind;
		internal float value;
		internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
	}

	public static class GUIUtility
	{
		/// <summary>
		/// The skin number is ignored and each call gives a new skin with default styles, where
		/// Unity returns its shared built-in skin.
		/// </summary>
		public static GUISkin GetBuiltinSkin(int skin) { return new GUISkin(); }
	}

	public static class GUILayoutUtility
	{
		public static Rect GetLastRect() { return StandIn.lastRect; }
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static bool enabled = true;
		public static bool changed;

		/// <summary>
		/// The Rect is ignored: the control is not placed and GetLastRect stays unchanged, while
		/// Unity draws the button at that position.
		/// </summary>
		public static bool Button(Rect position, string text) { return StandIn.Button("Button", new GUIContent(text)); }
		public static bool Button(Rect position, GUIContent content) { return StandIn.Button("Button", content); }
		public static bool Button(Rect position, string text, GUIStyle style) { return StandIn.Button("Button", new GUIContent(text)); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return StandIn.Button("Button", content); }
		public static void Box(Rect position, string text) { StandIn.Label("Box", text, null); }
		public static void Box(Rect position, Texture image) { }
		public static void Box(Rect position, Texture image, GUIStyle style) { }
		/// <summary>
		/// Draws nothing here; in Unity this paints the texture into the rect.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
		/// <summary>
		/// Control names and keyboard focus are not tracked here; Unity records the name so that
		/// FocusControl can move focus to it.
		/// </summary>
		public static void SetNextControlName(string name) { }
		public static void FocusControl(string name) { }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption("width", width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("height", height); }
		/// <summary>
		/// Becomes a fixed width in this stub, while in Unity it only caps how wide layout may
		/// stretch the control.
		/// </summary>
		public static GUILayoutOption MaxWidth(float width) { return new GUILayoutOption("width", width); }
		/// <summary>
		/// The flag is ignored and the option changes nothing in this stub's layout, unlike Unity,
		/// where it lets a control grow or stops it from growing.
		/// </summary>
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption("expand", 0); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption("expand", 0); }

		public static void Label(string text, params GUILayoutOption[] options) { StandIn.Label("Label", text, options); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { StandIn.Label("Label", content.text, options); }
		public static void Box(string text, params GUILayoutOption[] options) { StandIn.Label("Box", text, options); }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { StandIn.Label("Box", text, options); }
		public static void Space(float pixels) { StandIn.y += pixels; }
		/// <summary>
		/// Layout groups do nothing here, so every control stacks in one top-down column, whereas
		/// Unity's horizontal groups set controls side by side.
		/// </summary>
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		/// <summary>
		/// The scroll position comes back unchanged because no scrolling happens in this stub,
		/// unlike Unity, which returns the position after the user scrolls.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		public static bool Button(string text, params GUILayoutOption[] options) { return StandIn.Button("Button", new GUIContent(text), options); }
		public static bool Button(Texture image, params GUILayoutOption[] options) { return StandIn.Button("Button", new GUIContent(image), options); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return StandIn.Button("Button", new GUIContent(text), options); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return StandIn.Button("Button", content, options); }
		public static bool RepeatButton(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return StandIn.Button("RepeatButton", content, options); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return Toggle(value, new GUIContent(text), options); }
		public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] options) { return StandIn.Field("Toggle", content, value, StandIn.ParseBool, null, options); }
		public static string TextArea(string text, params GUILayoutOption[] options) { return StandIn.Field("TextArea", null, text, s => s.Replace("\\n", "\n"), null, options); }
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options) { return TextArea(text, options); }
		public static int SelectionGrid(int selected, GUIContent[] contents, int xCount, GUIStyle style, params GUILayoutOption[] options)
		{
			string[] names = Array.ConvertAll(contents, c => c.text);
			return StandIn.Choice("SelectionGrid", null, selected, names, names, options);
		}
	}

	/// <summary>
	/// Stand-in plumbing for the host: where the printed lines go, the queued input, the plain top-down layout.
	/// A control's address is its own text or tooltip, else the text of the last label before it;
	/// "name#2" is the second control with that address in the pass.
	/// </summary>
	public static class StandIn
	{
		public static TextWriter Out = Console.Out;
		public static List<KeyValuePair<string, string>> inputs = new List<KeyValuePair<string, string>>();
		internal static Rect lastRect = new Rect(0, 0, 1, 1);
		internal static float y;
		static string lastLabel = "";
		static Dictionary<string, int> counts = new Dictionary<string, int>();
		static string address;

		public static void Print(string line) { lock (Out) Out.WriteLine(line); }

		public static void BeginPass(EventType type, Vector2 mouse)
		{
			Event.current = new Event();
			Event.current.type = type;
			Event.current.mousePosition = mouse;
			counts.Clear();
			lastLabel = "";
			y = 0;
			lastRect = new Rect(0, 0, 1, 1);
			GUI.changed = false;
			GUI.enabled = true;
			GUI.color = Color.white;
		}

		public static string Normalize(string s) { return (s ?? "").Replace('\n', ' ').Trim().TrimEnd(':').Trim(); }

		internal static void Place(GUILayoutOption[] options)
		{
			float width = 300, height = 18;
			if (options != null)
				foreach (GUILayoutOption o in options)
				{
					if (o.kind == "width") width = o.value;
					if (o.kind == "height") height = o.value;
				}
			lastRect = new Rect(0, y, width, height);
			y += height;
		}

		public static void Label(string kind, string text, GUILayoutOption[] options)
		{
			if (options != null) Place(options);
			if (string.IsNullOrEmpty(text)) return;
			lastLabel = text;
			Print("[" + kind + "] " + text.Replace('\n', ' ') + Disabled());
		}

		static string Disabled() { return GUI.enabled ? "" : " (disabled)"; }

		/// <summary>Counts the control's addresses and takes the first queued input that names it, when enabled.</summary>
		public static string Take(GUIContent content, params string[] more)
		{
			List<string> own = new List<string>();
			if (content != null)
			{
				if (Normalize(content.text) != "") own.Add(Normalize(content.text));
				if (Normalize(content.tooltip) != "") own.Add(Normalize(content.tooltip));
			}
			if (more != null) foreach (string m in more) if (Normalize(m) != "") own.Add(Normalize(m));
			if (own.Count == 0) own.Add(Normalize(lastLabel));
			address = own[0];
			string taken = null;
			foreach (string a in own)
			{
				int n = counts.ContainsKey(a) ? counts[a] + 1 : 1;
				counts[a] = n;
				if (taken != null || !GUI.enabled) continue;
				for (int i = 0; i < inputs.Count; i++)
				{
					string key = Normalize(inputs[i].Key);
					if (key == a || key == a + "#" + n)
					{
						taken = inputs[i].Value;
						inputs.RemoveAt(i);
						break;
					}
				}
			}
			return taken;
		}

		public static bool Button(string kind, GUIContent content, params GUILayoutOption[] options)
		{
			if (options != null) Place(options);
			bool clicked = Take(content) != null;
			Print("[" + kind + "] " + address + Disabled() + (GUI.color == Color.white ? "" : " (highlighted)"));
			if (clicked) GUI.changed = true;
			return clicked;
		}

		public static T Field<T>(string kind, GUIContent label, T value, Func<string, T> parse, Func<T, string> show, GUILayoutOption[] options)
		{
			if (options != null) Place(options);
			string input = Take(label);
			if (input != null)
			{
				value = parse(input);
				GUI.changed = true;
			}
			Print("[" + kind + "] " + address + " = " + (show != null ? show(value) : Show(value)) + Disabled());
			return value;
		}

		public static int Choice(string kind, GUIContent label, int selected, string[] options, string[] addresses, GUILayoutOption[] layout)
		{
			if (layout != null) Place(layout);
			string input = Take(label, addresses);
			if (input != null && Array.IndexOf(options, input) >= 0)
			{
				selected = Array.IndexOf(options, input);
				GUI.changed = true;
			}
			string shown = selected >= 0 && selected < options.Length ? options[selected] : "";
			Print("[" + kind + "] " + address + " = " + shown + Disabled());
			return selected;
		}

		public static string Show(object value)
		{
			if (value == null || (value is Object && (Object)value == null)) return "None";
			if (value is float) return ((float)value).ToString(CultureInfo.InvariantCulture);
			if (value is string) return ((string)value).Replace("\n", "\\n");
			return value is Object ? ((Object)value).name : value.ToString();
		}

		public static bool ParseBool(string s) { return s.Trim().ToLowerInvariant() == "true"; }
		public static float ParseFloat(string s) { return float.Parse(s.Trim(), CultureInfo.InvariantCulture); }
		public static Vector3 ParseVector3(string s)
		{
			string[] p = s.Split(',');
			return new Vector3(ParseFloat(p[0]), ParseFloat(p[1]), ParseFloat(p[2]));
		}
		public static Color ParseColor(string s)
		{
			string[] p = s.Split(',');
			return new Color(ParseFloat(p[0]), ParseFloat(p[1]), ParseFloat(p[2]), p.Length > 3 ? ParseFloat(p[3]) : 1f);
		}
	}
}
