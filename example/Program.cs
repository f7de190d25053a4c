// The start: plays Unity's part for the game's opening. It gives the engine stand-in the build
// order, builds each scene when it loads, runs frames and clicks and drags as a player would.
// Every figure it prints is the game's own.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	static ShoeShopMenu menu;
	static ShoeDecor decor;

	static int Main()
	{
		Engine.SceneNames = new[] { "Loading", "Menu", "ShoeDecor" };
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			Console.WriteLine("== scene " + scene.buildIndex + " loaded: " + scene.name);
			if (scene.name == "Loading") Scenes.Loading();
			else if (scene.name == "Menu") menu = Scenes.Menu();
			else decor = Scenes.Decor();
		};
		SceneManager.LoadScene(0);
		Engine.Run(2f);

		Console.WriteLine("Shop door closed, Open showing: " + menu.OpenBtn.activeSelf);
		menu.openShop();
		Engine.Run(5f);
		Console.WriteLine("Customer " + CommonManager.curChar + " walked in; order popup shown: " + menu.popup.activeSelf);
		menu.ShowOrder();
		int[] order = CommonManager.curOrderID;
		Console.WriteLine("Order: top shape " + order[0] + ", top colour " + order[1] + ", heel shape " + order[2]
			+ ", heel colour " + order[3] + ", pattern " + order[4]);

		GameObject.Find("SwitchScene").GetComponent<SwitchScene>().LoadLevel("ShoeDecor");
		Engine.Run(1f);

		// The ordered part in groups 0-4; the first design (group 5) and the first stone (group 6).
		GameObject[] targets = { decor.ShoeTopColor, decor.ShoeTopColor, decor.ShoeHeelColor, decor.ShoeHeelColor, decor.ShoeTopColor, decor.ShoeTopColor, decor.ShoeTopColor };
		for (int group = 0; group < 7; group++)
		{
			GameObject button = decor.PanelGroups[group].transform.GetChild(group < 5 ? order[group] : 0).gameObject;
			Host.Drag(button, targets[group], decor.beginDrag, decor.onDrag, decor.EndDrag);
			Console.WriteLine("Group " + group + ": dragged button " + button.name + " onto the shoe");
			decor.ShowNextPanel();
			Engine.Run(1f);
		}
		Console.WriteLine("Result: " + decor.PercentTxt.GetComponent<Text>().text + " " + decor.matchedTxt.GetComponent<Text>().text);
		return 0;
	}
}
