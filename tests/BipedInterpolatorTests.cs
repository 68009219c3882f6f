/*
 * Session scripts cover the biped finder, which fills the hand, head and foot slots and creates
 * one bone marker per bone under Bip01, and the interpolator. The interpolator takes a curve from
 * an animation clip and, on play, binds itself to a chosen AntaresInterpolator field on a target.
 * Speedometer and Tachometer are target scripts with one and two such fields; Speedo comes from
 * UserScript.dll, which is copied into the project's Plugins folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>A user's script with a field for the interpolator, and one of another type.</summary>
public class Speedometer : MonoBehaviour
{
	public AntaresInterpolator speed;
	/// <summary>
	/// A float field, which the interpolator's field list must leave out.
	/// </summary>
	public float notAnInterpolator;
}

/// <summary>A user's script with two fields for the interpolator.</summary>
public class Tachometer : MonoBehaviour
{
	public AntaresInterpolator speed;
	/// <summary>
	/// A second field, so this target's popup can pick something other than the first entry.
	/// </summary>
	public AntaresInterpolator rpm;
}

public class BipedInterpolatorTests
{
	static Session Biped()
	{
		// Two right toes, Toe0 and Toe01, check that the foot slot takes the first one.
		return new Session("new Hero", "new Bip01 Hero", "new \"Bip01 Head\" Bip01", "new \"Bip01 R Hand\" Bip01", "new \"Bip01 L Hand\" Bip01",
			"new \"Bip01 R Toe0\" Bip01", "new \"Bip01 R Toe01\" Bip01", "new \"Bip01 L Toe0\" Bip01");
	}

	[Fact]
	public void TheBipedMenuNeedsASelectionWithoutABiped()
	{
		Session session = Biped();
		Assert.Contains("is disabled", session.Run("menu Antares/Biped/Add Biped finder module"));
		session.Run("select Hero", "menu Antares/Biped/Add Biped finder module");
		Assert.Contains("is disabled", session.Run("menu Antares/Biped/Add Biped finder module"));
	}

	[Fact]
	public void TheScanFillsTheSlotsWithTheFirstToeAndOneBoneEach()
	{
		Session session = Biped();
		session.Run("select Hero", "menu Antares/Biped/Add Biped finder module", "inspect", "select Bip01", "select Hero", "inspect");
		string tree = session.Run("tree");
		Assert.Contains("+ CsBiped handRight=Bip01 R Hand, handLeft=Bip01 L Hand, head=Bip01 Head, footRight=Bip01 R Toe0, footLeft=Bip01 L Toe0, showBones=True, "
			+ "bones=[Bip01, Bip01 Head, Bip01 R Hand, Bip01 L Hand, Bip01 R Toe0, Bip01 R Toe01, Bip01 L Toe0]", tree);
		// Seven markers, one for each bone under Bip01 and none for Hero.
		Assert.Equal(7, tree.Split("+ CsBipedBone").Length - 1);
	}

	[Fact]
	public void EachPingButtonPingsItsBone()
	{
		Session session = Biped();
		session.Run("select Hero", "menu Antares/Biped/Add Biped finder module", "inspect");
		string shown = session.Run("input Right Hand=true", "input Left Hand=true", "input Head=true", "input Right Foot=true", "input Left Foot=true", "inspect");
		Assert.Contains("[Ping] Bip01 R Hand", shown);
		Assert.Contains("[Ping] Bip01 L Hand", shown);
		Assert.Contains("[Ping] Bip01 Head", shown);
		// The trailing newline shows that the ping went to Toe0 and not to Toe01.
		Assert.Contains("[Ping] Bip01 R Toe0\n", shown);
		Assert.Contains("[Ping] Bip01 L Toe0", shown);
	}

	[Fact]
	public void ShowBonesOffDestroysTheBonesAndOnRebuildsThem()
	{
		Session session = Biped();
		session.Run("select Hero", "menu Antares/Biped/Add Biped finder module", "inspect", "input Show Bones=false", "inspect");
		Assert.DoesNotContain("CsBipedBone", session.Run("tree"));
		Assert.DoesNotContain("[Gizmos", session.Run("gizmos"));
		// Selecting the bones again does not rebuild them while Show Bones is off.
		session.Run("select Bip01", "inspect", "select Hero", "inspect");
		Assert.DoesNotContain("CsBipedBone", session.Run("tree"));
		session.Run("set \"Bip01 Head\" Transform.position 0,1,0", "input Show Bones=true", "inspect");
		// After Show Bones is turned back on, the line runs from Bip01 at the origin to the head,
		// which was moved to (0,1,0).
		Assert.Contains("[Gizmos.DrawLine] (0.0, 0.0, 0.0) (0.0, 1.0, 0.0)", session.Run("gizmos"));
	}

	[Fact]
	public void TheInterpolatorMenuNeedsASelection()
	{
		Session session = new Session("new Mover");
		Assert.Contains("is disabled", session.Run("menu Antares/GameObject/Add Interpolator"));
		session.Run("select Mover", "menu Antares/GameObject/Add Interpolator");
		Assert.Contains("--- AntaresInterpolator", session.Run("inspect"));
	}

	/// <summary>A project with a clip and the user's script built apart (tests/UserScript) in Assets/Plugins.</summary>
	static Session InterpolatorWithClip(string script = "Speedometer")
	{
		// Paths and contents come in pairs; empty.anim has no content.
		string project = Session.Project("Assets/Anims/speed.anim", "0 0\n1 2\n2 1\n", "Assets/Anims/empty.anim", "");
		Directory.CreateDirectory(Path.Combine(project, "Assets", "Plugins"));
		File.Copy(Path.Combine(AppContext.BaseDirectory, "UserScript.dll"), Path.Combine(project, "Assets", "Plugins", "UserScript.dll"));
		return new Session("project " + project, "new Car", "add Car " + script, "select Car", "menu Antares/GameObject/Add Interpolator",
			"input Animation Clip=Assets/Anims/speed.anim", "inspect");
	}

	[Fact]
	public void AClipGivesItsCurveWhichShowCurveDraws()
	{
		Session session = InterpolatorWithClip();
		// Before a target is chosen, no fields are listed.
		Assert.Contains("No field found.", session.Run("inspect"));
		Assert.Contains("[Handles.DrawAAPolyLine] 64 points from (0.0, 0.0, 0.0) to (1.0, 0.5, 0.0)", session.Run("input ShowCurve=true", "inspect"));
		// a clip with no curves yet leaves none
		Assert.DoesNotContain("Exception", session.Run("input Animation Clip=Assets/Anims/empty.anim", "inspect", "scene 0 0", "input Interpolation for=Car", "inspect"));
		// The empty clip leaves the curve as None but keeps the chosen target and field.
		Assert.Contains("sourceClip=empty, curve=None, target=Car, fieldName=speed", session.Run("tree"));
	}

	[Fact]
	public void ATargetListsItsInterpolatorFieldsAndPlayBindsTheChosenOne()
	{
		Session session = InterpolatorWithClip();
		// Only AntaresInterpolator fields are offered; the float is skipped.
		string shown = session.Run("input Interpolation for=Car", "inspect");
		Assert.Contains("[Popup] Interpolation var = speed", shown);
		Assert.DoesNotContain("notAnInterpolator", shown);
		Assert.Contains("target=Car, fieldName=speed", session.Run("tree"));
		// Selecting another object and coming back keeps the chosen field.
		session.Run("new Other", "select Other", "inspect", "select Car");
		Assert.Contains("[Popup] Interpolation var = speed", session.Run("inspect"));
		session.Run("play");
		// On play, the interpolator assigns itself to Speedometer.speed, shown by its owner's
		// name, Car.
		Assert.Contains("+ Speedometer speed=Car, notAnInterpolator=0", session.Run("tree"));
		// the second field of another target, then a target with one field
		session.Run("new Dash", "add Dash Tachometer", "input Interpolation for=Dash", "inspect", "input Interpolation var=rpm", "inspect", "input Interpolation for=Car", "inspect");
		// Returning to a target with one field shows speed, not the rpm picked for Dash.
		Assert.Contains("[Popup] Interpolation var = speed", session.Run("inspect"));
	}

	[Fact]
	public void AUsersScriptUnderAssetsIsLoadedWithTheProjectAndPlayBindsItsField()
	{
		Session session = InterpolatorWithClip("Speedo");
		session.Run("input Interpolation for=Car", "inspect", "play");
		Assert.Contains("+ Speedo speed=Car", session.Run("tree"));
	}

	[Fact]
	public void ATargetWithoutInterpolatorFieldsFindsNone()
	{
		Session session = InterpolatorWithClip();
		session.Run("new Plain", "input Interpolation for=Plain", "inspect");
		Assert.Contains("No field found.", session.Run("inspect"));
		// Plain has no fields, so fieldName stays empty.
		Assert.Contains("target=Plain, fieldName=", session.Run("tree"));
	}

	[Fact]
	public void ResetAllSettingsForgetsTheChoices()
	{
		Session session = InterpolatorWithClip();
		session.Run("input Interpolation for=Car", "inspect", "input Reset All settings=true", "inspect");
		// Reset clears the clip, curve, target and field.
		Assert.Contains("+ AntaresInterpolator sourceClip=None, curve=None, target=None, fieldName=", session.Run("tree"));
	}
}
