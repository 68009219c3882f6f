using Xunit;

public class GameObjectMenuTests
{
	[Fact]
	public void AddParentPutsTheSelectedObjectsUnderANewParent()
	{
		Session session = new Session("new A", "new B", "select A,B", "menu Antares/GameObject/Add Parent");
		Assert.Contains("_Parent (0.0, 0.0, 0.0)\n  A (0.0, 0.0, 0.0)\n  B (0.0, 0.0, 0.0)", session.Run("tree"));
	}
}
