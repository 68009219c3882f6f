// The editor host: loads the built package and does what the Unity Editor does for it (menus, inspector, scene view,
// windows, drag and drop, play button), one command at a time. Not part of the package; see README for the commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using UnityEditor;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Keeps registries built by reflection over the loaded assemblies and turns each text command into
/// the calls the editor would make on those types. The cached editors, the inspected object and the
/// awoken and started sets carry over from one command to the next, so each command's effect
/// depends on the ones run before it.
/// </summary>
public class Host
{
	/// <summary>
	/// Covers members of any access level, static or instance, so private menu methods and private
	/// fields named in "set" are found as well.
	/// </summary>
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
	readonly List<Type> types = new List<Type>();
	/// <summary>
	/// Keys are menu paths with any shortcut suffix removed by MenuPath. A later method registered
	/// under the same path replaces the earlier one; validators are stored separately under the
	/// same key.
	/// </summary>
	readonly Dictionary<string, MethodInfo> menus = new Dictionary<string, MethodInfo>();
	readonly Dictionary<string, MethodInfo> validators = new Dictionary<string, MethodInfo>();
	/// <summary>
	/// Matched on the exact component type in Editors(), so a subclass of an inspected type gets no
	/// editor from this map.
	/// </summary>
	readonly Dictionary<Type, Type> editorTypes = new Dictionary<Type, Type>();
	readonly List<MethodInfo> gizmoMethods = new List<MethodInfo>();
	/// <summary>
	/// Cleared in Editors() whenever the active selection changes, so a fresh editor is made, and
	/// gets OnEnable again, after each reselection.
	/// </summary>
	readonly Dictionary<Component, Editor> editors = new Dictionary<Component, Editor>();
	/// <summary>
	/// awoken is never cleared, so Awake runs at most once per script for the life of the host;
	/// started is cleared on each switch from edit to play, so Start runs again then.
	/// </summary>
	readonly HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();
	GameObject inspected;
	/// <summary>
	/// Captured before Project changes the working folder, so relative project paths in later
	/// commands still resolve against the folder the host was started in.
	/// </summary>
	readonly string startFolder = Directory.GetCurrentDirectory();
	/// <summary>
	/// User DLLs are loaded into this same context, and its assembly list is checked so that an
	/// assembly name already present is not loaded again.
	/// </summary>
	readonly AssemblyLoadContext context = AssemblyLoadContext.GetLoadContext(typeof(Host).Assembly);

	public Host(TextWriter output)
	{
		// Set first so that anything printed while the package loads already goes to the caller's
		// writer.
		StandIn.Out = output;
		// Loading the package by name puts it into the context before the scan below, so its
		// scripts, editors and menus are registered.
		Assembly.Load(new AssemblyName("Antares"));
		foreach (Assembly assembly in context.Assemblies)
			if (assembly.GetName().Name.StartsWith("Unity") || assembly.GetReferencedAssemblies().Any(a => a.Name == "UnityEngine"))
				AddTypes(assembly);
		// Starts in a fresh, uniquely named temporary project, so an Assets folder and a working
		// folder exist before the first command; a "project" command can switch to another folder
		// later.
		Project(Path.Combine(Path.GetTempPath(), "antares-" + Guid.NewGuid().ToString("N")));
	}

	/// <summary>Takes an assembly's scripts, editors, menu items and gizmo methods, as Unity does with a project's scripts.</summary>
	void AddTypes(Assembly assembly)
	{
		foreach (Type type in assembly.GetTypes())
		{
			types.Add(type);
			// If two editors name the same inspected type, the one found last wins.
			foreach (CustomEditor attribute in type.GetCustomAttributes(typeof(CustomEditor), false))
				editorTypes[attribute.inspectedType] = type;
			foreach (MethodInfo method in type.GetMethods(All | BindingFlags.DeclaredOnly))
			{
				foreach (MenuItem item in method.GetCustomAttributes(typeof(MenuItem), false))
					(item.validate ? validators : menus)[MenuPath(item.menuItem)] = method;
				// Gizmos() calls these methods later with a selected component as the first
				// argument.
				if (method.IsDefined(typeof(DrawGizmo), false)) gizmoMethods.Add(method);
			}
		}
	}

	/// <summary>Drops a menu item's shortcut ("Add Child &amp;c" is "Add Child").</summary>
	static string MenuPath(string item)
	{
		// Example: in "Add Child &c" the last space is at 9 and the character after it is '&', so
		// the result is "Add Child". In "Add Child" the character after the space is 'C', so the
		// text is kept. With no space, -1 fails the first test and the text is kept.
		int space = item.LastIndexOf(' ');
		return space > 0 && "%#&_".IndexOf(item[space + 1]) >= 0 ? item.Substring(0, space) : item;
	}

	static void Print(string line) { StandIn.Print(line); }

	public void RunScript(TextReader reader)
	{
		// Runs until ReadLine returns null at the end of the input; a failing line does not stop
		// the lines after it, because Run catches errors.
		for (string line = reader.ReadLine(); line != null; line = reader.ReadLine()) Run(line);
	}

	public void Run(string line)
	{
		line = line.Trim();
		// Blank lines and lines starting with # are skipped without being echoed.
		if (line == "" || line.StartsWith("#")) return;
		Print("> " + line);
		// The command is the first word. rest keeps the raw text after it, which set, select,
		// input and savepanel read directly, while args holds that text split by Split.
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		try
		{
			// Any error is printed and the script goes on with its next line.
			Execute(command, rest, Split(rest));
		}
		catch (Exception e)
		{
			// Reflection wraps exceptions thrown by invoked methods, so one level is unwrapped to
			// report the real exception.
			if (e is TargetInvocationException) e = e.InnerException;
			Print("[Error] " + e.GetType().Name + ": " + e.Message);
		}
	}

	/// <summary>
	/// Spaces separate words outside quotes. Quotes toggle quoting and are dropped, and runs of
	/// spaces give no empty words. Example: a "b c" "" gives ["a", "b c", ""], because a quote sets
	/// word to "" even if nothing follows it.
	/// </summary>
	static List<string> Split(string text)
	{
		List<string> words = new List<string>();
		string word = null;
		bool quoted = false;
		foreach (char c in text)
		{
			if (c == '"') { quoted = !quoted; word = word ?? ""; }
			else if (c == ' ' && !quoted) { if (word != null) words.Add(word); word = null; }
			else word = (word ?? "") + c;
		}
		if (word != null) words.Add(word);
		return words;
	}

	void Execute(string command, string rest, List<string> args)
	{
		switch (command)
		{
			case "project": Project(rest); break;
			case "new":
				// A first word starting with "Assets/" is looked up as a prefab and instantiated.
				// Otherwise, or if nothing is found, a new empty object is made with that word as
				// its name.
				Object prefab = args[0].StartsWith("Assets/") ? StandInEditor.Find(args[0]) : null;
				GameObject go = prefab != null ? (GameObject)EditorUtility.InstantiatePrefab(prefab) : new GameObject(args[0]);
				// The optional second word names an existing object to become the parent.
				if (args.Count > 1) go.transform.parent = Object(args[1]).transform;
				break;
			case "add": Object(args[0]).AddComponent(FindType(args[1])); break;
			// The value is cut from the raw rest after the member text, so spaces in it survive
			// without quotes. Example: "set Cube AntaresAddon.objectDescription hello world" sets
			// "hello world".
			case "set": Set(args[0], args[1], rest.Substring(rest.IndexOf(args[1]) + args[1].Length).Trim().Trim('"')); break;
			// An empty rest clears the selection; otherwise it is read as comma-separated names,
			// each of which must name an existing object.
			case "select": Selection.objects = rest == "" ? new Object[0] : rest.Split(',').Select(n => (Object)Object(n.Trim())).ToArray(); break;
			case "menu": Menu(rest); break;
			case "input":
				// Splits at the first '='. A line with no '=' fails inside Substring, and Run
				// prints the error.
				int eq = rest.IndexOf('=');
				StandIn.inputs.Add(new KeyValuePair<string, string>(rest.Substring(0, eq), rest.Substring(eq + 1)));
				break;
			// Queued for the next dialog. Any word other than "yes", in any letter case, counts as
			// no.
			case "dialog": EditorUtility.dialogAnswers.Enqueue(rest.ToLowerInvariant() == "yes"); break;
			case "savepanel": EditorUtility.panelAnswers.Enqueue(rest); break;
			case "inspect": Inspect(); break;
			// The two numbers become the mouse position of a MouseDown pass.
			case "scene": Scene(StandIn.ParseFloat(args[0]), StandIn.ParseFloat(args[1])); break;
			case "gizmos": Gizmos(); break;
			case "window": Window(args[0], EventType.Repaint); break;
			case "drop": Drop(args[0], args.Skip(1)); break;
			case "update": Frame(false); break;
			case "play": Frame(true); break;
			case "tree":
				// Only objects without a parent start a walk; Tree prints their children.
				foreach (GameObject root in UnityEngine.Scene.objects.ToArray()) if (root.transform.parent == null) Tree(root.transform, "");
				break;
			default: throw new ArgumentException("unknown command " + command);
		}
	}

	void Project(string dir)
	{
		// A relative folder is resolved against the start folder; an absolute one is kept as it
		// is.
		dir = Path.GetFullPath(dir, startFolder);
		Directory.CreateDirectory(Path.Combine(dir, "Assets"));
		Application.dataPath = Path.Combine(dir, "Assets");
		// Making the project the working folder lets relative asset paths resolve inside it.
		Directory.SetCurrentDirectory(dir);
		// the user's own scripts, built into assemblies anywhere under Assets, once each
		foreach (string dll in Directory.GetFiles(Application.dataPath, "*.dll", SearchOption.AllDirectories))
			if (!context.Assemblies.Any(a => a.GetName().Name == Path.GetFileNameWithoutExtension(dll)))
				AddTypes(context.LoadFromAssemblyPath(dll));
	}

	GameObject Object(string name)
	{
		// The name must resolve to a GameObject; a name that resolves to any other kind of object
		// fails too.
		GameObject go = StandInEditor.Find(name) as GameObject;
		if (go == null) throw new ArgumentException("no object " + name);
		return go;
	}

	Type FindType(string name)
	{
		// Matches on the short name only, among types with no namespace or in UnityEngine; the
		// first registered type wins.
		Type type = types.FirstOrDefault(t => t.Name == name && (t.Namespace == null || t.Namespace == "UnityEngine"));
		if (type == null) throw new ArgumentException("no type " + name);
		return type;
	}

	Component Component(GameObject go, string typeName)
	{
		Component c = go.GetComponent(FindType(typeName));
		if (c == null) throw new ArgumentException(go.name + " has no " + typeName);
		return c;
	}

	void Set(string name, string member, string value)
	{
		// Example: "AI_Range.showRings" splits at its last dot into the component type AI_Range
		// and the member showRings.
		int dot = member.LastIndexOf('.');
		Component target = Component(Object(name), member.Substring(0, dot));
		string memberName = member.Substring(dot + 1);
		// A field is preferred over a property with the same name.
		FieldInfo field = target.GetType().GetField(memberName, All);
		PropertyInfo property = target.GetType().GetProperty(memberName, All);
		if (field == null && property == null) throw new ArgumentException("no member " + member);
		Type type = field != null ? field.FieldType : property.PropertyType;
		object parsed;
		if (type == typeof(string)) parsed = value;
		else if (type == typeof(bool)) parsed = StandIn.ParseBool(value);
		else if (type == typeof(int)) parsed = int.Parse(value);
		else if (type == typeof(float)) parsed = StandIn.ParseFloat(value);
		else if (type == typeof(Vector3)) parsed = StandIn.ParseVector3(value);
		else if (type == typeof(Color)) parsed = StandIn.ParseColor(value);
		else if (type.IsEnum) parsed = Enum.Parse(type, value);
		else
		{
			// Any other type is read as an object name. When the member wants a component and the
			// name is a GameObject, that object's component of the member's type is used; a
			// missing name or component leaves null.
			Object found = StandInEditor.Find(value);
			if (found is GameObject && typeof(Component).IsAssignableFrom(type)) found = ((GameObject)found).GetComponent(type);
			parsed = found;
		}
		if (field != null) field.SetValue(target, parsed);
		else property.SetValue(target, parsed);
	}

	void Menu(string path)
	{
		bool ran = false;
		if (menus.ContainsKey(path))
		{
			// A validator that returns false stops the whole command, including the CONTEXT lookup
			// below.
			if (validators.ContainsKey(path) && !(bool)validators[path].Invoke(null, null))
			{
				Print("[Menu] " + path + " is disabled");
				return;
			}
			menus[path].Invoke(null, null);
			ran = true;
		}
		string[] parts = path.Split('/');
		// "CONTEXT/Type/Item" runs every method marked with a ContextMenu of that exact item name,
		// on each component of each selected object whose short type name is Type. This can run
		// alongside a registered menu item; the command fails only if nothing ran at all.
		if (parts.Length == 3 && parts[0] == "CONTEXT")
			foreach (GameObject go in Selection.gameObjects)
				foreach (Component c in go.GetComponents<Component>())
					if (c.GetType().Name == parts[1])
						foreach (MethodInfo m in c.GetType().GetMethods(All))
							if (m.GetCustomAttributes(typeof(ContextMenu), true).Cast<ContextMenu>().Any(a => a.menuItem == parts[2]))
							{
								m.Invoke(c, null);
								ran = true;
							}
		if (!ran) throw new ArgumentException("no menu item " + path);
	}

	/// <summary>The custom editors of the active object's components, kept while it stays selected.</summary>
	List<KeyValuePair<Component, Editor>> Editors()
	{
		GameObject active = Selection.activeGameObject;
		// A change of active object drops the cached editors, so the new object's components get
		// new editors.
		if (active != inspected) editors.Clear();
		inspected = active;
		List<KeyValuePair<Component, Editor>> list = new List<KeyValuePair<Component, Editor>>();
		if (active == null) return list;
		foreach (Component c in active.GetComponents<Component>())
		{
			if (!editors.ContainsKey(c) && editorTypes.ContainsKey(c.GetType()))
			{
				Editor editor = (Editor)ScriptableObject.CreateInstance(editorTypes[c.GetType()]);
				// target is set before OnEnable is sent, so OnEnable can read it.
				editor.target = c;
				editors[c] = editor;
				UnityEngine.Scene.SendMessage(editor, "OnEnable");
			}
			// Components without a custom editor are listed with a null editor, so Inspect still
			// prints their header.
			list.Add(new KeyValuePair<Component, Editor>(c, editors.ContainsKey(c) ? editors[c] : null));
		}
		return list;
	}

	void Inspect()
	{
		if (Selection.activeGameObject == null) Print("[Inspector] nothing selected");
		// Starts a Repaint pass. Queued inputs are cleared after the pass, so each input applies
		// to one pass only.
		StandIn.BeginPass(EventType.Repaint, new Vector2());
		foreach (KeyValuePair<Component, Editor> pair in Editors())
		{
			Print("--- " + pair.Key.GetType().Name);
			if (pair.Value != null && pair.Key != null) Guarded(() => pair.Value.OnInspectorGUI());
		}
		StandIn.inputs.Clear();
	}

	void Scene(float x, float z)
	{
		// x and z of the scene view are passed as the pass's mouse position.
		StandIn.BeginPass(EventType.MouseDown, new Vector2(x, z));
		foreach (KeyValuePair<Component, Editor> pair in Editors())
			if (pair.Value != null) Guarded(() => UnityEngine.Scene.SendMessage(pair.Value, "OnSceneGUI"));
		StandIn.inputs.Clear();
	}

	/// <summary>
	/// Prints the exception and goes on, so one failing callback does not stop the rest. The
	/// "[Exception]" prefix tells these apart from the "[Error]" that ends a command in Run.
	/// </summary>
	static void Guarded(Action action)
	{
		try { action(); }
		catch (Exception e)
		{
			if (e is TargetInvocationException) e = e.InnerException;
			Print("[Exception] " + e.GetType().Name + ": " + e.Message);
		}
	}

	void Gizmos()
	{
		// OnDrawGizmos goes to every enabled script on active objects. DrawGizmo methods run only
		// for components of selected objects whose type fits the method's first parameter, so a
		// method taking a base type runs for its subclasses too.
		foreach (MonoBehaviour script in Scripts()) Guarded(() => UnityEngine.Scene.SendMessage(script, "OnDrawGizmos"));
		foreach (GameObject go in Selection.gameObjects)
			foreach (Component c in go.GetComponents<Component>())
				foreach (MethodInfo method in gizmoMethods)
					if (method.GetParameters()[0].ParameterType.IsInstanceOfType(c))
						Guarded(() => method.Invoke(null, new object[] { c, GizmoType.Selected | GizmoType.Active }));
	}

	static List<MonoBehaviour> Scripts()
	{
		// Only enabled scripts on objects that are active in the hierarchy take part.
		return UnityEngine.Scene.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
	}

	EditorWindow Window(string typeName, EventType type)
	{
		// Takes the first open window whose short type name matches.
		EditorWindow window = EditorWindow.open.FirstOrDefault(w => w.GetType().Name == typeName);
		if (window == null) throw new ArgumentException("window " + typeName + " is not open");
		StandIn.BeginPass(type, new Vector2());
		Guarded(() => UnityEngine.Scene.SendMessage(window, "OnGUI"));
		StandIn.inputs.Clear();
		return window;
	}

	void Drop(string typeName, IEnumerable<string> items)
	{
		List<Object> objects = new List<Object>();
		foreach (string item in items)
		{
			Object found = StandInEditor.Find(item);
			int dot = item.LastIndexOf('.');
			// When no object has the whole name, a dotted name like "Cube.AI_Range" is read as
			// that component on the named object.
			if (found == null && dot > 0) found = Component(Object(item.Substring(0, dot)), item.Substring(dot + 1));
			if (found == null) throw new ArgumentException("nothing named " + item);
			objects.Add(found);
		}
		DragAndDrop.objectReferences = objects.ToArray();
		DragAndDrop.paths = objects.Select(o => AssetDatabase.GetAssetPath(o)).ToArray();
		// Sends the three drag events in the order the editor does, with the dragged objects and
		// their asset paths set.
		foreach (EventType type in new[] { EventType.DragUpdated, EventType.DragPerform, EventType.DragExited }) Window(typeName, type);
		// Cleared afterwards, so later passes on windows see no drag in progress.
		DragAndDrop.objectReferences = new Object[0];
		DragAndDrop.paths = new string[0];
	}

	/// <summary>One frame: in play mode every script, in edit mode the [ExecuteInEditMode] ones.</summary>
	void Frame(bool play)
	{
		// Only the first play frame after edit mode clears started, so Start runs again then but
		// not on later play frames.
		if (play && !Application.isPlaying) started.Clear();
		Application.isPlaying = play;
		// In edit mode only scripts marked [ExecuteInEditMode] take part.
		List<MonoBehaviour> scripts = Scripts().Where(s => play || s.GetType().IsDefined(typeof(ExecuteInEditMode), true)).ToList();
		// Order within one frame: Awake (play mode only, once ever per script), then Start, then
		// FixedUpdate (play mode only), then Update.
		foreach (MonoBehaviour s in scripts) if (play && awoken.Add(s)) Guarded(() => UnityEngine.Scene.SendMessage(s, "Awake"));
		foreach (MonoBehaviour s in scripts) if (started.Add(s)) Guarded(() => UnityEngine.Scene.SendMessage(s, "Start"));
		if (play) foreach (MonoBehaviour s in scripts) Guarded(() => UnityEngine.Scene.SendMessage(s, "FixedUpdate"));
		foreach (MonoBehaviour s in scripts) Guarded(() => UnityEngine.Scene.SendMessage(s, "Update"));
	}

	void Tree(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		// Rotation, scale, inactive state and hide flags are added only when they differ from
		// their defaults.
		string line = indent + go.name + " " + t.position;
		if (t.rotation != Quaternion.identity) line += " rot=" + t.eulerAngles;
		if (t.localScale != Vector3.one) line += " scale=" + t.localScale;
		if (!go.active) line += " (inactive)";
		if (go.hideFlags != HideFlags.None) line += " [" + go.hideFlags + "]";
		Print(line);
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform) continue;
			List<string> fields = new List<string>();
			// Walks from the script's type up to, but not including, MonoBehaviour, Behaviour or
			// Component. DeclaredOnly gives each public field once, from the type that declares
			// it.
			for (Type type = c.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					fields.Add(f.Name + "=" + Format(f.GetValue(c)));
			Print(indent + "  + " + c.GetType().Name + (fields.Count > 0 ? " " + string.Join(", ", fields) : ""));
		}
		// Each level of children is indented by two more spaces.
		for (int i = 0; i < t.childCount; i++) Tree(t.GetChild(i), indent + "  ");
	}

	static string Format(object value)
	{
		// Collections are printed item by item in brackets, recursively. Strings and Unity objects
		// are excluded even when enumerable, so they go to Show as whole values.
		if (value is System.Collections.IEnumerable && !(value is string) && !(value is Object))
			return "[" + string.Join(", ", ((System.Collections.IEnumerable)value).Cast<object>().Select(Format)) + "]";
		return StandIn.Show(value);
	}
}
