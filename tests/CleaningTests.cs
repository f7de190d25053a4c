/*
 * Tests CleaningManager in the scene that Scene builds. Eight items are dragged onto three hit
 * points by group, then each clean object is rubbed until it goes inactive, in the order that
 * cleaningOrder gives. Persistent listeners set dragDone and cleaningDone when each phase ends.
 * The last test checks which shop scene CleanManager loads.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CleaningTests : GameTest
{
	CleaningManager cleaning;
	/// <summary>
	/// xUnit makes a new instance for each test, so both flags start false every time.
	/// </summary>
	bool dragDone, cleaningDone;

	void Scene()
	{
		Host.SettingPanel();
		cleaning = Host.Add<CleaningManager>("CleaningManager");
		// All eight items start at (10, 0, 0), where a refused drop returns them; the hit points
		// sit at y = 0, 5 and 10.
		cleaning.DragObjects = Host.Objs(8, null, 10, 0);
		cleaning.DragHit = new[] { Host.Obj("h0", null, 0, 0), Host.Obj("h1", null, 0, 5), Host.Obj("h2", null, 0, 10) };
		cleaning.DragEndObjs = Host.Objs(8);
		// "332" gives groups of 3, 3 and 2 for hits 0, 1 and 2: items 0 to 2, 3 to 5 and 6 to 7.
		// That is why item 5 is named with group 1 and item 6 with group 2.
		cleaning.dragItemsSeperator = "332";
		cleaning.CleanObjects = Host.Objs(2, null, 30, 0);
		cleaning.CleanHit = new GameObject[2];
		cleaning.dust1 = new[] { Host.Obj("dust", null, 20, 0) };
		cleaning.drops = new[] { Host.Obj("drop", null, 20, 0) };
		cleaning.CleanParticle = new[] { new GameObject().AddComponent<ParticleSystem>(), new GameObject().AddComponent<ParticleSystem>() };
		cleaning.cleaningOrder = "01";
		UnityEventTools.AddPersistentListener(cleaning.onCompleteDragItem, () => dragDone = true);
		UnityEventTools.AddPersistentListener(cleaning.onCompleteCleaning, () => cleaningDone = true);
		Engine.Frame();
	}

	void DragItem(int item, int hit)
	{
		Host.Drag(cleaning.DragObjects[item], cleaning.DragHit[hit], cleaning.beginDragItems, cleaning.onDragItems, cleaning.EndDragItems);
	}

	int Rub(int obj, GameObject patch)
	{
		cleaning.BeginClean(cleaning.CleanObjects[obj]);
		Input.mousePosition = patch.transform.position;
		int rubs = 0;
		// The loop stops after 100 rubs, so a patch that never clears cannot hang the test; the
		// return value is the number of onDrag calls.
		while (cleaning.CleanObjects[obj].activeSelf && rubs < 100) { cleaning.onDrag(); rubs++; }
		cleaning.EndClean();
		return rubs;
	}

	[Fact]
	public void CleaningPlacesTheItemsByGroupThenCleansEachObjectInOrder()
	{
		Scene();
		Assert.Equal("DragObjects-1-5", cleaning.DragObjects[5].name);
		Assert.Equal("DragObjects-2-6", cleaning.DragObjects[6].name);
		Assert.True(cleaning.handArrow.activeSelf);

		DragItem(0, 0);
		Assert.False(cleaning.DragObjects[0].activeSelf);
		Assert.True(cleaning.DragEndObjs[0].activeSelf);
		Assert.Equal("1 / 8", cleaning.DragCountTxt.text);
		int[] hits = { 0, 0, 1, 1, 1, 2, 2 };
		for (int i = 1; i < 8; i++) DragItem(i, hits[i - 1]);
		Assert.True(dragDone);
		Assert.True(cleaning.CleanObjects[0].activeSelf);
		Assert.False(cleaning.CleanObjects[1].activeSelf);

		Image dust = cleaning.dust1[0].GetComponent<Image>();
		// Alpha 0.045 falls to 0.025 after one rub, a step of 0.02, and the bar shrinks to 0.975;
		// the second rub ends object 0 and shows the next one.
		dust.color = new Color(1, 1, 1, 0.045f);
		cleaning.BeginClean(cleaning.CleanObjects[0]);
		Input.mousePosition = dust.transform.position;
		cleaning.onDrag();
		Assert.Equal(0.025f, dust.color.a, 4);
		Assert.Equal(0.975f, cleaning.bar.transform.localScale.x, 4);
		Assert.True(cleaning.CleanObjects[0].activeSelf);
		cleaning.onDrag();
		Assert.False(cleaning.CleanObjects[0].activeSelf);
		Assert.Equal(new Vector3(30, 0, 0), cleaning.CleanObjects[0].transform.position);
		Assert.True(cleaning.CleanObjects[1].activeSelf);
		Assert.False(cleaningDone);

		Rub(1, cleaning.drops[0]);
		Assert.True(cleaningDone);
	}

	[Fact]
	public void CleaningRubFrameOverTwoPatchesEndsOnlyOneStep()
	{
		Scene();
		// Two patches sit on one spot, so a single rub frame reaches both; the asserts require
		// that only object 0's step ends.
		cleaning.dust1 = new[] { Host.Obj("dust", null, 30, 0), Host.Obj("dust", null, 30, 0) };
		cleaning.dust1[0].GetComponent<Image>().color = new Color(1, 1, 1, 0.02f);
		cleaning.dust1[1].GetComponent<Image>().color = new Color(1, 1, 1, 0.03f);
		cleaning.startCleaningProcess();
		Rub(0, cleaning.dust1[0]);
		Assert.True(cleaning.CleanObjects[1].activeSelf);
		Assert.False(cleaningDone);
		Rub(1, cleaning.drops[0]);
		Assert.True(cleaningDone);
	}

	[Fact]
	public void CleaningOrderShorterThanTheObjectIdsStillCleans()
	{
		Scene();
		// One character of order for two objects; object 1 must still be offered and must finish
		// the phase.
		cleaning.cleaningOrder = "1";
		cleaning.startCleaningProcess();
		Assert.True(cleaning.CleanObjects[1].activeSelf);
		Rub(1, cleaning.drops[0]);
		Assert.True(cleaningDone);
	}

	[Fact]
	public void CleaningDropOnAnotherGroupsHitReturnsTheItem()
	{
		Scene();
		// Item 0 belongs to group 0, so hit 1 refuses it: the item goes back to its start and the
		// count stays 0.
		DragItem(0, 1);
		Assert.True(cleaning.DragObjects[0].activeSelf);
		Assert.Equal(new Vector3(10, 0, 0), cleaning.DragObjects[0].transform.position);
		Assert.Equal(0, cleaning.dragCount);
	}

	[Fact]
	public void CleanManagerClosesTheDustbinAndReturnsToTheShopOfTheLevel()
	{
		CleanManager clean = Host.Add<CleanManager>("CleanManager");
		// LoadScene only stores a build index, and the load takes effect in Engine.Frame, so each
		// name is checked after a frame.
		Engine.SceneNames = new[] { "Cleaning", "Menu", "Menu1" };
		clean.closeDustBin();
		Assert.Equal("Out", clean.DustBin.GetComponent<Animator>().state);
		clean.levelname = "boyShoe";
		clean.nextScene();
		Engine.Frame();
		Assert.Equal("Menu1", SceneManager.GetActiveScene().name);
		// A fresh CleanManager with no levelname goes to Menu.
		Host.Add<CleanManager>("CleanManager").nextScene();
		Engine.Frame();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}
}
