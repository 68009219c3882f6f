/*
 * Xunit tests drive the editor through Session command scripts (menu, input, inspect, tree,
 * gizmos, play) and assert on the printed text, while a few tests build GameObjects directly. The
 * About tests point http_proxy at a local UpdateServer so the stub WWW's version request reaches
 * it, and they restore the variable afterwards. The other tests cover the help PDFs, freezing
 * objects, terrain neighbours, per-layer camera cull distances, joint gizmos, and decal draping
 * onto a Terrain, which the stub Physics treats as a flat plane.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class AboutAndToolsTests
{
	/// <summary>Opens the About window against the update server stand-in holding the given newest version.</summary>
	static string About(string newest, params string[] then)
	{
		// Port 0 lets the OS choose a free port, so several runs never collide; the chosen port is
		// read back from LocalEndpoint.
		TcpListener server = UpdateServer.Start(newest, 0);
		// The old value is kept so finally can restore it; if it was unset, the port 9 address is
		// what gets written back.
		string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? "http://127.0.0.1:9";
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		try
		{
			// The loop climbs from the test binary's folder through its parents until one holds
			// AntaresVersion.txt, whose text becomes the project's version file.
			string dir = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "AntaresVersion.txt"))) dir = Path.GetDirectoryName(dir);
			string project = Session.Project("Assets/Antares/AntaresVersion.txt", File.ReadAllText(Path.Combine(dir, "AntaresVersion.txt")));
			Session session = new Session("project " + project, "menu Antares/HELP/About Antares Project");
			string shown = "";
			// Polls up to 50 times at 100 ms, about five seconds, until the window shows version
			// 1.0 and, unless the newest is also 1.0, the offer of a new version. It stops as soon
			// as both hold, so a slow reply only costs time.
			for (int i = 0; i < 50 && !(shown.Contains("CURRENT VERSION : 1.0") && (newest == "1.0" || shown.Contains("Get new version now!"))); i++)
			{
				Thread.Sleep(100);
				shown = session.Run("window WizardAntaresAbout");
			}
			// The window is rendered once more, then the extra commands run, and both outputs are
			// joined for the caller's assertions.
			return session.Run("window WizardAntaresAbout") + session.Run(then);
		}
		finally
		{
			Environment.SetEnvironmentVariable("http_proxy", proxy);
			// Stopping the listener makes its blocking accept throw SocketException, which ends
			// the server's background thread.
			server.Stop();
		}
	}

	[Fact]
	public void AboutShowsTheVersionAndOffersANewerOne()
	{
		// With 9.9 as newest the server replies with "9.9" rather than "ok", so an offer appears;
		// both buttons are pressed and the window is drawn again before an object is inspected.
		string shown = About("9.9", "input Get new version now!=true", "input Donation=true", "window WizardAntaresAbout", "new A", "select A", "inspect");
		Assert.Contains("CURRENT VERSION : 1.0", shown);
		Assert.Contains("[OpenURL] http://guild.antares.example/", shown);
		Assert.Contains("[OpenURL] http://shop.antares.example/", shown);
		// Only the text after "> inspect" is searched, so the label and the highlighted button
		// must appear in the inspector's output, not in the window's.
		string inspector = shown.Substring(shown.IndexOf("> inspect"));
		Assert.Contains("[DropShadowLabel] ANTARES ® 1.0", inspector);
		Assert.Contains("[Button] Get new version! (highlighted)", inspector);
	}

	[Fact]
	public void AboutOffersNothingWhenTheVersionIsTheNewest()
	{
		// The version sent matches the server's newest, so it replies "ok" and nothing is offered.
		string shown = About("1.0");
		Assert.Contains("CURRENT VERSION : 1.0", shown);
		Assert.DoesNotContain("new version", shown);
	}

	[Fact]
	public void HelpMenusOpenThePdfs()
	{
		Session session = new Session();
		Assert.Contains("[OpenURL] http://www.antares.example/ANTARES/AntaresBrowser_en.pdf", session.Run("menu Antares/HELP/Open online PDF (eng)"));
		Assert.Contains("[OpenURL] http://www.antares.example/ANTARES/AntaresBrowser_rus.pdf", session.Run("menu Antares/HELP/Open online PDF (rus)"));
	}

	[Fact]
	public void FreezHidesTheObjectAndItsChildrenAndAgainRestoresThem()
	{
		Session session = new Session("new House", "new Door House", "new Knob Door", "select House", "menu Obvobex/Hide or Freez/Freez Object");
		Assert.Contains("House (0.0, 0.0, 0.0) [HideInHierarchy]\n  + TakeYourHandOFF\n  Door (0.0, 0.0, 0.0) [HideInHierarchy]\n    + TakeYourHandOFF\n    Knob (0.0, 0.0, 0.0) [HideInHierarchy]", session.Run("tree"));
		session.Run("menu CONTEXT/Transform/Freez");
		Assert.Contains("House (0.0, 0.0, 0.0)\n  + TakeYourHandOFF\n  Door (0.0, 0.0, 0.0)\n    + TakeYourHandOFF\n    Knob (0.0, 0.0, 0.0)\n", session.Run("tree"));
		session.Run("menu Obvobex/Hide or Freez/Freez all unfreezed");
		// Splitting on the marker gives one more piece than there are markers, so 3 means House,
		// Door and Knob are all hidden again.
		Assert.Equal(3, session.Run("tree").Split("[HideInHierarchy]").Length - 1);
		session.Run("menu Obvobex/Hide or Freez/UnFreez all freezed");
		Assert.DoesNotContain("[HideInHierarchy]", session.Run("tree"));
		session.Run("menu CONTEXT/Transform/Freez all unfreezed", "menu CONTEXT/TakeYourHandOFF/Restore Editing Mode");
		Assert.DoesNotContain("[HideInHierarchy]", session.Run("tree"));
	}

	[Fact]
	public void PlayRestoresEditingOfAFrozenObject()
	{
		Session session = new Session("new House", "new Door House", "select House", "menu Obvobex/Hide or Freez/Freez Object", "update");
		Assert.Contains("[HideInHierarchy]", session.Run("tree"));
		session.Run("play");
		Assert.DoesNotContain("[HideInHierarchy]", session.Run("tree"));
	}

	[Fact]
	public void TerrainNeighboursAreSetOnStartEachFixedUpdateWhenDinamicAndFromTheContextMenu()
	{
		Session session = new Session("new T0", "add T0 Terrain", "new T1", "add T1 Terrain", "add T0 TerrainSetNeighbors", "set T0 TerrainSetNeighbors.right T1", "play");
		Assert.Contains("+ Terrain leftNeighbor=None, topNeighbor=None, rightNeighbor=T1, bottomNeighbor=None", session.Run("tree"));
		// With dinamic off, a second play leaves left as None; only once dinamic is on does the
		// next play pick up the left neighbour.
		session.Run("set T0 TerrainSetNeighbors.left T1", "play");
		Assert.Contains("+ Terrain leftNeighbor=None, topNeighbor=None, rightNeighbor=T1", session.Run("tree"));
		session.Run("set T0 TerrainSetNeighbors.dinamic true", "play");
		Assert.Contains("+ Terrain leftNeighbor=T1, topNeighbor=None, rightNeighbor=T1", session.Run("tree"));
		session.Run("set T0 TerrainSetNeighbors.dinamic false", "set T0 TerrainSetNeighbors.top T1", "select T0", "menu CONTEXT/TerrainSetNeighbors/SetNeoNeighbors");
		Assert.Contains("+ Terrain leftNeighbor=T1, topNeighbor=T1, rightNeighbor=T1", session.Run("tree"));
		// the context menu before Start has run
		session.Run("new T2", "add T2 Terrain", "add T2 TerrainSetNeighbors", "set T2 TerrainSetNeighbors.bottom T1", "select T2", "menu CONTEXT/TerrainSetNeighbors/SetNeoNeighbors");
		Assert.Contains("+ Terrain leftNeighbor=None, topNeighbor=None, rightNeighbor=None, bottomNeighbor=T1", session.Run("tree"));
	}

	[Fact]
	public void CameraLayersDistanceListsTheRenderedLayersAndStoresAnEditedDistance()
	{
		Session session = new Session("new Cam");
		Assert.Contains("is disabled", session.Run("select Cam", "menu Antares/Camera/Add Camera Layers Distance component"));
		session.Run("add Cam Camera", "menu Antares/Camera/Add Camera Layers Distance component");
		Assert.Contains("is disabled", session.Run("menu Antares/Camera/Add Camera Layers Distance component"));
		// Mask 17 is bits 0 and 4, so only Default and Water are listed; bit 1 (TransparentFX) is
		// clear.
		string shown = session.Run("set Cam Camera.cullingMask 17", "inspect");
		Assert.Contains("[Button] Default\n[Label]  Distance : \n[FloatField] Distance = Infinity\n[Button] Water\n[Label]  Distance : \n[FloatField] Distance = Infinity", shown);
		Assert.DoesNotContain("TransparentFX", shown);
		Assert.Contains("+ CameraLayersDistance layerCullDistances=None", session.Run("tree"));
		// Distance#2 is the second Distance field, which is Water's, so 80 is stored at index 4 of
		// the 32 slots. Index 0 holds Infinity and the others hold 0.
		session.Run("input Distance#2=80", "inspect");
		Assert.Contains("+ CameraLayersDistance layerCullDistances=[Infinity, 0, 0, 0, 80, 0", session.Run("tree"));
		Assert.Contains("[Button] Water\n[Label]  Distance : \n[FloatField] Distance = 80", session.Run("inspect"));
	}

	[Fact]
	public void OnStartTheCameraGetsTheStoredDistances()
	{
		GameObject cam = new GameObject("cam", typeof(Camera), typeof(CameraLayersDistance));
		CameraLayersDistance layers = cam.GetComponent<CameraLayersDistance>();
		// Before any mask is set, layer 31 counts as rendered; after the mask is set to 1, only
		// layer 0 is rendered, so layer 4 is not.
		Assert.True(layers.HasLayer(31));
		cam.GetComponent<Camera>().cullingMask = 1;
		Assert.False(layers.HasLayer(4));
		layers.layerCullDistances = new float[32];
		layers.layerCullDistances[4] = 80;
		// Start is sent by hand so that the stored distances are copied onto the Camera.
		UnityEngine.Scene.SendMessage(layers, "Start");
		Assert.Equal(80, cam.GetComponent<Camera>().layerCullDistances[4]);
	}

	[Fact]
	public void JointGizmosDrawTheBodiesTheLineTheIconAndTheConnectedMesh()
	{
		Session session = CurveTests.CurveWithRoad();
		session.Run("new Arm", "add Arm FixedJoint", "select Arm");
		Assert.DoesNotContain("[Gizmos.DrawIcon]", session.Run("gizmos"));
		session.Run("add Arm Rigidbody", "set Arm Rigidbody.centerOfMass 0,1,0", "add \"Curve Road\" Rigidbody", "set Arm FixedJoint.connectedBody \"Curve Road\"");
		string shown = session.Run("gizmos");
		// The green sphere marks the centre of mass at (0,1,0), the icon and small sphere mark the
		// joint's position, the yellow line joins them, and the grey line is drawn on the
		// connected body's mesh.
		Assert.Contains("[Gizmos.DrawWireSphere] (0.0, 1.0, 0.0) 0.05 RGBA(0.000, 1.000, 0.000, 1.000)\n[Gizmos.DrawIcon] (0.0, 0.0, 0.0) Antares/KLIK_10.tif\n[Gizmos.DrawWireSphere] (0.0, 0.0, 0.0) 0.03", shown);
		Assert.Contains("[Gizmos.DrawLine] (0.0, 1.0, 0.0) (0.0, 0.0, 0.0) RGBA(1.000, 0.922, 0.016, 1.000)\n[Gizmos.DrawLine] (9.4, 0.1, -2.0) (10.0, 0.1, -2.0) RGBA(0.500, 0.500, 0.500, 1.000)", shown);
		session.Run("new Door", "add Door HingeJoint", "add Door Rigidbody", "set Door HingeJoint.anchor 0,0,1", "select Door");
		// For the hinge, the sphere and icon sit at its anchor (0,0,1), not at the object's
		// origin.
		Assert.Contains("[Gizmos.DrawWireSphere] (0.0, 0.0, 1.0) 0.05 RGBA(0.000, 1.000, 0.000, 1.000)\n[Gizmos.DrawIcon] (0.0, 0.0, 1.0) Antares/KLIK_10.tif", session.Run("gizmos"));
	}

	[Fact]
	public void ADecalIsDrapedOntoTheGround()
	{
		GameObject ground = new GameObject("decal ground", typeof(Terrain));
		ground.transform.position = new Vector3(0, 1, 0);
		AntaresDecal.Decal decal = AntaresDecal.CreateDecal(null);
		decal.decalTransform.position = new Vector3(5, 3, 5);
		// The ground plane is at y 1 and the decal at y 3, so the local height is 1 - 3 + 0.1 =
		// -1.9. The 3 by 3 grid runs from -0.5 to 0.5.
		AntaresDecal.UpdateDecalPosition(decal, 0.1f, 1f, 10f, false);
		Vector3[] vertices = decal.decalMesh.vertices;
		Assert.Equal(9, vertices.Length);
		Assert.Equal(new Vector3(-0.5f, -1.9f, -0.5f), vertices[0]);
		Assert.Equal(new Vector3(0.5f, -1.9f, 0.5f), vertices[8]);
		Assert.Same(decal.decalMesh, decal.decalGameObject.GetComponent<MeshFilter>().sharedMesh);
		// The terrain is destroyed because every Terrain that still exists is ground for later
		// raycasts.
		UnityEngine.Object.DestroyImmediate(ground);
	}
}
