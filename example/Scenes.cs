// The game's opening scenes as their scene files hold them, built by the host when they load.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Scene 0: the loading screen, with the persistent audio and ad handler.</summary>
	public static void Loading()
	{
		Host.Audio();
		Host.Add<CG_MediationHandler>("CG_MediationHandler");
		Host.SettingPanel();
		Host.Add<MoveToGameScene>("LoadingScreen");
	}

	/// <summary>"Menu": the girl's shoe shop, and the Start button's scene switcher.</summary>
	public static ShoeShopMenu Menu()
	{
		Host.SettingPanel();
		Host.Add<SwitchScene>("SwitchScene");
		ShoeShopMenu menu = Host.Add<ShoeShopMenu>("ShoeShopMenu");
		menu.popup.SetActive(false);
		menu.OrderPopup.SetActive(false);
		menu.StartBtn.SetActive(false);
		menu.chars = Host.Objs(3, menu.Characters);
		menu.startPos.transform.position = new Vector3(-10, 0, 0);
		menu.ShoeTopSpr = Host.Sprites("Top", 18);
		menu.ShoeTopGlossSpr = Host.Sprites("TopGloss", 18);
		menu.ShoeHeelSpr = Host.Sprites("Heel", 18);
		menu.ShoeHeelGlossSpr = Host.Sprites("HeelGloss", 18);
		menu.PatternSpr = Host.Sprites("Pattern", 18);
		menu.ShoeColor = Host.Colors(15);
		return menu;
	}

	/// <summary>The girl's shoe decoration: seven panel groups of buttons named by index, away from the shoe.</summary>
	public static ShoeDecor Decor()
	{
		Host.SettingPanel();
		ShoeDecor decor = Host.Add<ShoeDecor>("ShoeDecor");
		decor.ShoeTopColorSpr = Host.Sprites("Top", 18);
		decor.shoeTopGlossySpr = Host.Sprites("TopGloss", 18);
		decor.ShoeHeelColorSpr = Host.Sprites("Heel", 18);
		decor.shoeHeelGlossySpr = Host.Sprites("HeelGloss", 18);
		decor.PatternSpr = Host.Sprites("Pattern", 18);
		decor.DesignSpr = Host.Sprites("Design", 18);
		decor.StoneSpr = Host.Sprites("Stone", 18);
		decor.ShoeColors = Host.Colors(15);
		int[] counts = { 18, 15, 18, 15, 18, 18, 18 };
		decor.PanelGroups = new GameObject[counts.Length];
		for (int g = 0; g < counts.Length; g++)
		{
			decor.PanelGroups[g] = Host.Obj("PanelGroup" + g, decor.Panel, 10, 0);
			Host.Objs(counts[g], decor.PanelGroups[g]);
		}
		decor.ShoeHeelColor.transform.position = new Vector3(0, -2, 0);
		decor.matchedTxt.GetComponent<Text>().text = "Matched";
		return decor;
	}
}
