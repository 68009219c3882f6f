using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Biped finder module.
/// </summary>
public class CsBiped : MonoBehaviour
{
	public Transform handRight;
	public Transform handLeft;
	public Transform head;
	public Transform footRight;
	public Transform footLeft;
	public bool showBones = true;
	public CsBipedBone[] bones;

	/// <summary>
	/// Puts one CsBipedBone on each bone of the hierarchy under this object, while the bones are shown.
	/// </summary>
	public void FindBones()
	{
		if (!showBones)
			return;
		List<CsBipedBone> found = new List<CsBipedBone>();
		foreach (Transform child in GetComponentsInChildren<Transform>())
		{
			if (child == transform)
				continue;
			CsBipedBone bone = child.GetComponent<CsBipedBone>();
			if (bone == null)
				bone = child.gameObject.AddComponent<CsBipedBone>();
			found.Add(bone);
		}
		bones = found.ToArray();
	}
}
