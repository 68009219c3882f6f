// Stand-in for the Unity engine API (UnityEngine): application, physics, gizmos, WWW, attributes. Not Unity's code; written from its callers.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("UnityEditor")]

namespace UnityEngine
{
	public enum SystemLanguage { English, Russian }

	public static class Application
	{
		/// <summary>
		/// Here dataPath is a writable field pointing into the temp folder; Unity's is a read-only
		/// property for the project's Assets folder.
		/// </summary>
		public static string dataPath = Path.Combine(Path.GetTempPath(), "Assets");
		public static bool isPlaying;
		public static SystemLanguage systemLanguage
		{
			// Unity reports many languages, but this stub gives only Russian for a "ru" UI culture
			// and English for every other culture.
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English; }
		}
		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { StandIn.Print("[OpenURL] " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { StandIn.Print("[Log] " + message); }
		/// <summary>
		/// Prints instead of drawing in the Scene view as Unity does.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { StandIn.Print("[Debug.DrawLine] " + start + " " + end + " " + color); }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { StandIn.Print("[Gizmos.DrawLine] " + from + " " + to + " " + color); }
		public static void DrawWireSphere(Vector3 center, float radius) { StandIn.Print("[Gizmos.DrawWireSphere] " + center + " " + radius.ToString(CultureInfo.InvariantCulture) + " " + color); }
		public static void DrawIcon(Vector3 center, string name) { StandIn.Print("[Gizmos.DrawIcon] " + center + " " + name); }
	}

	/// <summary>The only ground there is: the flat top of every Terrain, a horizontal plane at the terrain object's y.</summary>
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			bool hit = false;
			foreach (Terrain terrain in (Terrain[])Object.FindObjectsOfType(typeof(Terrain)))
			{
				if ((layerMask & (1 << terrain.gameObject.layer)) == 0 || direction.y == 0) continue;
				float d = (terrain.transform.position.y - origin.y) / direction.y;
				if (d < 0 || d > distance || (hit && d >= hitInfo.distance)) continue;
				hit = true;
				hitInfo.distance = d;
				hitInfo.point = origin + direction * d;
				hitInfo.normal = Vector3.up;
				hitInfo.transform = terrain.transform;
			}
			return hit;
		}
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water" };
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
	}

	/// <summary>file:// reads the file; http:// sends a real GET (proxy from http_proxy). Finished when constructed.</summary>
	public class WWW
	{
		public bool isDone = true;
		public string error;
		public string data = "";

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					data = File.ReadAllText(url.Substring(7));
					return;
				}
				HttpClientHandler handler = new HttpClientHandler();
				string proxy = Environment.GetEnvironmentVariable("http_proxy");
				if (!string.IsNullOrEmpty(proxy)) handler.Proxy = new WebProxy(proxy);
				using (HttpClient client = new HttpClient(handler))
				{
					client.Timeout = TimeSpan.FromSeconds(10);
					HttpResponseMessage response = client.GetAsync(url).Result;
					data = response.Content.ReadAsStringAsync().Result;
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class ContextMenu : Attribute
	{
		public string menuItem;
		public ContextMenu(string name) { menuItem = name; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}

namespace UnityEngine.UI { public class Text : MonoBehaviour { } }
namespace UnityEngine.EventSystems { public class EventSystem : MonoBehaviour { } }
