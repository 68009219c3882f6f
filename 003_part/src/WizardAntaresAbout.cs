/*
 * About window that shows the package's current version, offers an update button when a newer one
 * is reported, and lists project text in a scroll view. GetVersion starts one background thread
 * the first time it is called with no version known; that thread reads a local version file, sends
 * that version to a remote endpoint, and stores the results in the static currentVersion and
 * newVersion. OnGUI reads those statics on each pass, so the label and update button appear once
 * the thread has filled them.
 */
using UnityEditor;
using UnityEngine;
using System.Threading;
using System.IO;

using static AntaresGameObjectCustom;

/// <summary>
/// Wizard antares about.
/// </summary>
public class WizardAntaresAbout : EditorWindow
{
	/// <summary>
	/// Set only by CreateWindow; OnGUI reads its position, so the window must be opened through
	/// CreateWindow.
	/// </summary>
	public static WizardAntaresAbout wizard;
	static public string currentVersion = "";
	/// <summary>
	/// Non-empty only when the server replied with something other than "ok"; any such reply shows
	/// the update button.
	/// </summary>
	static public string newVersion = "";

	Vector2 _scroll;

	/// <summary>
	/// Null until the first load starts and never reset, so GetVersion starts at most one thread
	/// even if loading failed.
	/// </summary>
	static Thread _loadThread;

	public static void CreateWindow()
	{
		// get existing open window or if none, make a new one
		wizard = (WizardAntaresAbout)EditorWindow.GetWindow(typeof(WizardAntaresAbout));
        wizard.title = "About Antares";
        wizard.minSize = new Vector2(512, 512);
        // Minimum and maximum differ by 1 px in width, keeping the window at about 512×512.
        wizard.maxSize = new Vector2(513, 512);
		wizard.Show();
		wizard.ShowUtility();
    }

	void OnGUI ()
	{
		// Nothing is drawn while scripts compile.
		if( EditorApplication.isCompiling)
		{
			return;
		}

		// A 256 px label centred on the window: width 512 gives x = 256 − 128 = 128.
		Rect r = new Rect( wizard.position.width * 0.5f - 128.0f, -15.0f, 256.0f, 60.0f);
        EditorGUI.DropShadowLabel( r, "ABOUT ANTARES PROJECT\n\nCURRENT VERSION : " + GetVersion());
		// Donation button sits 15 px below the label, 25 px when the update button is shown.
		float offsetUpdateButton = 15.0f;
		if( !string.IsNullOrEmpty( newVersion))
		{
			GUI.color = AntaresEdWindow.colorSelected;
			if( GUI.Button( new Rect( r.x + 64.0f, r.yMax + 10.0f, 128.0f, 25.0f), "Get new version now!", EditorStyles.miniButton))
			{
				Application.OpenURL( AntaresGameObjectCustom.AntaresLoadUrl);
			}
			offsetUpdateButton = 25.0f;
			GUI.color = Color.white;
		}
		if( GUI.Button( new Rect( r.x + 64.0f, r.yMax + offsetUpdateButton, 128.0f, 25.0f), "Donation", EditorStyles.miniButton))
		{
			Application.OpenURL( Routines.donationURL);
		}

		GUILayout.Space( 90);

		GUILayout.BeginArea( new Rect( 5, 90, wizard.position.width - 10, 365));
		_scroll = GUILayout.BeginScrollView( _scroll, EditorStyles.textField);
		ShowAbout();
		GUILayout.EndScrollView();
		GUILayout.EndArea();

		Routines.DrawBackground( new Rect( wizard.position.width - 512, 0, 512, 512));

		Routines.ShowCredits( new Rect( wizard.position.width - 115, wizard.position.height - 60, 100, 32));
	}

	void ShowAbout ()
	{
		GUILayout.Label
		(
			"   Antares Browser & Addon is C# class package extending the functionality and capabilities\n" +
			" of Unity Editor, also adding certain auxiliary methods, in order to improve your project\n" +
			" management and its code.\n" +
			"   Antares Browser & Addon is an Open Source project and you may use it cost free in\n" +
			"any number of projects.  "
		);
		GUILayout.Space( 10);

		if( GUILayout.Button( "Antares topic on http://forum.unity3d.com (the link)", GUIStyle.none, GUILayout.Width( 300)))
		{
			Application.OpenURL( "http://forum.unity3d.com/viewtopic.php?t=50843");
		}

		GUILayout.Space( 10);
		GUILayout.Label( "AUTORS : ");
        GUILayout.Space(5);
		GUILayout.Label( "Developer One (aka DevOne) : dev.one@antares.example");
        GUILayout.Space(5);
		GUILayout.Label( "Developer Two (aka DevTwo) : dev.two@antares.example");
        GUILayout.Space(5);
        GUILayout.Label("Developer Three (aka DevThree): dev.three@antares.example");
        GUILayout.Space(5);
        GUILayout.Label("Developer Four (aka DevFour): dev.four@antares.example");
        GUILayout.Space(5);
		GUILayout.Label( "Developer Five (aka DevFive): dev.five@antares.example");
		GUILayout.Space( 5);

		GUILayout.Label( "Special thanks to http://www.sponsor.example");
    }

	public static string GetVersion()
	{
		// Returns an empty string until the thread fills currentVersion; OnGUI calls this on every
		// pass, so a later pass shows the value.
		if( string.IsNullOrEmpty( currentVersion) && _loadThread == null)
		{
			_loadThread = new Thread( TestCore);
			_loadThread.Start();
		}
		return currentVersion;
	}

	void OnApplicationQuit()
	{
		// stop load if not loaded
		if( _loadThread != null)
		{
			_loadThread.Abort();
		}
	}

	static void TestCore()
	{
        // Reads AntaresVersion.txt from the Antares folder under the project's data path.
        var localVersion = new WWW("file://" + Application.dataPath + Path.DirectorySeparatorChar + "Antares" + Path.DirectorySeparatorChar + "AntaresVersion.txt");
	    // Spins until the request finishes, blocking only this background thread.
	    do
	    {
	    } while (!localVersion.isDone);

	    // On error currentVersion stays empty and the remote query goes out with an empty vers
	    // value.
	    if (string.IsNullOrEmpty(localVersion.error))
	    {
            currentVersion = localVersion.data;
	    }

        WWW www = new WWW("http://antares-updates.example/ANTARES/AntaresVersion.php?vers=" + currentVersion);
	    do
	    {
	    } while (!www.isDone);
	    if (string.IsNullOrEmpty(www.error))
	    {
	        newVersion = www.data;
	        // "ok" means no newer version, so it is cleared and no update button is shown.
	        if (newVersion == "ok")
	        {
	            newVersion = "";
	        }
	    }
	}
}
