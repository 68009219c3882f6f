/*
 * Session scripts cover the range-zone tools: the AI menu adds an AI_Range holder, each added zone
 * is a child marker whose local distance from the holder is its radius, and the inspector edits,
 * deletes or clears zones. Ring gizmos are drawn in the zone's colour only while rings are shown.
 * A direct test checks which way a marker's view sector faces.
 */
using UnityEngine;
using Xunit;

public class AiRangeTests
{
	static Session GuardWithZone()
	{
		// Guard sits at (1,0,1), so a zone's world position is offset from there.
		return new Session("new Guard", "set Guard Transform.position 1,0,1", "select Guard", "menu Antares/AI/Add Range Zones", "input Add Range Zone=true", "inspect");
	}

	[Fact]
	public void TheMenuNeedsASelectedObjectWithoutRanges()
	{
		Session session = new Session("new Guard");
		Assert.Contains("is disabled", session.Run("menu Antares/AI/Add Range Zones"));
		session.Run("select Guard", "menu Antares/AI/Add Range Zones");
		Assert.Contains("is disabled", session.Run("menu Antares/AI/Add Range Zones"));
		Assert.Contains("+ AI_Range showRings=True, markersComponents=[]", session.Run("tree"));
	}

	[Fact]
	public void AddRangeZoneMakesAChildZoneWhoseRadiusIsItsDistance()
	{
		Session session = GuardWithZone();
		// The new zone sits 5 along z from Guard, at (1,0,6), and its radius is that distance, 5.
		Assert.Contains("Guard (1.0, 0.0, 1.0)\n  + AI_Range showRings=True, markersComponents=[Zone 1]\n  Zone 1 (1.0, 0.0, 6.0)\n    + AI_RangeMarker zoneName=Zone 1", session.Run("tree"));
		Assert.Contains("[Label] Radius : 5", session.Run("inspect"));
		// The position is local: (3,0,0) is 3 from Guard, so the radius becomes 3, and Guard's
		// inspector agrees.
		session.Run("select Zone 1", "input Position=3,0,0", "inspect");
		Assert.Contains("[Label] Radius : 3", session.Run("inspect"));
		Assert.Contains("[Label] Radius : 3", session.Run("select Guard", "inspect"));
	}

	[Fact]
	public void AZoneIsEditedThroughTheInspector()
	{
		Session session = GuardWithZone();
		// Fields are addressed by label, and #n picks the nth control under that label.
		session.Run("new Target", "input Show View Rings#2=Near", "input Show View Rings#3=1,0,0,1", "input Radius : 5=45", "input Radius : 5#2=Target", "inspect", "input Axis=X", "inspect");
		Assert.Contains("zoneName=Near, color=RGBA(1.000, 0.000, 0.000, 1.000), radius=5, angleView=45, parentTransform=Target, parentTransformLookAtAxis=X, holder=Guard", session.Run("tree"));
	}

	[Fact]
	public void DeleteZoneAndClearAllZonesDestroyTheZoneObjects()
	{
		Session session = GuardWithZone();
		session.Run("input Add Range Zone=true", "inspect", "input Delete Zone=true", "inspect");
		string tree = session.Run("tree");
		Assert.DoesNotContain("Zone 1", tree);
		Assert.Contains("markersComponents=[Zone 2]", tree);
		session.Run("input Clear All Zones=true", "inspect");
		tree = session.Run("tree");
		Assert.DoesNotContain("Zone 2", tree);
		Assert.Contains("showRings=False, markersComponents=[]", tree);
	}

	[Fact]
	public void RingsAreDrawnInTheZoneColourOnlyWhileShown()
	{
		Session session = GuardWithZone();
		string gizmos = session.Run("gizmos");
		// The first segment starts on the circle of radius 5 around Guard, in the zone's green.
		Assert.Contains("[Gizmos.DrawLine] (1.0, 0.0, 6.0) (2.0, 0.0, 5.9) RGBA(0.000, 1.000, 0.000, 1.000)", gizmos);
		Assert.Equal(34, gizmos.Split("[Gizmos.DrawLine]").Length - 1);
		session.Run("input Show View Rings=false", "inspect");
		Assert.DoesNotContain("[Gizmos", session.Run("gizmos"));
	}

	[Fact]
	public void TheViewSectorFacesTheChosenAxisOfTheParentElseTheHolderForward()
	{
		GameObject holder = new GameObject("holder");
		holder.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		AI_RangeMarker marker = holder.AddComponent<AI_Range>().CreateMarker();
		// The holder is turned 90 degrees about y, so with no parent its forward is +x.
		Assert.Equal(new Vector3(1, 0, 0), marker.GetViewDirection(holder.transform));
		marker.parentTransform = new GameObject("target").transform;
		// With a parent, the default axis gives the parent's forward, which is world z for an
		// unrotated target.
		Assert.Equal(Vector3.forward, marker.GetViewDirection(holder.transform));
		marker.parentTransformLookAtAxis = AI_RangeMarker.Axis.X;
		Assert.Equal(Vector3.right, marker.GetViewDirection(holder.transform));
		marker.parentTransformLookAtAxis = AI_RangeMarker.Axis.Y;
		Assert.Equal(Vector3.up, marker.GetViewDirection(holder.transform));
	}
}
