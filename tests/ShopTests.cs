/*
 * Covers the girl and boy shop menus: opening the door, the customer's arrival and the order
 * ShowOrder builds. ShowOrder stores the chosen indices and their sprites and colors in
 * CommonManager's static fields, which the decoration scenes read.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void GirlShopOpensTheDoorAndStoresTheCustomersOrder()
	{
		ShoeShopMenu menu = Scenes.Menu();
		Engine.Frame();
		// Before opening, the open button shows and the door animator is off.
		Assert.True(menu.OpenBtn.activeSelf);
		Assert.False(menu.Door.GetComponent<Animator>().enabled);

		menu.openShop();
		Assert.Equal("DoorOpen", menu.Door.GetComponent<Animator>().state);
		// The popup appears between 3.9 and 4.9 seconds after opening, with the current character
		// at MidPos.
		Engine.Run(3.9f);
		Assert.False(menu.popup.activeSelf);
		Engine.Run(1f);
		Assert.True(menu.popup.activeSelf);
		Assert.Equal(menu.MidPos.transform.position, menu.Characters.transform.position);
		Assert.True(menu.chars[CommonManager.curChar].activeSelf);

		menu.ShowOrder();
		int[] order = menu.CurAskList;
		Assert.False(menu.popup.activeSelf);
		Assert.True(menu.StartBtn.activeSelf);
		Assert.True(CommonManager.orderCreated);
		// Slot 0 picks the top sprite, slot 4 the pattern, and slots 1 and 3 the two colors.
		Assert.Equal(order, CommonManager.curOrderID);
		Assert.Same(menu.ShoeTopSpr[order[0]], CommonManager.shoeOrderSpr[0]);
		Assert.Same(menu.PatternSpr[order[4]], CommonManager.shoeOrderSpr[4]);
		Assert.Equal(menu.ShoeColor[order[3]], CommonManager.shoeOrderColor[1]);
		Assert.Equal(menu.ShoeColor[order[1]], menu.ShoeTop.GetComponent<Image>().color);
		Assert.Equal(menu.ShoeColor[14], CommonManager.myColor[14]);
	}

	[Fact]
	public void GirlShopLaterVisitSkipsTheDoor()
	{
		// With the door already opened, the door animator never gets a state and the popup is up
		// by 4.2 seconds.
		CommonManager.isDoorOpened = true;
		ShoeShopMenu menu = Scenes.Menu();
		Engine.Run(4.2f);
		Assert.False(menu.OpenBtn.activeSelf);
		Assert.Null(menu.Door.GetComponent<Animator>().state);
		Assert.True(menu.popup.activeSelf);
	}

	[Fact]
	public void BoyShopWalksTheCustomerInsideAndStoresOrderOne()
	{
		BoyshopMenu menu = BoyScenes.Shop();
		Engine.Frame();
		menu.openShop();
		// At 4.1 seconds the boy walks under OuterParent at 0.8 scale, between x -5 and -4, popup
		// hidden; by 7.2 he stands at NewMidPos with it shown.
		Engine.Run(4.1f);
		int boy = CommonManager.curChar1;
		GameObject child = menu.chars[boy];
		Assert.Same(menu.OuterParent.transform, child.transform.parent);
		Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), child.transform.localScale);
		Assert.InRange(child.transform.position.x, -5f, -4f);
		Assert.False(menu.CharPopUps[boy].activeSelf);

		Engine.Run(3.1f);
		Assert.Equal(menu.NewMidPos.transform.position, child.transform.position);
		Assert.True(menu.CharPopUps[boy].activeSelf);

		menu.ShowOrder();
		int[] order = menu.CurAskList1;
		Assert.True(CommonManager.orderCreated1);
		Assert.Equal(order, CommonManager.curOrderID1);
		// The mask comes from slot 0, the laces from slot 6 and the first color from slot 1.
		Assert.Same(menu.PopupMaskSprs[order[0]], CommonManager.ShoemaskSpr);
		Assert.Same(menu.LacesSpr[order[6]], CommonManager.shoeOrderSpr1[6]);
		Assert.Equal(menu.ShoeColor[order[1]], CommonManager.shoeOrderColor1[0]);
		Assert.Equal(menu.ShoeColor[7], CommonManager.myColor1[7]);
	}
}
