// Stand-in for the Unity engine API (UnityEngine): built-in components and assets. Not Unity's code; written from its callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		float[] distances = new float[32];
		public int cullingMask = -1;
		public bool isOrthoGraphic;
		/// <summary>Like Unity's, a copy each way; the camera does not save it.</summary>
		public float[] layerCullDistances { get { return (float[])distances.Clone(); } set { distances = (float[])value.Clone(); } }
	}

	public class Terrain : Behaviour
	{
		public Terrain leftNeighbor, topNeighbor, rightNeighbor, bottomNeighbor;
		public void SetNeighbors(Terrain left, Terrain top, Terrain right, Terrain bottom)
		{
			leftNeighbor = left; topNeighbor = top; rightNeighbor = right; bottomNeighbor = bottom;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
	}
	public class FixedJoint : Joint { }
	public class HingeJoint : Joint { }

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Bounds bounds;
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
		public int vertexCount { get { return verts.Length; } }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which recomputes the mesh's normals from its
		/// triangles and vertices.
		/// </summary>
		public void RecalculateNormals() { }
		public void RecalculateBounds()
		{
			if (verts.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = verts[0], max = verts[0];
			foreach (Vector3 v in verts)
			{
				min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
				max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
			}
			bounds.center = (min + max) * 0.5f;
			bounds.size = max - min;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial;
	}
	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		/// <summary>Stand-in state: the points the line shows, world space.</summary>
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Texture : Object
	{
		/// <summary>
		/// Every texture reports 64 by 64 pixels here, whereas Unity gives the size of the loaded
		/// image.
		/// </summary>
		public int width = 64;
		public int height = 64;
	}
	public class Texture2D : Texture { }

	public class AudioClip : Object { }

	/// <summary>Loaded from a plain text file: one "_Property: Assets/path" line per texture.</summary>
	public class Material : Object
	{
		internal Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public bool HasProperty(string property) { return textures.ContainsKey(property); }
		public Texture GetTexture(string property) { return textures.ContainsKey(property) ? textures[property] : null; }
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public int length { get { return keys.Length; } }
		/// <summary>Linear between keys, clamped at the ends.</summary>
		public float Evaluate(float time)
		{
			// Keyframe tangents play no part here, while Unity's curves ease between keys along
			// their tangents, so values between keys can differ from Unity's.
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	/// <summary>Loaded from a plain text file: one "time value" key a line, one curve.</summary>
	public class AnimationClip : Object
	{
		public AnimationCurve curve;
	}
}
