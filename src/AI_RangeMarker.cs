using UnityEngine;

/// <summary>
/// One range zone of an AI_Range. DO NOT REMOVE THIS COMPONENT MANUALLY.
/// </summary>
public class AI_RangeMarker : MonoBehaviour
{
	public enum Axis
	{
		X,
		Y,
		Z
	}

	public string zoneName = "";
	public Color color = Color.green;
	public float radius;
	public float angleView = 90f;
	public Transform parentTransform;
	public Axis parentTransformLookAtAxis = Axis.Z;
	public AI_Range holder;

	/// <summary>
	/// The direction the view sector faces: the chosen axis of parentTransform, else the holder's forward.
	/// </summary>
	public Vector3 GetViewDirection(Transform holderTransform)
	{
		if (parentTransform == null)
			return holderTransform.forward;

		switch (parentTransformLookAtAxis)
		{
			case Axis.X:
				return parentTransform.right;
			case Axis.Y:
				return parentTransform.up;
			default:
				return parentTransform.forward;
		}
	}
}
