using UnityEngine;

/// <summary>
/// Biped bone marker: draws its bone from its parent.
/// </summary>
public class CsBipedBone : MonoBehaviour
{
	void OnDrawGizmos()
	{
		if (transform.parent == null)
			return;
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine(transform.parent.position, transform.position);
	}
}
