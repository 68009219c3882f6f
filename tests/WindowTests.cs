using System.IO;
using Xunit;

public class WindowTests
{
	static string Project()
	{
		return Session.Project("Assets/Scripts/TerrainSetNeighbors.cs", "a\nb\nc\n", "Assets/Scripts/Mover.js", "1\n2\n", "Assets/Antares/AI_Range.cs", "x\ny\nz\nw\n",
			"Assets/Prefabs/Crate.prefab", "p", "Assets/Prefabs/Barrel.prefab", "p", "Assets/Models/Tree.fbx", "m", "Assets/Textures/bark.png", "t", "Assets/Textures/leaf.jpg", "t",
			"Assets/Materials/Wood.mat", "_MainTex: Assets/Textures/bark.png\n_BumpMap: Assets/Textures/leaf.jpg\n", "Assets/Materials/Bark.mat", "_MainTex: Assets/Textures/bark.png\n",
			"Assets/Sounds/hit.wav", "s");
	}

	static Session Browser()
	{
		return new Session("project " + Project(), "new T1", "add T1 TerrainSetNeighbors", "new T2", "add T2 TerrainSetNeighbors", "menu Antares/Open Antares Browser");
	}

	[Fact]
	public void ScriptsTabListsScriptsAndCountsTheirLines()
	{
		Session session = Browser();
		string shown = session.Run("window AntaresEdMainWindow");
		Assert.Contains("[ObjectField]  = TerrainSetNeighbors\n[Button] search\n[ObjectField]  = Mover\n[Button] search\n[Label] Total C# lines count : 3\n[Label] Total JavaScript lines count : 2\n[Label] Total scripts lines count : 5\n[Label] Total scripts count : 2", shown);
		shown = session.Run("input Ignore Antares Scripts=false", "input *.js=false", "window AntaresEdMainWindow");
		Assert.Contains("[Label] Total C# lines count : 7", shown);
		Assert.Contains("[Label] Total scripts lines count : 7\n[Label] Total scripts count : 2", shown);
	}

	[Fact]
	public void SearchShowsTheLineCountAndTheObjectsCarryingTheScriptAndSelectAllSelectsThem()
	{
		Session session = Browser();
		session.Run("window AntaresEdMainWindow", "input search=true", "window AntaresEdMainWindow");
		string shown = session.Run("input Select All=true", "window AntaresEdMainWindow");
		Assert.Contains("[Label] Lines Count : 3", shown);
		Assert.Contains("[Button] Select All\n[Ping] T1\n[Ping] T2", shown);
		Assert.Contains("--- TerrainSetNeighbors", session.Run("inspect"));
		Assert.Contains("= T2", shown);
		// a script whose class is not found (Mover.js) is searched too
		Assert.Contains("[Label] Total scripts count : 2", session.Run("input search=true", "window AntaresEdMainWindow"));
		Assert.Contains("[Label] Lines Count : 2", session.Run("window AntaresEdMainWindow"));
	}

	[Fact]
	public void ExportToBundleListsPrefabsAndModelsAndExportsTheMarkedOnes()
	{
		string out1 = Path.Combine(Path.GetTempPath(), "antares-bundles-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(out1);
		Session session = Browser();
		string shown = session.Run("input Assets=true", "window AntaresEdMainWindow", "input All Objects=true", "window AntaresEdMainWindow");
		Assert.Contains("[Label] Total Objects Found : 3", shown);
		Assert.Contains("[Foldout] All Objects = True\n[Toggle] Select All  (3 Objects) = False\n[ObjectField] Objects Selected : 0 = Crate\n[Button] <<\n[ObjectField] Objects Selected : 0 = Barrel\n[Button] <<\n[ObjectField] Objects Selected : 0 = Tree", shown);
		Assert.Contains("Assets/Models = False", shown);
		session.Run("input <<=true", "input <<#3=true", "window AntaresEdMainWindow", "input >>=true", "window AntaresEdMainWindow");
		Assert.Contains("[Log] Total Objects Exported : 1", session.Run("savepanel " + out1, "input Export=true", "window AntaresEdMainWindow"));
		Assert.Equal(new[] { Path.Combine(out1, "Tree.unity3d") }, Directory.GetFiles(out1));
		Assert.StartsWith("main: Assets/Models/Tree.fbx\n", File.ReadAllText(Path.Combine(out1, "Tree.unity3d")));
		// two assets of one name, from two folders, go to two bundles
		string out2 = Path.Combine(out1, "twins");
		Directory.CreateDirectory(out2);
		session = new Session("project " + Session.Project("Assets/Models/Tree.fbx", "m", "Assets/Prefabs/Tree.prefab", "p"), "menu Antares/Open Antares Browser", "input Assets=true", "window AntaresEdMainWindow",
			"input All Objects=true", "window AntaresEdMainWindow", "input Select All  (2 Objects)=true", "window AntaresEdMainWindow", "savepanel " + out2, "input Export=true", "window AntaresEdMainWindow");
		Assert.Equal(2, Directory.GetFiles(out2).Length);
	}

	[Fact]
	public void FindTexturesListsEachTextureWithTheMaterialsUsingIt()
	{
		Session session = Browser();
		session.Run("input Assets=true", "window AntaresEdMainWindow", "input Find Assets=true", "window AntaresEdMainWindow");
		string shown = session.Run("input All Objects=true", "input Materials (2)=true", "window AntaresEdMainWindow");
		Assert.Contains("[Label] Total Textures in Project : 2", shown);
		Assert.Contains("= leaf\n[Foldout] Materials (1) = False\n", shown);
		Assert.Contains("= bark\n[Foldout] Materials (2) = True\n[ObjectField] Total Textures in Project : 2 = Wood\n[ObjectField] Total Textures in Project : 2 = Bark", shown);
	}

	[Fact]
	public void EditLanguageSwitchesToRussianAndBackAndExitCloses()
	{
		Session session = Browser();
		session.Run("input Edit=Language", "window AntaresEdMainWindow", "input Русский=true", "window AntaresEdMainWindow");
		Assert.Contains("[Button] Помочь Проекту", session.Run("window AntaresEdMainWindow"));
		session.Run("menu Antares/Open Antares Browser");
		Assert.Contains("[Label] Всего скриптов : 2", session.Run("window AntaresEdMainWindow"));
		session.Run("input English=true", "window AntaresEdMainWindow");
		Assert.Contains("[Button] Donate", session.Run("window AntaresEdMainWindow"));
		Assert.Contains("[OpenURL] http://shop.antares.example/", session.Run("input Donate=true", "window AntaresEdMainWindow"));
		session.Run("input Edit=Exit", "window AntaresEdMainWindow");
		Assert.Contains("window AntaresEdMainWindow is not open", session.Run("window AntaresEdMainWindow"));
	}

	[Fact]
	public void BasketSortsDroppedObjectsIntoKinds()
	{
		Session session = new Session("project " + Project(), "new Rock", "new Stone", "menu Antares/BASKET");
		Assert.Contains("[Notification] Received : 2 objects", session.Run("drop AntaresBasket Rock Stone"));
		Assert.Contains("[Notification] Received : 2 objects", session.Run("drop AntaresBasket Assets/Prefabs/Crate.prefab Assets/Prefabs/Barrel.prefab"));
		Assert.Contains("[Notification] Received : 1 objects", session.Run("drop AntaresBasket Assets/Scripts/Mover.js"));
		Assert.Contains("[Notification] Received : 2 objects", session.Run("drop AntaresBasket Assets/Textures/bark.png Assets/Textures/leaf.jpg"));
		Assert.Contains("[Notification] Received : 1 objects", session.Run("drop AntaresBasket Assets/Materials/Wood.mat"));
		Assert.Contains("[Notification] Received : 1 objects", session.Run("drop AntaresBasket Assets/Sounds/hit.wav"));
		Assert.DoesNotContain("[Log]", session.Run("drop AntaresBasket"));
		Assert.Contains("= hit\n", session.Run("window AntaresBasket"));
		Assert.Contains("= Rock\n[Button] Remove\n[RepeatButton] Push & Drag\n[ObjectField] 2009 - ", session.Run("input GameObject=GameObject", "window AntaresBasket"));
		Assert.Contains("= Crate\n[Button] Remove\n[RepeatButton] Push & Drag\n[ObjectField] 2009 - ", session.Run("input Prefab=Prefab", "window AntaresBasket"));
		session.Run("input Remove=true", "window AntaresBasket");
		Assert.DoesNotContain("Crate", session.Run("window AntaresBasket"));
		Assert.DoesNotContain("Crate", session.Run("input GameObject=GameObject", "window AntaresBasket"));
		Assert.Contains("= Mover\n", session.Run("input Script=Script", "window AntaresBasket"));
		Assert.Contains("= leaf\n", session.Run("input Texture=Texture", "window AntaresBasket"));
		Assert.Contains("= Wood\n", session.Run("input Material=Material", "window AntaresBasket"));
	}

	[Fact]
	public void BasketColoursAreAddedAndRemoved()
	{
		Session session = new Session("menu Antares/BASKET", "input Color=Color", "window AntaresBasket", "input Add Color=true", "window AntaresBasket", "input Add Color=true", "window AntaresBasket");
		session.Run("input 2009 - " + System.DateTime.Now.Year + "#2=1,0,0,1", "input Remove=true", "window AntaresBasket");
		string shown = session.Run("window AntaresBasket");
		Assert.Equal(1, shown.Split("[ColorField]").Length - 1);
		Assert.Contains("RGBA(1.000, 0.000, 0.000, 1.000)", shown);
	}

	[Fact]
	public void BasketExportsTheDroppedAssetsAroundTheMainAsset()
	{
		string bundle = Path.Combine(Path.GetTempPath(), "antares-basket-" + System.Guid.NewGuid().ToString("N") + ".unity3d");
		Session session = new Session("project " + Project(), "new Rock", "menu Antares/BASKET", "input Export=Export", "window AntaresBasket");
		Assert.Contains("[Notification] Received : 2 objects", session.Run("drop AntaresBasket Assets/Prefabs/Crate.prefab Assets/Textures/bark.png Rock"));
		Assert.Contains("[Notification] You must select Main Object", session.Run("input Export selected=true", "window AntaresBasket"));
		session.Run("input Main Asset=true", "window AntaresBasket");
		Assert.Contains("[Notification] Done", session.Run("savepanel " + bundle, "input Export selected=true", "window AntaresBasket"));
		Assert.Equal("main: Assets/Prefabs/Crate.prefab\nasset: Assets/Textures/bark.png\noptions: CollectDependencies\n", File.ReadAllText(bundle));
	}

	static Session Dublicator()
	{
		return new Session("new Source", "add Source TerrainSetNeighbors", "set Source TerrainSetNeighbors.dinamic true", "new Right", "add Right Terrain",
			"set Source TerrainSetNeighbors.right Right", "new A", "new A1 A", "new B", "menu Obvobex/DUBLICATOR");
	}

	[Fact]
	public void DublicatorListsTheDroppedComponentsFieldsAndProperties()
	{
		Session session = Dublicator();
		Assert.Contains("[Notification] Received Component : Terrain Set Neighbors (Script)", session.Run("drop WizardObvobexMultiComponentsSetting Source.TerrainSetNeighbors"));
		string shown = session.Run("window WizardObvobexMultiComponentsSetting");
		Assert.Contains("[Toggle] Left = True\n[Toggle] Top = True\n[Toggle] Right = True\n[Toggle] Bottom = True\n[Toggle] Dinamic = True\n[Toggle] Enabled = False\n[Toggle] Name = False", shown);
		session.Run("drop WizardObvobexMultiComponentsSetting A B");
		Assert.DoesNotContain("= A1", session.Run("window WizardObvobexMultiComponentsSetting"));
		session.Run("input Select childrens=true", "window WizardObvobexMultiComponentsSetting", "input Reset=true", "window WizardObvobexMultiComponentsSetting");
		Assert.Contains("STEP 1", session.Run("window WizardObvobexMultiComponentsSetting"));
	}

	[Fact]
	public void DublicatorAddsTheComponentWithTheTickedValuesAndRemovesIt()
	{
		Session session = Dublicator();
		session.Run("drop WizardObvobexMultiComponentsSetting Source.TerrainSetNeighbors", "input Select childrens=true", "window WizardObvobexMultiComponentsSetting");
		session.Run("new A2 A1", "drop WizardObvobexMultiComponentsSetting A B", "input Dinamic=false", "window WizardObvobexMultiComponentsSetting");
		string shown = session.Run("window WizardObvobexMultiComponentsSetting");
		Assert.Contains("= A\n[Button] Remove\n[ObjectField] Objects to which the component and its settings  will be added = A1\n", shown);
		Assert.Equal(1, shown.Split("= A2\n").Length - 1);
		Assert.Contains("[Notification] Done", session.Run("input Add component=true", "window WizardObvobexMultiComponentsSetting"));
		string tree = session.Run("tree");
		Assert.Contains("A (0.0, 0.0, 0.0)\n  + TerrainSetNeighbors left=None, top=None, right=Right, bottom=None, dinamic=False\n  A1 (0.0, 0.0, 0.0)\n    + TerrainSetNeighbors left=None, top=None, right=Right", tree);
		Assert.Contains("B (0.0, 0.0, 0.0)\n  + TerrainSetNeighbors", tree);
		session.Run("input Remove component=true", "window WizardObvobexMultiComponentsSetting");
		Assert.Equal(1, session.Run("tree").Split("+ TerrainSetNeighbors").Length - 1);
		session.Run("input Close=true", "window WizardObvobexMultiComponentsSetting");
		Assert.Contains("is not open", session.Run("window WizardObvobexMultiComponentsSetting"));
	}
}
