/*
 * Fits decals to colliders below them. CreateShablon lays out a ring of child point transforms,
 * and DrawCircle raycasts down from those points to preview the ring as debug lines. CreateDecal
 * wraps a mesh object whose vertices UpdateDecalPosition drops onto the surfaces underneath.
 */
using UnityEngine;

public static partial class AntaresDecal
{
	public class Decal
	{
		public Mesh				decalMesh;
		public MeshFilter		decalMeshFilter;
		public GameObject		decalGameObject;
		public Transform		decalTransform;
		public Transform[]		shablon;
	}

  // INITIAL METHODS
  //================================================
	public static void DrawCircle(Decal decal, float ray_Shift, float distance)
	{
		if(null == decal || null == decal.shablon)
			 return;
		
		int circleLenght = decal.shablon.Length;
		
		if(0 == circleLenght)
			return;
		
		Vector3 ray_Shift_vec3 = Vector3.up * ray_Shift;
		RaycastHit hit;
		hit = new RaycastHit();
		
		// (-1,-1,-1) marks that no hit has been seen yet, so the first hit only records startP2
		// and draws no segment.
		Vector3 startPoint = new Vector3(-1, -1, -1);
		Vector3 startP2 = Vector3.zero;
		float yShift = 0.25f;
		Vector3 vec3_yShift = Vector3.up * yShift;
		
		for(int i = 0; i < circleLenght; i++)
		{
			if (Physics.Raycast (decal.shablon[i].position + ray_Shift_vec3, Vector3.down, out hit, distance)) 
			{
				Debug.DrawLine(hit.point + vec3_yShift, hit.point, Color.green);
				
				if(startPoint != new Vector3(-1, -1, -1))
				{
					Debug.DrawLine(startPoint, hit.point, Color.cyan);
					Debug.DrawLine(startPoint + vec3_yShift, hit.point + vec3_yShift, Color.cyan);
				}	
				else
					startP2 = hit.point;
				
					
				startPoint = hit.point;
			} 
		}
		
		// Closes the ring with a segment from the first hit to the hit left by the final raycast.
		try
		{
			Debug.DrawLine(startP2, hit.point, Color.cyan);
			Debug.DrawLine(startP2 + vec3_yShift, hit.point + vec3_yShift, Color.cyan);
		}
		catch
		{
			//nothing do
		}
	}

	public static Decal CreateShablon(int circleCount, float radius)
	{
		Decal decal = new Decal();
		decal.decalGameObject = new GameObject("Decal");
		decal.decalTransform = decal.decalGameObject.transform;
		
		decal.shablon = new Transform[circleCount];
		// Spaces the points evenly around the ring: with circleCount 4, ang is 90, so the points
		// sit at 0, 90, 180 and 270 degrees, each pushed radius along its own rotated forward
		// axis.
		float ang = 360.0f / circleCount;
		
		for(int i = 0; i < circleCount; i++)
		{
			decal.shablon[i] = new GameObject("Decal Point " + i).transform;
			decal.shablon[i].Rotate(Vector3.up * (ang * i));
			decal.shablon[i].Translate(0, 0, radius, Space.Self);
			decal.shablon[i].parent = decal.decalTransform;
		}
		
		return decal;
	}

	public static Decal CreateDecal(Material material)
	{
		Decal decal = new Decal();
		decal.decalGameObject = CreateDecalGameObject(material);
		decal.decalMeshFilter = decal.decalGameObject.GetComponent<MeshFilter>();
		decal.decalMesh = decal.decalMeshFilter.sharedMesh;
		decal.decalTransform = decal.decalGameObject.transform;
		
		return decal;
	}

	
	public static void UpdateDecalPosition(Decal decal, float shiftfromHit, float shiftForRay, float distance, bool showDebug)
	{
		Transform parentTransform = decal.decalTransform.parent;
		decal.decalTransform.parent = null;
		
		RaycastHit hit;
		
		Vector3[] newVertexs = new Vector3[decal.decalMesh.vertexCount];
		decal.decalMesh.vertices.CopyTo(newVertexs, 0);
		
		Vector3 shiftFromHit_vec3 = new Vector3(0, shiftfromHit, 0);
		Vector3 shiftForShiftRay = new Vector3(0, shiftForRay, 0);
		
		// Only the first nine vertices are moved, so the mesh must have at least nine. Each is
		// raised by shiftForRay in world space and cast straight down; on a hit it is replaced by
		// the hit point lifted by shiftfromHit, converted back to local space.
		for(int i = 0; i < 9; i++)
		{
			if (Physics.Raycast (decal.decalTransform.TransformPoint(newVertexs[i]) + shiftForShiftRay, Vector3.down, out hit, distance)) 
			{
				newVertexs[i] = decal.decalTransform.InverseTransformPoint(hit.point + shiftFromHit_vec3);
				Debug.DrawLine(decal.decalTransform.TransformPoint(newVertexs[i]) + shiftForShiftRay, hit.point, Color.green);
			} 
		}
		// Mesh.vertices returns a copy, so the edited array must be assigned back for the change
		// to take effect.
		decal.decalMesh.vertices = newVertexs;
		decal.decalMesh.RecalculateNormals();
		decal.decalMesh.RecalculateBounds();
		
		decal.decalTransform.parent = parentTransform;
	}


	
}
