using System.IO;

/// <summary>
/// Curve helpers.
/// </summary>
public class Curve
{
	// folder of the Antares gizmo icons, under the project's Gizmos
	public static string pathToGizmos = "Antares" + Path.DirectorySeparatorChar;
}
