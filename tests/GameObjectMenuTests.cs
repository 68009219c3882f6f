using Xunit;

public class GameObjectMenuTests
{
	[Fact]
	public void AddParentPutsTheSelectedObjectsUnderANewParent()
	{
		Session session = new Session("new A", "new B", "set B Transform.position 1,0,0", "select A,B", "menu Antares/GameObject/Add Parent");
		Assert.Contains("_Parent (0.0, 0.0, 0.0)\n  A (0.0, 0.0, 0.0)\n  B (1.0, 0.0, 0.0)", session.Run("tree"));
	}

	[Fact]
	public void AddChildAndAddParentNeedASelection()
	{
		Session session = new Session();
		Assert.Contains("[Menu] Antares/GameObject/Add Child is disabled", session.Run("menu Antares/GameObject/Add Child"));
		Assert.Contains("[Menu] Antares/GameObject/Add Parent is disabled", session.Run("menu Antares/GameObject/Add Parent"));
		session.Run("new A", "select A", "menu Antares/GameObject/Add Child", "menu Antares/GameObject/Add Child");
		Assert.Contains("A (0.0, 0.0, 0.0)\n  _Child (0.0, 0.0, 0.0)\n    _Child", session.Run("tree"));
	}

	[Fact]
	public void HideInHierarchyTogglesAndTheHideMenusFollowTheMark()
	{
		Session session = new Session("new A", "select A", "menu CONTEXT/Transform/Hide in Hierarchy");
		Assert.Contains("A (0.0, 0.0, 0.0) [HideInHierarchy]\n  + AntaresAddon", session.Run("tree"));
		session.Run("menu Antares/Hide or Freez/Unhide all hided objects");
		Assert.Contains("A (0.0, 0.0, 0.0)\n  + AntaresAddon objectDescription=, descFoldout=False, descriptionScroll=(0.0, 0.0), multiTagFoldout=False, hideInHierarchy=True", session.Run("tree"));
		session.Run("menu Antares/Hide or Freez/Hide all 'marked as hided' objects");
		Assert.Contains("A (0.0, 0.0, 0.0) [HideInHierarchy]", session.Run("tree"));
		session.Run("menu CONTEXT/Transform/Hide in Hierarchy", "menu Antares/Hide or Freez/Hide all 'marked as hided' objects");
		Assert.Contains("A (0.0, 0.0, 0.0)\n", session.Run("tree"));
	}

	[Fact]
	public void ApplyChangesToPrefabsWritesTheInstanceBackToItsPrefab()
	{
		string project = Session.Project("Assets/Prefabs/Crate.prefab", "prefab");
		Session session = new Session("project " + project, "new Assets/Prefabs/Crate.prefab", "new Lid Crate", "add Crate AntaresAddon", "new Box", "select Crate,Box",
			"set Crate Transform.localScale 2,2,2", "set Crate Transform.eulerAngles 0,90,0");
		Assert.Contains("[Progress] Apply changes to selected prefabs | Apply to : Crate", session.Run("menu Antares/Selection/Apply changes to prefabs"));
		session.Run("new Assets/Prefabs/Crate.prefab Box");
		Assert.Contains("Box (0.0, 0.0, 0.0)\n  Crate (0.0, 0.0, 0.0) rot=(0.0, 90.0, 0.0) scale=(2.0, 2.0, 2.0)\n    + AntaresAddon objectDescription=, descFoldout=False, descriptionScroll=(0.0, 0.0), multiTagFoldout=False, hideInHierarchy=False\n    Lid", session.Run("tree"));
	}
}
