/*
 * Session scripts exercise the multitag and description inspector of AntaresAddon, where a
 * confirmation dialog decides whether tag changes also reach the children. The controller's
 * settings are edited in its inspector, and on play its free-memory switch decides whether
 * descriptions are dropped. The last test uses the component directly and shows that an
 * instantiated copy has an empty runtime tag list until TryToRestoreList refills it from the
 * stored list.
 */
using UnityEngine;
using Xunit;

public class AddonTests
{
	static Session AddonWithChild()
	{
		// Box gets the addon while Child stays bare; the description and first multitag foldouts
		// are opened so their controls render on the next inspect.
		return new Session("new Box", "new Child Box", "add Box AntaresAddon", "select Box", "input Object Description=true", "input Multitags : 0=true", "inspect");
	}

	[Fact]
	public void AddDateAppendsTheDateToTheDescription()
	{
		Session session = AddonWithChild();
		session.Run("input Add Date=true", "inspect");
		// The description starts with an escaped newline followed by a date and time, and the
		// match does not depend on the format's digit counts.
		Assert.Matches(@"\+ AntaresAddon objectDescription=\\n\d+/\d+/\d+ \d+:\d+:\d+, descFoldout=True", session.Run("tree"));
	}

	[Fact]
	public void AMultitagGoesToTheChildrenOnlyWhenTheDialogSaysYes()
	{
		Session session = AddonWithChild();
		// Multitags : 0#2 is the second control under that label, the tag entry; answering no
		// keeps Child without any addon.
		string shown = session.Run("input Multitags : 0#2=Player", "dialog no", "inspect");
		Assert.Contains("[Dialog] Add Multitag to children ? | If 'YES', the Multitag (Player) will be added to all childrens of this object (Box) -> NO", shown);
		Assert.DoesNotContain("AntaresAddon", session.Run("select Child", "inspect"));
		session.Run("select Box", "input Multitags : 1#2=Respawn", "dialog yes", "inspect");
		session.Run("select Child", "input Multitags : 1=true", "inspect");
		shown = session.Run("inspect");
		Assert.Contains("[Label] Multitags : 1", shown);
		Assert.Contains("[Button] Respawn", shown);
		// Box keeps both tags, each followed by its own Delete button.
		Assert.Contains("[Button] Player\n[Button] Delete\n[Button] Respawn\n[Button] Delete", session.Run("select Box", "inspect"));
	}

	[Fact]
	public void DeleteAndRemoveAllReachTheChildrenOnlyOnYes()
	{
		Session session = AddonWithChild();
		session.Run("input Multitags : 0#2=Player", "dialog yes", "inspect", "input Multitags : 1#2=Respawn", "dialog yes", "inspect");
		// Delete with yes removes Player from Box and Child alike, leaving one tag; Remove All
		// with no clears only Box.
		session.Run("input Delete=true", "dialog yes", "inspect");
		Assert.Contains("[Label] Multitags : 1", session.Run("inspect"));
		session.Run("input Remove All Multitags=true", "dialog no", "inspect");
		Assert.Contains("[Label] Multitags : 0", session.Run("inspect"));
		string child = session.Run("select Child", "input Multitags : 1=true", "inspect", "inspect");
		Assert.Contains("[Button] Respawn", child);
		Assert.DoesNotContain("[Button] Player", child);
	}

	[Fact]
	public void TheControllerInspectorEditsItsSettings()
	{
		Session session = new Session("new Box", "select Box", "input Add Antares Addon=true", "inspect", "select AntaresAddonController");
		Assert.Contains("[Toggle] Free Memory on Play = True", session.Run("inspect"));
		session.Run("input Free Memory on Play=false", "input Description max lines count=25", "inspect");
		Assert.Contains("+ AntaresAddonController freeMemoryOnPlay=False, maxDescLinesCount=25", session.Run("tree"));
	}

	[Fact]
	public void PlayDropsTheDescriptionsOnlyWhenFreeMemoryIsOn()
	{
		// Free Memory on Play is on by default, so play clears the description.
		Session session = new Session("new Box", "select Box", "input Add Antares Addon=true", "inspect", "set Box AntaresAddon.objectDescription note", "play");
		Assert.Contains("objectDescription=None", session.Run("tree"));
		session = new Session("new Box", "select Box", "input Add Antares Addon=true", "inspect", "set Box AntaresAddon.objectDescription note",
			"set AntaresAddonController AntaresAddonController.freeMemoryOnPlay false", "play");
		Assert.Contains("objectDescription=note", session.Run("tree"));
	}

	[Fact]
	public void MultitagsAreHeldOnceAndRestoredFromTheStoreAfterAReload()
	{
		AntaresAddon addon = new GameObject("tagged").AddComponent<AntaresAddon>();
		addon.MultitagAdd("Player");
		addon.MultitagAdd("Player");
		addon.MultitagAdd("Finish");
		// A duplicate add is ignored, so only two tags remain.
		Assert.Equal(2, addon.MultitagsCount());
		AntaresAddon copy = ((GameObject)Object.Instantiate(addon.gameObject)).GetComponent<AntaresAddon>();
		// The copy's runtime list is empty, but the stored list carries over until
		// TryToRestoreList refills it.
		Assert.Empty(copy.GetMultitagsList());
		Assert.Equal(new[] { "Player", "Finish" }, copy.GetMultitagsListNoRuntime());
		copy.TryToRestoreList();
		Assert.Equal(new[] { "Player", "Finish" }, copy.GetMultitagsList());
		copy.MultitagRemove("Player");
		Assert.Equal(new[] { "Finish" }, copy.GetMultitagsListNoRuntime());
	}
}
