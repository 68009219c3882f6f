using UnityEngine;

/// <summary>
/// Controller of the Antares Addons. DO NOT REMOVE THIS OBJECT.
/// </summary>
public class AntaresAddonController : MonoBehaviour
{
	public static AntaresAddonController thisScript;

	public bool freeMemoryOnPlay = true;
	public int maxDescLinesCount = 10;

	public static AntaresAddonController InitController()
	{
		GameObject controller = new GameObject("AntaresAddonController");
		thisScript = controller.AddComponent<AntaresAddonController>();
		return thisScript;
	}

	void Start()
	{
		if (!freeMemoryOnPlay)
			return;

		// descriptions are notes for the editor only
		foreach (AntaresAddon addon in FindObjectsOfType(typeof(AntaresAddon)))
		{
			addon.objectDescription = null;
		}
	}
}
