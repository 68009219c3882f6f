/*
 * Keeps a free-text description and a set of tags for an object. The tags are saved in a
 * serialized array and mirrored in a runtime list that is rebuilt from the array on first use;
 * each change goes through the list and is then written back to the array.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Antares Addon: object description and multitags.
/// </summary>
public class AntaresAddon : MonoBehaviour
{
	public string objectDescription = "";
	public bool descFoldout;
	public Vector2 descriptionScroll;
	public bool multiTagFoldout;
	public bool hideInHierarchy;

	// the store Unity saves with the object
	[SerializeField]
	private string[] multitags = new string[0];
	// the runtime list, lost on reload
	[System.NonSerialized]
	private List<string> multitagsList;

	public void MultitagAdd(string tag)
	{
		TryToRestoreList();
		// Duplicates are ignored, so adding the same tag twice leaves a single copy.
		if (multitagsList.Contains(tag))
			return;
		multitagsList.Add(tag);
		multitags = multitagsList.ToArray();
	}

	public void MultitagRemove(string tag)
	{
		TryToRestoreList();
		// Removing a tag that is not present changes nothing.
		multitagsList.Remove(tag);
		multitags = multitagsList.ToArray();
	}

	public void RemoveAllMultitags()
	{
		multitagsList = new List<string>();
		multitags = new string[0];
	}

	public int MultitagsCount()
	{
		// Counted from the saved array, so the count is right even before the list has been
		// rebuilt.
		return multitags.Length;
	}

	public string[] GetMultitagsList()
	{
		// Returns an empty array until TryToRestoreList has rebuilt the list, which is why the
		// editor calls that first.
		return multitagsList == null ? new string[0] : multitagsList.ToArray();
	}

	public void TryToRestoreList()
	{
		if (multitagsList == null)
			multitagsList = new List<string>(multitags);
	}

	public string[] GetMultitagsListNoRuntime()
	{
		// Returns a copy, so callers cannot change the saved array.
		return (string[])multitags.Clone();
	}
}
