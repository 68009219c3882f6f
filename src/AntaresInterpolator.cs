using UnityEngine;
using System.Reflection;

/// <summary>
/// Curve from an animation clip, handed to a field of type AntaresInterpolator of the target script.
/// </summary>
public class AntaresInterpolator : MonoBehaviour
{
	public AnimationClip sourceClip;
	public AnimationCurve curve;
	public Component target;
	public string fieldName = "";

	public void Reset()
	{
		sourceClip = null;
		curve = null;
		target = null;
		fieldName = "";
	}

	void Awake()
	{
		if (target == null || string.IsNullOrEmpty(fieldName))
			return;
		FieldInfo field = target.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
		if (field != null && field.FieldType == typeof(AntaresInterpolator))
			field.SetValue(target, this);
	}
}
