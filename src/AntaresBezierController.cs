/*
 * Builds a smooth Catmull-Rom curve through the child transforms that carry an AntaresCurvePoint,
 * in child order, and draws it and its control points as gizmos. Every frame, in edit mode as
 * well, it copies the control points and the sampled curve into two optional LineRenderers. It can
 * also reverse the points, remove them, or replace them with a generated spiral.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Antares curve: a smooth curve through its child control points (AntaresCurvePoint), in child order.
/// </summary>
[ExecuteInEditMode]
public class AntaresBezierController : MonoBehaviour
{
	public int curvedPontsCount = 10;
	public bool hideGizmos;
	public bool spiralPropFoldout;
	public LineRenderer lineRendererControl;
	public LineRenderer lineRendererCurve;

	//spiral
	public float spiralHeight = 10f;
	public float radiusD = 10f;
	public float radiusU = 5f;
	public float oborots = 3f;
	public float pointCount = 20f;
	public bool CW = true;

	/// <summary>
	/// The smooth curve from the first control point to the last, curvedPontsCount points per span.
	/// </summary>
	public Vector3[] wayPoints
	{
		get
		{
			Vector3[] points = GetControlPoints();
			// With zero or one control point there is no span to sample, so the points are
			// returned as they are.
			if (points.Length < 2)
				return points;

			int steps = Mathf.Max(curvedPontsCount, 1);
			List<Vector3> curve = new List<Vector3>();
			for (int i = 0; i < points.Length - 1; i++)
			{
				// At the ends the neighbour index is clamped, so the first span uses p1 as p0 and
				// the last span uses p2 as p3.
				Vector3 p0 = points[Mathf.Max(i - 1, 0)];
				Vector3 p1 = points[i];
				Vector3 p2 = points[i + 1];
				Vector3 p3 = points[Mathf.Min(i + 2, points.Length - 1)];
				// Each span adds samples for t = 0, 1/steps and so on, but not t = 1, because the
				// next span begins at that point. Example: 3 control points with 10 steps give 2 ×
				// 10 + 1 = 21 points.
				for (int s = 0; s < steps; s++)
				{
					curve.Add(CatmullRom(p0, p1, p2, p3, (float)s / steps));
				}
			}
			// Adds the last control point, which no span samples.
			curve.Add(points[points.Length - 1]);
			return curve.ToArray();
		}
	}

	static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		float t2 = t * t;
		float t3 = t2 * t;
		// At t = 0 this gives p1 and at t = 1 it gives p2, so the curve passes through every
		// control point.
		return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
	}

	Transform[] GetControlTransforms()
	{
		List<Transform> controls = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			// Only direct children are checked; children without AntaresCurvePoint are ignored.
			if (transform.GetChild(i).GetComponent<AntaresCurvePoint>() != null)
				controls.Add(transform.GetChild(i));
		}
		return controls.ToArray();
	}

	Vector3[] GetControlPoints()
	{
		Transform[] controls = GetControlTransforms();
		Vector3[] points = new Vector3[controls.Length];
		for (int i = 0; i < controls.Length; i++)
			points[i] = controls[i].position;
		return points;
	}

	/// <summary>
	/// The sum of the sampled chords, so the result depends on curvedPontsCount.
	/// </summary>
	public float GetCurveLenght()
	{
		Vector3[] points = wayPoints;
		float length = 0f;
		for (int i = 1; i < points.Length; i++)
			length += Vector3.Distance(points[i - 1], points[i]);
		return length;
	}

	public void InvertCurve()
	{
		Transform[] controls = GetControlTransforms();
		foreach (Transform control in controls)
			control.parent = null;
		for (int i = controls.Length - 1; i >= 0; i--)
			controls[i].parent = transform;
		UpdateLineRenderers();
	}

	public void ClearCurve()
	{
		foreach (Transform control in GetControlTransforms())
			DestroyImmediate(control.gameObject);
		UpdateLineRenderers();
	}

	public void ResetCurveParameters()
	{
		spiralHeight = 10f;
		radiusD = 10f;
		radiusU = 5f;
		oborots = 3f;
		pointCount = 20f;
		CW = true;
	}

	/// <summary>
	/// Replaces the control points with a spiral around the object, from radiusD at its base to radiusU at spiralHeight.
	/// </summary>
	public void CreateSpiral()
	{
		ClearCurve();
		// pointCount is truncated to an integer and kept at 2 or more, so t below never divides by
		// zero.
		int count = Mathf.Max((int)pointCount, 2);
		for (int i = 0; i < count; i++)
		{
			// Example: with 20 points and 3 turns, t steps by 1/19 and the last point lies at 1080
			// degrees, at radius radiusU and height spiralHeight; CW false reverses the turning
			// direction.
			float t = (float)i / (count - 1);
			float angle = t * oborots * 360f * (CW ? 1f : -1f);
			Vector3 offset = Quaternion.AngleAxis(angle, Vector3.up) * Vector3.forward * Mathf.Lerp(radiusD, radiusU, t);
			GameObject point = new GameObject("Point " + i, typeof(AntaresCurvePoint));
			point.transform.position = transform.position + offset + Vector3.up * (spiralHeight * t);
			point.transform.parent = transform;
		}
		UpdateLineRenderers();
	}

	public void SetLineRenderer(LineRenderer line)
	{
		SetLinePoints(line, GetControlPoints());
	}

	public void SetLineRendererForCurve(LineRenderer line)
	{
		SetLinePoints(line, wayPoints);
	}

	static void SetLinePoints(LineRenderer line, Vector3[] points)
	{
		// The vertex count is set before the positions are written.
		line.SetVertexCount(points.Length);
		for (int i = 0; i < points.Length; i++)
			line.SetPosition(i, points[i]);
	}

	void UpdateLineRenderers()
	{
		if (lineRendererControl != null)
			SetLineRenderer(lineRendererControl);
		if (lineRendererCurve != null)
			SetLineRendererForCurve(lineRendererCurve);
	}

	void Update()
	{
		// Because of [ExecuteInEditMode], this also runs in the editor, keeping the lines in step
		// as the points are moved.
		UpdateLineRenderers();
	}

	void OnDrawGizmos()
	{
		if (hideGizmos)
			return;
		Gizmos.color = Color.cyan;
		Vector3[] points = wayPoints;
		for (int i = 1; i < points.Length; i++)
			Gizmos.DrawLine(points[i - 1], points[i]);
		Gizmos.color = Color.yellow;
		foreach (Vector3 point in GetControlPoints())
			Gizmos.DrawWireSphere(point, 0.25f);
	}
}
