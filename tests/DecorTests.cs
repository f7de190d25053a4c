/*
 * Drives the girl and boy shoe-decoration scenes end to end: each test builds the shop menu, takes
 * the customer's order, loads the decoration scene and drags panel buttons onto the shoe.
 * GirlOrder sets the shared decor field inside the scene-load callback, so it must run before
 * Target, Drop or Next. Drop chooses the heel or top part by panel group, and Next moves one panel
 * on and waits for its transition. The tests then read the shoe images, the match score and the
 * values copied into CommonManager's static fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DecorTests : GameTest
{
	/// <summary>
	/// Null until GirlOrder loads ShoeDecor.
	/// </summary>
	ShoeDecor decor;
	BoyShoeDecor boy;

	/// <summary>
	/// The door flag is set first so the menu skips its door animation; five seconds then covers
	/// the customer's arrival before ShowOrder.
	/// </summary>
	int[] GirlOrder()
	{
		CommonManager.isDoorOpened = true;
		ShoeShopMenu menu = Scenes.Menu();
		Engine.Run(5f);
		menu.ShowOrder();
		Load("ShoeDecor", () => decor = Scenes.Decor());
		// A copy is returned, so later changes to the menu's list cannot change what the test
		// compares against.
		return (int[])menu.CurAskList.Clone();
	}

	GameObject Target(int group)
	{
		// Groups 2 and 3 drop onto the heel; every other group drops onto the top color image.
		return group == 2 || group == 3 ? decor.ShoeHeelColor : decor.ShoeTopColor;
	}

	void Drop(int group, int button, GameObject target = null)
	{
		// The button's child index is the design index, so Drop(0, 5) drags top design 5. A null
		// target falls back to the group's usual part.
		Host.Drag(decor.PanelGroups[group].transform.GetChild(button).gameObject, target ?? Target(group), decor.beginDrag, decor.onDrag, decor.EndDrag);
	}

	void Next()
	{
		decor.ShowNextPanel();
		// One second is enough, since the first test shows the next panel turning on between 0.65
		// and 0.75 seconds.
		Engine.Run(1f);
	}

	static Sprite SpriteOf(GameObject g) { return g.GetComponent<Image>().sprite; }

	[Fact]
	public void GirlDecorationAppliesEachDroppedPartAndScoresTheMatchingDesign()
	{
		int[] order = GirlOrder();
		Assert.Equal(CommonManager.myColor, decor.ShoeColors);
		Assert.Same(CommonManager.shoeOrderSpr[0], SpriteOf(decor.ShoeTop1));
		Assert.Equal(CommonManager.shoeOrderColor[1], decor.ShoeHeel1.GetComponent<Image>().color);
		Assert.True(decor.PanelGroups[0].activeSelf);
		Assert.False(decor.PanelGroups[1].activeSelf);

		// The ordered top replaces both the color and the glossy sprite, and the dragged button
		// ends at (10, 0, 0).
		Drop(0, order[0]);
		Assert.Same(decor.ShoeTopColorSpr[order[0]], SpriteOf(decor.ShoeTopColor));
		Assert.Same(decor.shoeTopGlossySpr[order[0]], SpriteOf(decor.shoeTopGlossy));
		Assert.Equal(new Vector3(10, 0, 0), decor.PanelGroups[0].transform.GetChild(order[0]).position);
		decor.ShowNextPanel();
		Engine.Run(0.65f);
		Assert.False(decor.PanelGroups[1].activeSelf);
		Engine.Run(0.1f);
		Assert.True(decor.PanelGroups[1].activeSelf);
		// Every color button takes the chosen top's sprite, tinted with its own color, so child 3
		// shows color 3.
		Image colorButton = decor.PanelGroups[1].transform.GetChild(3).GetComponent<Image>();
		Assert.Same(decor.ShoeTopColorSpr[order[0]], colorButton.sprite);
		Assert.Equal(decor.ShoeColors[3], colorButton.color);

		Drop(1, order[1]);
		Assert.True(decor.ShoeTopColorD.activeSelf);
		Engine.Run(0.85f);
		Assert.False(decor.ShoeTopColorD.activeSelf);
		Assert.Equal(decor.ShoeColors[order[1]], decor.ShoeTopColor.GetComponent<Image>().color);
		Next();
		for (int g = 2; g < 5; g++) { Drop(g, order[g]); Next(); }
		Assert.Same(decor.PatternSpr[order[4]], SpriteOf(decor.ShoePattern));
		// Design 2 is picked freely; the score counts only groups 0 to 4, as the 60% test shows.
		Drop(5, 2);
		Assert.Same(decor.DesignSpr[2], SpriteOf(decor.Design));
		Next();
		// Stone 4 is placed where the mouse is, at (0.5, 0.5), as the first child of DesignParent.
		Input.mousePosition = new Vector3(0.5f, 0.5f, 0);
		decor.beginDrag(decor.PanelGroups[6].transform.GetChild(4).gameObject);
		decor.onDrag();
		decor.EndDrag();
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), decor.DesignParent.transform.GetChild(0).position);
		decor.ShowNextPanel();
		Engine.Run(2.1f);

		// All five ordered parts match, so the text reads 100%, the bar is at full scale and the
		// matched label shows; the chosen parts and stone are then in CommonManager.
		Assert.Equal("100%", decor.PercentTxt.GetComponent<Text>().text);
		Assert.Equal(1f, decor.bar.transform.localScale.x, 3);
		Assert.True(decor.matchedTxt.activeSelf);
		Assert.Same(decor.ShoeTopColorSpr[order[0]], CommonManager.ShoeObjSprs[0]);
		Assert.Equal(decor.ShoeColors[order[3]], CommonManager.shoeObjcolrs[1]);
		Assert.Equal(1, CommonManager.designCount);
		Assert.Same(decor.StoneSpr[4], CommonManager.designSprite[0]);
	}

	[Fact]
	public void GirlDecorationFarDropAppliesNothingAndReturnsTheButton()
	{
		GirlOrder();
		// With a target at (30, 30), away from the shoe, nothing is applied, the ID stays 0 and
		// the button still ends at (10, 0, 0).
		GameObject far = Host.Obj("far", null, 30, 30);
		Sprite before = SpriteOf(decor.ShoeTopColor);
		Drop(0, 5, far);
		Assert.Same(before, SpriteOf(decor.ShoeTopColor));
		Assert.Equal(0, decor.curDesignID[0]);
		Assert.Equal(new Vector3(10, 0, 0), decor.PanelGroups[0].transform.GetChild(5).position);
	}

	[Fact]
	public void GirlDecorationDeleteTakesOffThePatternAndEveryStone()
	{
		int[] order = GirlOrder();
		for (int g = 0; g < 4; g++) Next();
		Drop(4, order[4]);
		// Deleting on the pattern panel hides the mask, changes the stored ID and empties the
		// shared sprite slot.
		decor.deleteItems();
		Assert.False(decor.shoeMask.activeSelf);
		Assert.NotEqual(order[4], decor.curDesignID[4]);
		Assert.Null(CommonManager.ShoeObjSprs[4]);
		Next();
		Next();
		Drop(6, 0);
		Drop(6, 1);
		Assert.Equal(2, decor.DesignParent.transform.childCount);
		decor.deleteItems();
		Assert.Equal(2, decor.DesignParent.transform.childCount);
		// The stones go only after a frame, as Unity destroys objects at the end of the frame.
		Engine.Frame();
		Assert.Equal(0, decor.DesignParent.transform.childCount);
	}

	[Fact]
	public void GirlDecorationScoresThreeOfFiveMatchingPartsAsSixtyPercent()
	{
		int[] order = GirlOrder();
		// Groups 1 and 3, the two colors, are shifted by one; modulo 15 keeps the index in 0 to
		// 14. Three of five match, giving 60.
		int[] picks = { order[0], (order[1] + 1) % 15, order[2], (order[3] + 1) % 15, order[4] };
		for (int g = 0; g < 7; g++)
		{
			if (g < 5) Drop(g, picks[g]);
			Next();
		}
		Assert.Equal(60f, float.Parse(decor.PercentTxt.GetComponent<Text>().text.TrimEnd('%')), 3);
	}

	[Fact]
	public void BoyDecorationScoresTheSevenSlotsOfOrderOne()
	{
		CommonManager.isDoorOpened1 = true;
		BoyshopMenu menu = BoyScenes.Shop();
		Engine.Run(8f);
		menu.ShowOrder();
		int[] order = menu.CurAskList1;
		Load("BoyShoeDecor", () => boy = BoyScenes.Decor());
		Assert.Same(CommonManager.shoeOrderSpr1[5], SpriteOf(boy.ShoeHoles1));
		Assert.Same(CommonManager.ShoemaskSpr, SpriteOf(boy.ShoeMask1));

		for (int g = 0; g < 7; g++)
		{
			GameObject button = boy.PanelGroups[g].transform.GetChild(order[g]).gameObject;
			Host.Drag(button, g == 2 || g == 3 ? boy.ShoeHeelColor : boy.ShoeTopColor, boy.beginDrag, boy.onDrag, boy.EndDrag);
			if (g == 6)
			{
				// The laces are deleted and dropped again, checking that the ID and shared sprite
				// clear and the part can be reapplied.
				boy.deleteItems();
				Assert.NotEqual(order[6], boy.curDesignID[6]);
				Assert.Null(CommonManager.ShoeObjSprs1[6]);
				Host.Drag(button, boy.ShoeTopColor, boy.beginDrag, boy.onDrag, boy.EndDrag);
			}
			if (g == 1)
				Assert.Same(boy.ShoeTopColorSpr[order[0]], boy.PanelGroups[1].transform.GetChild(7).GetComponent<Image>().sprite);
			boy.ShowNextPanel();
			Engine.Run(1f);
		}

		Assert.Equal(order, boy.curDesignID);
		Assert.Equal("70%", boy.PercentTxt.GetComponent<Text>().text);
		Assert.Same(boy.HoleSpr[order[5]], SpriteOf(boy.ShoeHoles));
		Assert.Same(boy.laceSpr[order[6]], CommonManager.ShoeObjSprs1[6]);
		Assert.Same(boy.MaskSpr[order[0]], SpriteOf(boy.shoeMask));
		Assert.Equal(boy.ShoeColors[order[3]], CommonManager.shoeObjcolrs1[1]);
	}
}
