/*
 * About window that shows the package's current version, offers an update button when a newer one
 * is reported, and lists project text in a scroll view. GetVersion, called on each GUI pass, reads a
 * local version file, sends that version to a remote endpoint, and stores the results in the static
 * currentVersion and newVersion. The requests are made and read on the main thread, the only one the
 * engine allows, a step a pass, so the label and update button appear once they have finished.
 */
using UnityEditor;
using UnityEngine;
using System.IO;

using static AntaresGameObjectCustom;

/// <summary>
/// Wizard antares about.
/// </summary>
public class WizardAntaresAbout : EditorWindow
{
	/// <summary>
	/// Set by CreateWindow, and again by OnGUI when a recompile has cleared it; OnGUI reads its
	/// position.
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
	/// The requests for the local version file and for the server's answer; null until made and
	/// never reset, so each is made at most once even if loading failed.
	/// </summary>
	static WWW _localVersion;
	static WWW _serverVersion;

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
		if( wizard == null) wizard = this;

		// A 256 px label centred on the window: width 512 gives x = 256 − 128 = 128.
		Rect r = new Rect( wizard.position.width * 0.5f - 128.0f, -15.0f, 256.0f, 60.0f);
        EditorGUI.DropShadowLabel( r, "ABOUT ANTARES PROJECT\n\nCURRENT VERSION : " + GetVersion());
		// Donation button sits 15 px below the label, 35 px, under the update button, when that is shown.
		float offsetUpdateButton = 15.0f;
		if( !string.IsNullOrEmpty( newVersion))
		{
			GUI.color = AntaresEdWindow.colorSelected;
			if( GUI.Button( new Rect( r.x + 64.0f, r.yMax + 10.0f, 128.0f, 25.0f), "Get new version now!", EditorStyles.miniButton))
			{
				Application.OpenURL( AntaresGameObjectCustom.AntaresLoadUrl);
			}
			offsetUpdateButton = 35.0f;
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
		// Returns an empty string until the local request finishes; OnGUI calls this on every
		// pass, so a later pass shows the value.
		CheckVersion();
		return currentVersion;
	}

	static void CheckVersion()
	{
        // Reads AntaresVersion.txt from the Antares folder under the project's data path.
        if (_localVersion == null)
        {
            _localVersion = new WWW("file://" + Application.dataPath + Path.DirectorySeparatorChar + "Antares" + Path.DirectorySeparatorChar + "AntaresVersion.txt");
        }
	    // Until the request finishes, a later pass looks again.
	    if (!_localVersion.isDone)
	    {
	        return;
	    }

	    // On error currentVersion stays empty and the remote query goes out with an empty vers
	    // value.
	    if (_serverVersion == null)
	    {
	        if (string.IsNullOrEmpty(_localVersion.error))
	        {
	            currentVersion = _localVersion.data;
	        }
	        _serverVersion = new WWW("http://antares-updates.example/ANTARES/AntaresVersion.php?vers=" + currentVersion);
	    }
	    if (_serverVersion.isDone && string.IsNullOrEmpty(_serverVersion.error))
	    {
	        newVersion = _serverVersion.data;
	        // "ok" means no newer version, so it is cleared and no update button is shown.
	        if (newVersion == "ok")
	        {
	            newVersion = "";
	        }
	    }
	}
}
