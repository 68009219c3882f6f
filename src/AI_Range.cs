/*
 * Holds the AI range zones, each a marker on a child object, and creates new zones a fixed
 * distance ahead of the holder. In the scene view it draws every listed marker as a ring around
 * the holder plus two lines bounding its view sector.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holder of the AI range zones: each zone is a child object with an AI_RangeMarker.
/// </summary>
public class AI_Range : MonoBehaviour
{
	public bool showRings = true;
	public List<AI_RangeMarker> markersComponents = new List<AI_RangeMarker>();

	// distance of a new zone from the holder, its radius
	private const float defaultDistance = 5f;
	private const int ringSegments = 32;

	public AI_RangeMarker CreateMarker()
	{
		// The number comes from the list size; for example, with two markers the new zone is "Zone
		// 3".
		GameObject zone = new GameObject("Zone " + (markersComponents.Count + 1));
		zone.transform.position = transform.position + transform.forward * defaultDistance;
		zone.transform.parent = transform;

		AI_RangeMarker marker = zone.AddComponent<AI_RangeMarker>();
		marker.holder = this;
		marker.zoneName = zone.name;
		marker.color = Color.green;
		marker.radius = defaultDistance;
		// This list, not the child objects, is what OnDrawGizmos draws from.
		markersComponents.Add(marker);
		return marker;
	}

	void OnDrawGizmos()
	{
		if (!showRings)
			return;

		foreach (AI_RangeMarker marker in markersComponents)
		{
			// Entries whose marker has been destroyed compare equal to null and are skipped.
			if (marker == null)
				continue;
			Gizmos.color = marker.color;
			// The ring is centred on the holder, not on the zone's own position.
			Vector3 center = transform.position;

			// ring
			Vector3 last = center + Vector3.forward * marker.radius;
			for (int i = 1; i <= ringSegments; i++)
			{
				// Each step turns 360/32 = 11.25 degrees about the up axis; at i = 32 the angle
				// reaches 360, so the ring closes on its start point.
				Vector3 next = center + Quaternion.AngleAxis(360f * i / ringSegments, Vector3.up) * Vector3.forward * marker.radius;
				Gizmos.DrawLine(last, next);
				last = next;
			}

			// view sector
			Vector3 direction = marker.GetViewDirection(transform);
			// The two edges lie at minus and plus half of angleView around the view direction; for
			// example, 90 gives edges at -45 and +45 degrees.
			Gizmos.DrawLine(center, center + Quaternion.AngleAxis(-marker.angleView * 0.5f, Vector3.up) * direction * marker.radius);
			Gizmos.DrawLine(center, center + Quaternion.AngleAxis(marker.angleView * 0.5f, Vector3.up) * direction * marker.radius);
		}
	}
}
