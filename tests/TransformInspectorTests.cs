using Xunit;

public class TransformInspectorTests
{
	[Fact]
	public void FieldsMoveRotateAndScaleTheObjectAndTheChildrenAreCounted()
	{
		Session session = new Session("new A", "new B A", "new C B", "select A");
		string shown = session.Run("input Position=1,2,3", "input Rotation=0,90,0", "input Scale=2,2,2", "inspect");
		Assert.Contains("[Label] Total Childs Count : 2", shown);
		Assert.Contains("A (1.0, 2.0, 3.0) rot=(0.0, 90.0, 0.0) scale=(2.0, 2.0, 2.0)", session.Run("tree"));
		Assert.Contains("[Vector3Field] Rotation = (0.0, 90.0, 0.0)", session.Run("inspect"));
	}

	[Fact]
	public void AddAntaresAddonAddsItOnceAndCreatesOneController()
	{
		Session session = new Session("new A", "new B", "select A", "input Add Antares Addon=true", "inspect");
		Assert.Contains("[Button] Add Antares Addon (disabled)", session.Run("inspect"));
		session.Run("select B", "input Add Antares Addon=true", "inspect");
		string tree = session.Run("tree");
		Assert.Equal(1, tree.Split("+ AntaresAddonController").Length - 1);
		Assert.Equal(2, tree.Split("+ AntaresAddon ").Length - 1);
	}

	[Fact]
	public void SetPositionPutsTheObjectWhereTheSceneClickHitsTheGround()
	{
		Session session = new Session("new Ground", "add Ground Terrain", "set Ground Transform.position 0,2,0", "new A", "select A",
			"input More Antares options=true", "inspect", "input Set Position=true", "inspect", "scene 7 9");
		Assert.Contains("A (7.0, 2.0, 9.0)", session.Run("tree"));
		session.Run("scene 1 1");
		Assert.Contains("A (7.0, 2.0, 9.0)", session.Run("tree"));
	}

	[Fact]
	public void RandomPositionStaysWithinTheSidesAndRandomAnglesTurnTheTickedAxesOnly()
	{
		Session session = new Session("new A", "new B", "select A,B", "input More Antares options=true", "input x=4", "input z=0", "input Random angle around Y axe=true", "inspect");
		session.Run("input Random Position=true", "input Random Angles=true", "inspect");
		string tree = session.Run("tree");
		Assert.Matches(@"A \(-?[0-2]\.\d, 0\.0, 0\.0\)( rot=\(0\.0, \d+\.0, 0\.0\))?\n", tree);
		Assert.Matches(@"B \(-?[0-2]\.\d, 0\.0, 0\.0\)( rot=\(0\.0, \d+\.0, 0\.0\))?\n", tree);
		session.Run("input Rotation=30,0,0", "inspect", "input Set angles to 0=true", "inspect");
		Assert.Matches(@"A \(-?[0-2]\.\d, 0\.0, 0\.0\) rot=\(30\.0, 0\.0, 0\.0\)\n", session.Run("tree"));
	}

	[Fact]
	public void ParentAllSelectedNeedsTwoObjects()
	{
		Session session = new Session("new A", "select A", "input More Antares options=true");
		Assert.Contains("[Button] Parent All Selected (disabled)", session.Run("inspect"));
		session.Run("new B", "select A,B", "input Parent All Selected=true", "inspect");
		Assert.Contains("_Parent (0.0, 0.0, 0.0)\n  A (0.0, 0.0, 0.0)\n  B (0.0, 0.0, 0.0)", session.Run("tree"));
	}

	[Fact]
	public void CreateEmptyParentStandsAtTheMeshCentre()
	{
		Session session = CurveTests.CurveWithRoad();
		session.Run("select Curve Road", "input More Antares options=true", "inspect", "input Create Empty Parent=true", "inspect");
		Assert.Contains("Curve Road_parent (5.0, 0.1, 0.0)\n  Curve Road (0.0, 0.0, 0.0)", session.Run("tree"));
	}

	[Fact]
	public void MakeBrushClonesTheSelectionAndAClickPaintsCopiesOnTheGround()
	{
		Session session = new Session("new Ground", "add Ground Terrain", "new Bush", "set Bush Transform.position 2,0,0", "new Stone",
			"select Bush,Stone", "input More Antares options=true", "input Make Brush!=true", "inspect");
		string tree = session.Run("tree");
		Assert.Contains("BrushParent (1.0, 0.0, 0.0)\n  Bush(Clone) (2.0, 0.0, 0.0)", tree);
		Assert.Contains("  Decal (0.0, 0.0, 0.0)\n    Decal Point 0", tree);
		Assert.Contains("[Debug.DrawLine]", session.Run("scene 50 40"));
		tree = session.Run("tree");
		Assert.Contains("\nBush(Clone)(Clone) (51.0, 0.0, 40.0)\nStone(Clone)(Clone) (49.0, 0.0, 40.0)", tree);
		session.Run("input Make Brush!=true", "inspect");
		tree = session.Run("tree");
		Assert.DoesNotContain("BrushParent", tree);
		Assert.Contains("Bush(Clone)(Clone)", tree);
	}

	[Fact]
	public void HideInHierarchyButtonTogglesTheMarkAndExpendOpensMoreOptionsEverywhere()
	{
		Session session = new Session("new A", "new B", "select A", "input More Antares options=true", "input Hide in Hierarchy=true", "input Open this foldout in all inspectors=true", "inspect");
		Assert.Contains("A (0.0, 0.0, 0.0) [HideInHierarchy]", session.Run("tree"));
		session.Run("input Hide in Hierarchy=true", "inspect");
		Assert.Contains("A (0.0, 0.0, 0.0)\n", session.Run("tree"));
		Assert.Contains("[Button] Make Brush!", session.Run("select B", "inspect"));
	}
}
