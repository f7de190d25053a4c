/*
 * Builds the boy's shoe shop and shoe decoration scenes. Each method first adds the settings
 * panel, then adds the scene's manager, fills its serialized arrays with eight named sprites per
 * shoe layer and eight colours, and returns the manager without running a frame.
 */
using UnityEngine;

/// <summary>The boy's scenes as their scene files hold them.</summary>
public static class BoyScenes
{
	public static BoyshopMenu Shop()
	{
		Host.SettingPanel();
		BoyshopMenu menu = Host.Add<BoyshopMenu>("BoyshopMenu");
		menu.popup.SetActive(false);
		menu.OrderPopup.SetActive(false);
		menu.StartBtn.SetActive(false);
		menu.chars = Host.Objs(3, menu.OuterParent);
		menu.CharPopUps = Host.Objs(3, menu.popupImg);
		foreach (GameObject p in menu.CharPopUps) p.SetActive(false);
		menu.OutStartPos.transform.position = new Vector3(-10, 0, 0);
		menu.OutmidPosPos.transform.position = new Vector3(-5, 0, 0);
		// Every sprite set and colour list holds eight, so an index from 0 to 7 is valid in each
		// of them.
		menu.ShoeTopSpr = Host.Sprites("Top", 8);
		menu.ShoeTopGlossSpr = Host.Sprites("TopGloss", 8);
		menu.ShoeHeelSpr = Host.Sprites("Heel", 8);
		menu.ShoeHeelGlossSpr = Host.Sprites("HeelGloss", 8);
		menu.PatternSpr = Host.Sprites("Pattern", 8);
		menu.holesSpr = Host.Sprites("Holes", 8);
		menu.LacesSpr = Host.Sprites("Laces", 8);
		menu.PopupMaskSprs = Host.Sprites("Mask", 8);
		menu.ShoeColor = Host.Colors(8);
		return menu;
	}

	/// <summary>Seven panel groups away from the shoe; the colour groups end with two other buttons.</summary>
	public static BoyShoeDecor Decor()
	{
		Host.SettingPanel();
		BoyShoeDecor decor = Host.Add<BoyShoeDecor>("BoyShoeDecor");
		decor.ShoeTopColorSpr = Host.Sprites("Top", 8);
		decor.shoeTopGlossySpr = Host.Sprites("TopGloss", 8);
		decor.ShoeHeelColorSpr = Host.Sprites("Heel", 8);
		decor.shoeHeelGlossySpr = Host.Sprites("HeelGloss", 8);
		decor.PatternSpr = Host.Sprites("Pattern", 8);
		decor.HoleSpr = Host.Sprites("Holes", 8);
		decor.laceSpr = Host.Sprites("Laces", 8);
		decor.MaskSpr = Host.Sprites("Mask", 8);
		decor.ShoeColors = Host.Colors(8);
		decor.PanelGroups = new GameObject[7];
		for (int g = 0; g < 7; g++)
		{
			decor.PanelGroups[g] = Host.Obj("PanelGroup" + g, decor.Panel, 10, 0);
			// Groups 1 and 3 get ten children and the other five get eight: for g = 1 the
			// condition holds and gives 10, and for g = 2 it fails and gives 8.
			Host.Objs(g == 1 || g == 3 ? 10 : 8, decor.PanelGroups[g]);
		}
		decor.ShoeHeelColor.transform.position = new Vector3(0, -2, 0);
		return decor;
	}
}
