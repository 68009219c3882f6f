using UnityEngine;
using UnityEditor;
using System.Collections.Generic;

/// <summary>
/// Interpolator editor: field list and curve graph points.
/// </summary>
public partial class InterpolatorEditor
{
	public InterpolatorEditor()
	{
		_fieldContentList = new List<GUIContent>();
		_curvePointsCount = 64;
	}

	/// <summary>
	/// The clip's first curve, or none while the clip has no curves.
	/// </summary>
	static AnimationCurve FirstCurve(AnimationClip clip)
	{
		AnimationClipCurveData[] curves = AnimationUtility.GetAllCurves(clip);
		return curves.Length > 0 ? curves[0].curve : null;
	}

	/// <summary>
	/// Samples the curve over its time span into the unit square of the graph, with the zero line and the time axis.
	/// </summary>
	void CalculateCurve()
	{
		Keyframe[] keys = _targetObject.curve.keys;
		float start = keys[0].time;
		float span = keys[keys.Length - 1].time - start;
		float min = 0f;
		float max = 0f;
		foreach (Keyframe key in keys)
		{
			min = Mathf.Min(min, key.value);
			max = Mathf.Max(max, key.value);
		}
		float height = max - min;
		if (span == 0) span = 1f;
		if (height == 0) height = 1f;

		_curvePoints = new Vector3[_curvePointsCount];
		for (int i = 0; i < _curvePointsCount; i++)
		{
			float t = (float)i / (_curvePointsCount - 1);
			_curvePoints[i] = new Vector3(t, (_targetObject.curve.Evaluate(start + t * span) - min) / height, 0);
		}
		_curvePointsZero = new Vector3[] { new Vector3(0, -min / height, 0), new Vector3(1, -min / height, 0) };
		_curvePointsTime = new Vector3[] { Vector3.zero, Vector3.right };
	}
}
