/*
 * Tests three scenes, each built inside its test. In the billing scene, notes for a random price
 * go into the machine and a stickered bag is handed over. In the donut scene, asked items are
 * dropped into a bowl set by set before mixing. In the money scene, each note must land on its own
 * denomination's slot. Time passes only through Engine.Frame and Engine.Run, so each assert
 * follows the run that brings its state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The billing counter, donut mixing and money sorting scenes.</summary>
public class CounterTests : GameTest
{
	/// <summary>
	/// Hidden note prototype given to a scene (cash, moneyObj); the tests read its CanvasGroup to
	/// see whether a note can still be dragged.
	/// </summary>
	static GameObject Template(string name)
	{
		GameObject t = Host.Obj(name);
		t.AddComponent<CanvasGroup>();
		t.AddComponent<ObjManager>();
		t.SetActive(false);
		return t;
	}

	/// <summary>
	/// Notes are named by their value, so int.Parse reads the value back.
	/// </summary>
	static int[] Values(GameObject[] notes) { return notes.Select(n => int.Parse(n.name)).ToArray(); }

	static GameObject[] Children(Transform parent)
	{
		return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject).ToArray();
	}

	[Fact]
	public void BillingShowsTheDesignedShoeTakesNotesForThePriceAndHandsTheBagOver()
	{
		Sprite[] design = Host.Sprites("Design", 8);
		// The billing scene reads the shoe from CommonManager's static fields, so they are set
		// before it is added; CopyTo throws unless ShoeObjSprs1 holds at least eight.
		design.CopyTo(CommonManager.ShoeObjSprs1, 0);
		CommonManager.ShoemaskSpr = Sprite.Blank("Mask");
		CommonManager.shoeObjcolrs1[0] = new Color(1, 0, 0);
		CommonManager.curChar1 = 1;
		Host.Audio();
		Host.SettingPanel();
		BillingManager1 bill = Host.Add<BillingManager1>("Billing");
		bill.chars = Host.Objs(3);
		foreach (GameObject c in bill.chars) c.SetActive(false);
		bill.shoeObjs = Host.Objs(8);
		bill.cash = Template("Cash");
		bill.cashSp = Host.Sprites("Note", 4);
		bill.rsVals = new[] { 1, 5, 10, 20 };
		bill.machine.transform.position = new Vector3(5, 0, 0);
		bill.cashPos.transform.position = new Vector3(-5, 0, 0);
		bill.endPos.transform.position = new Vector3(20, 0, 0);
		bill.startPos.transform.position = new Vector3(-10, 0, 0);
		foreach (GameObject g in new[] { bill.nextBtn, bill.printer, bill.bag1, bill.sticker2 }) g.SetActive(false);
		bill.bag1.AddComponent<CanvasGroup>().interactable = false;
		Engine.Frame();

		Assert.True(bill.chars[1].activeSelf);
		Assert.Same(design[3], bill.shoeObjs[3].GetComponent<Image>().sprite);
		Assert.Same(CommonManager.ShoemaskSpr, bill.shoeObjs[5].GetComponent<Image>().sprite);
		Assert.Equal(new Color(1, 0, 0), bill.shoeObjs[0].GetComponent<Image>().color);
		// Skips the "$ " prefix; the price falls between 50 and 119.
		int price = int.Parse(bill.totalPriceTxt.text.Substring(2));
		Assert.InRange(price, 50, 119);
		Assert.Equal("$ " + price, bill.totalPriceTxt.text);
		// No note is out at 1.9 s, and by 2.1 s all of them are there, adding up to the price in
		// values of 1, 5, 10 and 20.
		Engine.Run(1.9f);
		Assert.Equal(0, bill.cashPos.transform.childCount);
		Engine.Run(0.2f);
		GameObject[] notes = Children(bill.cashPos.transform);
		Assert.Equal(price, Values(notes).Sum());

		Vector3 start = notes[0].transform.position;
		// A note dropped on endPos instead of the machine stays active and goes back where it was.
		Host.Drag(notes[0], bill.endPos, bill.cashBeginDrag, bill.CashOnDrag, bill.DropCash);
		Assert.True(notes[0].activeSelf);
		Assert.Equal(start, notes[0].transform.position);
		foreach (GameObject note in notes)
		{
			Assert.False(bill.printer.activeSelf && note.activeSelf);
			Host.Drag(note, bill.machine, bill.cashBeginDrag, bill.CashOnDrag, bill.DropCash);
			Assert.False(note.activeSelf);
		}
		Assert.True(bill.printer.activeSelf);
		Assert.True(bill.bag1.activeSelf);

		bill.bag1.transform.position = new Vector3(0, 3, 0);
		Vector3 stickerAt = bill.sticker1.transform.position;
		// A sticker dropped far from the bag goes back and leaves the bag locked; only a drop on
		// the bag unlocks it.
		Host.Drag(bill.sticker1, Host.Obj("Corner", null, 40, 30), _ => bill.beginDragSticker(), bill.onDragSticker, bill.endDragSticker);
		Assert.Equal(stickerAt, bill.sticker1.transform.position);
		Assert.False(bill.bag1.GetComponent<CanvasGroup>().interactable);
		Host.Drag(bill.sticker1, bill.bag1, _ => bill.beginDragSticker(), bill.onDragSticker, bill.endDragSticker);
		Assert.False(bill.sticker1.activeSelf);
		Assert.True(bill.bag1.GetComponent<CanvasGroup>().interactable);
		// On the printer the bag returns to (0, 3, 0); only a drop on Girl takes it.
		Host.Drag(bill.bag1, bill.printer, _ => bill.beginDragBag(), bill.onDragBag, bill.endDragBag);
		Assert.True(bill.bag1.activeSelf);
		Assert.Equal(new Vector3(0, 3, 0), bill.bag1.transform.position);
		Host.Drag(bill.bag1, bill.Girl, _ => bill.beginDragBag(), bill.onDragBag, bill.endDragBag);
		Assert.False(bill.bag1.activeSelf);
		Assert.True(bill.nextBtn.activeSelf);
		// Within 3.1 s Girl has reached endPos and the finish sound is playing.
		Engine.Run(3.1f);
		Assert.Equal(bill.endPos.transform.position, bill.Girl.transform.position);
		Assert.True(GameObject.Find("AudioManager").GetComponent<AudioManager>().levelFinishSrc.isPlaying);
	}

	static DonutMixing Donut(bool customMode)
	{
		DonutMixing donut = Host.Add<DonutMixing>("Donut");
		donut.TableItems = Host.Objs(6, null, 10, 0);
		donut.BowlItems = Host.Objs(6);
		donut.BowlItemsAnim = Host.Objs(6);
		donut.DragItems = new GameObject[6];
		// Two sets of three items, each item with a 0.5 s bowl animation; CustomEvent gets
		// hideObjAndShowPanel, as an inspector would wire it.
		donut.ItemSeperator = new[] { 3, 3 };
		donut.AnimTime = Enumerable.Repeat(0.5f, 6).ToArray();
		donut.whiskSpr = Host.Sprites("Whisk", 2);
		donut.isCustomMode = customMode;
		UnityEditor.Events.UnityEventTools.AddPersistentListener(donut.CustomEvent, donut.hideObjAndShowPanel);
		donut.Panel.SetActive(false);
		donut.MixPart.SetActive(false);
		donut.nextBtn.SetActive(false);
		return donut;
	}

	static void DropInBowl(DonutMixing donut, int i)
	{
		Host.Drag(donut.TableItems[i], donut.Bowl, donut.BeginDragItems, donut.onDragItems, donut.DropItems);
	}

	[Fact]
	public void DonutMixingTakesTheAskedItemsSetBySetThenMixes()
	{
		AudioManager audio = Host.Audio();
		Host.SettingPanel();
		DonutMixing donut = Donut(true);
		System.Action<int> drop = i => DropInBowl(donut, i);
		Engine.Frame();
		// At the first frame every item is scaled to zero; by 2.1 s the first set has grown and
		// only the asked item 0 can be dragged.
		Assert.Equal(Vector3.zero, donut.TableItems[0].transform.localScale);
		Engine.Run(2.1f);
		Assert.Equal(Vector3.one, donut.TableItems[2].transform.localScale);
		Assert.Equal(Vector3.zero, donut.TableItems[3].transform.localScale);
		Assert.True(donut.TableItems[0].GetComponent<CanvasGroup>().interactable);
		Assert.False(donut.TableItems[1].GetComponent<CanvasGroup>().interactable);

		// Item 1 is not yet asked, so the bowl refuses it and it returns to x = 10.
		drop(1);
		Assert.False(donut.BowlItemsAnim[1].activeSelf);
		Assert.Equal(new Vector3(10, 0, 0), donut.TableItems[1].transform.position);
		drop(0);
		Assert.True(donut.BowlItemsAnim[0].activeSelf);
		// 0.55 s outlasts the 0.5 s animation, after which item 1 is asked.
		Engine.Run(0.55f);
		Assert.False(donut.BowlItemsAnim[0].activeSelf);
		Assert.Equal(1, donut.askID);
		drop(1); Engine.Run(0.55f);
		// After the first set, custom mode opens the panel and the second set replaces the first
		// on the table.
		drop(2); Engine.Run(1.6f);
		Assert.True(donut.Panel.activeSelf);
		Assert.Equal(Vector3.zero, donut.TableItems[0].transform.localScale);
		Assert.Equal(Vector3.one, donut.TableItems[4].transform.localScale);

		// Whisk 1 gives item 5 that sprite, sends the panel out and asks item 3.
		donut.selectWhisk(1);
		Assert.Same(donut.whiskSpr[1], donut.TableItems[5].GetComponent<Image>().sprite);
		Assert.Equal("PanelOut", donut.Panel.GetComponent<Animator>().state);
		Assert.Equal(3, donut.askID);
		drop(3); Engine.Run(0.55f);
		drop(4); Engine.Run(0.55f);
		drop(5);
		Assert.True(donut.MixPart.activeSelf);
		Assert.False(donut.nextBtn.activeSelf);
		// The last drop starts mixing at once; within 3 s the bowl items fade to alpha 0 and the
		// next button and finish sound follow.
		Engine.Run(3f);
		Assert.Equal(0f, donut.BowlItems[0].GetComponent<Image>().color.a, 3);
		Assert.True(donut.nextBtn.activeSelf);
		Assert.True(audio.levelFinishSrc.isPlaying);
	}

	[Fact]
	public void DonutMixingWithoutCustomModeOffersTheNextSetAtOnce()
	{
		Host.SettingPanel();
		DonutMixing donut = Donut(false);
		// Without custom mode no panel opens, and item 3 can be taken straight after the first
		// set.
		Engine.Run(1.1f);
		for (int i = 0; i < 3; i++) { DropInBowl(donut, i); Engine.Run(0.55f); }
		Assert.False(donut.Panel.activeSelf);
		Assert.Equal(3, donut.askID);
		Assert.True(donut.TableItems[3].GetComponent<CanvasGroup>().interactable);
		DropInBowl(donut, 3);
		Assert.True(donut.BowlItemsAnim[3].activeSelf);
	}

	/// <summary>
	/// Slot i sits at x = 5i, y = -5 in rsVals order, so a note's slot is the index of its value;
	/// the notes are under parentObj after the half second.
	/// </summary>
	MoneyManager Money()
	{
		MoneyManager money = Host.Add<MoneyManager>("Money");
		money.settingsMngr = Host.SettingPanel();
		money.myCamera.transform.position = new Vector3(0, 0, -100);
		money.moneyObj = Template("Note");
		money.rsVals = new[] { 1, 5, 10, 20 };
		money.moeneySprs = Host.Sprites("Note", 4);
		money.moneyies = new GameObject[4];
		for (int i = 0; i < 4; i++) money.moneyies[i] = Host.Obj("Slot" + i, null, 5 * i, -5);
		money.parentObj.transform.position = new Vector3(0, 5, 0);
		money.nextBtn.SetActive(false);
		Engine.Run(0.5f);
		return money;
	}

	/// <summary>
	/// Puts the mouse on the slot, then calls OnDrag and HitTest, as a drag ending there would.
	/// </summary>
	void Place(MoneyManager money, GameObject note, int slot)
	{
		Input.mousePosition = money.moneyies[slot].transform.position;
		money.OnDrag(note);
		money.HitTest(note);
	}

	[Fact]
	public void MoneySortingLocksEachNoteOnItsOwnSlotThenFinishes()
	{
		AudioManager audio = Host.Audio();
		MoneyManager money = Money();
		GameObject[] notes = Children(money.parentObj);
		// Seven notes, each sent to the rsVals index of its value; for example, 20 goes to slot 3.
		Assert.Equal(new[] { 20, 20, 20, 20, 5, 1, 1 }, Values(notes));
		foreach (GameObject note in notes)
		{
			Assert.False(money.nextBtn.activeSelf);
			Place(money, note, System.Array.IndexOf(money.rsVals, int.Parse(note.name)));
			Assert.False(note.GetComponent<CanvasGroup>().interactable);
		}
		// 30 particles for each locked note: 210 for all seven.
		Assert.Equal(30 * notes.Length, money.partcle.particleCount);
		Assert.True(money.nextBtn.activeSelf);
		Assert.True(audio.levelFinishSrc.isPlaying);
	}

	[Fact]
	public void MoneySortingSendsANoteOnAnotherDenominationsSlotBack()
	{
		// With Money set to 25 before the scene, the second note is a 5.
		PlayerPrefs.SetInt("Money", 25);
		MoneyManager money = Money();
		GameObject five = Children(money.parentObj)[1];
		Assert.Equal("5", five.name);
		Vector3 start = five.transform.localPosition;
		// Slot 3 takes 20s, so the 5 goes back and stays draggable; its own slot 1 locks it.
		Place(money, five, 3);
		Assert.Equal(start, five.transform.localPosition);
		Assert.True(five.GetComponent<CanvasGroup>().interactable);
		Place(money, five, 1);
		Assert.False(five.GetComponent<CanvasGroup>().interactable);
	}
}
