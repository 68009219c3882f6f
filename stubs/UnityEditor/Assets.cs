// Stand-in for the Unity editor API (UnityEditor): the asset database over the project folder, prefabs, dialogs.
// Not Unity's code; written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
	public static class AssetDatabase
	{
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static Dictionary<string, Texture> icons = new Dictionary<string, Texture>();

		static string Full(string path) { return Path.Combine(Path.GetDirectoryName(Application.dataPath), path); }

		public static Object LoadMainAssetAtPath(string assetPath)
		{
			string path = assetPath.Replace('\\', '/');
			Object asset;
			if (cache.TryGetValue(path, out asset) && asset != null) return asset;
			if (!File.Exists(Full(path))) return null;
			asset = Load(path, Path.GetFileNameWithoutExtension(path));
			if (asset != null) cache[path] = asset;
			return asset;
		}

		static Object Load(string path, string name)
		{
			Object asset = null;
			switch (Path.GetExtension(path).ToLowerInvariant())
			{
				case ".cs": case ".js":
					asset = new MonoScript();
					break;
				case ".png": case ".jpg": case ".jpeg": case ".psd": case ".gif": case ".bmp": case ".tga": case ".pict": case ".tiff": case ".tif": case ".iff":
					asset = new Texture2D();
					break;
				case ".wav": case ".ogg": case ".mp3":
					asset = new AudioClip();
					break;
				case ".prefab": case ".fbx": case ".max":
					GameObject go = new GameObject(name);
					Scene.objects.Remove(go);
					go.isAsset = true;
					asset = go;
					break;
				// In this stub a .mat file is read as lines of "property: texture path", unlike
				// Unity, which stores materials as serialized asset files.
				case ".mat":
					Material material = new Material();
					foreach (string line in File.ReadAllLines(Full(path)))
					{
						int colon = line.IndexOf(':');
						if (colon > 0) material.textures[line.Substring(0, colon).Trim()] = LoadMainAssetAtPath(line.Substring(colon + 1).Trim()) as Texture;
					}
					asset = material;
					break;
				// In this stub an .anim file is read as lines of a time and a value, unlike Unity,
				// which imports serialized clip assets.
				case ".anim":
					List<Keyframe> keys = new List<Keyframe>();
					foreach (string line in File.ReadAllLines(Full(path)))
					{
						string[] p = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
						if (p.Length == 2) keys.Add(new Keyframe(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture)));
					}
					AnimationClip clip = new AnimationClip();
					if (keys.Count > 0) clip.curve = new AnimationCurve(keys.ToArray());
					asset = clip;
					break;
			}
			if (asset != null) asset.name = name;
			return asset;
		}

		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			Object asset = LoadMainAssetAtPath(assetPath);
			return asset != null && (type == null || type.IsInstanceOfType(asset)) ? asset : null;
		}

		public static string GetAssetPath(Object assetObject)
		{
			if (assetObject is Component) assetObject = ((Component)assetObject).gameObject;
			foreach (KeyValuePair<string, Object> pair in cache)
				if (ReferenceEquals(pair.Value, assetObject)) return pair.Key;
			GameObject go = assetObject as GameObject;
			return go != null && go.isAsset && go.transform.parent != null ? GetAssetPath(go.transform.root.gameObject) : "";
		}

		public static string GetAssetPath(int instanceID)
		{
			foreach (KeyValuePair<string, Object> pair in cache)
				if (pair.Value != null && pair.Value.GetInstanceID() == instanceID) return pair.Key;
			return "";
		}

		public static Texture GetCachedIcon(string path)
		{
			if (string.IsNullOrEmpty(path) || !(File.Exists(Full(path)) || Directory.Exists(Full(path)))) return null;
			string kind = Path.GetExtension(path).ToLowerInvariant();
			if (!icons.ContainsKey(kind)) { icons[kind] = new Texture2D(); icons[kind].name = "icon" + kind; }
			return icons[kind];
		}

		/// <summary>
		/// StartAssetEditing, StopAssetEditing and Refresh do nothing in this stub. In Unity they
		/// pause, resume and run asset importing.
		/// </summary>
		public static void StartAssetEditing() { }
		public static void StopAssetEditing() { }
		public static void Refresh() { }
	}

	public static class EditorUtility
	{
		/// <summary>Stand-in plumbing: the host's answers to dialogs and file panels.</summary>
		public static Queue<bool> dialogAnswers = new Queue<bool>();
		public static Queue<string> panelAnswers = new Queue<string>();
		static Dictionary<GameObject, GameObject> prefabLinks = new Dictionary<GameObject, GameObject>();

		/// <summary>
		/// Does nothing in this stub. Unity marks the object as changed so the editor saves it.
		/// </summary>
		public static void SetDirty(Object target) { }

		public static bool DisplayDialog(string title, string message, string ok) { return DisplayDialog(title, message, ok, ""); }
		public static bool DisplayDialog(string title, string message, string ok, string cancel)
		{
			// With no queued answer this stub returns true, as if ok were pressed. Unity shows a
			// modal dialog and waits for the user.
			bool answer = dialogAnswers.Count > 0 ? dialogAnswers.Dequeue() : true;
			StandIn.Print("[Dialog] " + title + " | " + message.Replace('\n', ' ') + " -> " + (answer ? ok : cancel));
			return answer;
		}
		public static void DisplayProgressBar(string title, string info, float progress) { StandIn.Print("[Progress] " + title + " | " + info); }
		public static void ClearProgressBar() { }

		static string Panel(string kind, string title)
		{
			string answer = panelAnswers.Count > 0 ? panelAnswers.Dequeue() : "";
			StandIn.Print("[" + kind + "] " + title + " -> " + answer);
			return answer;
		}
		public static string SaveFilePanel(string title, string directory, string defaultName, string extension) { return Panel("SaveFilePanel", title); }
		public static string SaveFolderPanel(string title, string folder, string defaultName) { return Panel("SaveFolderPanel", title); }

		public static Texture2D GetMiniThumbnail(Object obj) { return EditorGUIUtility.whiteTexture; }
		public static Object FindAsset(string path, Type type) { return AssetDatabase.LoadAssetAtPath(path, type); }

		public static Object GetPrefabParent(Object source)
		{
			GameObject go = source as GameObject;
			return go != null && prefabLinks.ContainsKey(go) ? prefabLinks[go] : null;
		}
		public static Object InstantiatePrefab(Object target)
		{
			GameObject instance = (GameObject)Scene.Clone(target, false);
			instance.name = target.name;
			prefabLinks[instance] = (GameObject)target;
			return instance;
		}
		public static PrefabType GetPrefabType(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null) return PrefabType.None;
			if (go.isAsset) return AssetDatabase.GetAssetPath(go).EndsWith(".prefab") ? PrefabType.Prefab : PrefabType.ModelPrefab;
			return prefabLinks.ContainsKey(go) ? PrefabType.PrefabInstance : PrefabType.None;
		}
		/// <summary>Copies the instance's root transform, components and children into the prefab asset.</summary>
		public static GameObject ReplacePrefab(GameObject go, Object targetPrefab)
		{
			GameObject prefab = (GameObject)targetPrefab;
			GameObject copy = (GameObject)Scene.Clone(go, true);
			prefab.transform.SetLocal(null, copy.transform.localPosition, copy.transform.localRotation, copy.transform.localScale);
			foreach (Component c in prefab.components.ToArray()) if (!(c is Transform)) Scene.Destroy(c);
			foreach (Transform child in prefab.transform.children.ToArray()) Scene.Destroy(child.gameObject);
			foreach (Component c in copy.components) if (!(c is Transform)) { c.go = prefab; prefab.components.Add(c); }
			foreach (Transform child in copy.transform.children.ToArray()) child.Reparent(prefab.transform);
			return prefab;
		}
		/// <summary>
		/// Returns the object unchanged in this stub. Unity relinks it to the prefab it was last
		/// connected to.
		/// </summary>
		public static GameObject ReconnectToLastPrefab(GameObject go) { return go; }
	}
}
