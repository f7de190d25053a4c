/*
 * Tests the store with payments stubbed: UnityPurchasing.PaymentsAccepted decides whether a buy is
 * granted, and GameTest sets it false before each test. The constructor clears Purchaser's static
 * store fields by reflection, because static state outlives a test, so each test's Purchaser
 * starts with them null. Store puts the purchaser, coins and popups on one object; the reward and
 * video tests add a mediation handler object. Results are read from PlayerPrefs, button visibility
 * and the ad objects.
 */
using System;
using System.IO;
using System.Reflection;
using CompleteProject;
using GoogleMobileAds.Android.Mediation.AppLovin;
using GoogleMobileAds.Mediation;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using VascoGames.MoreGames;
using Xunit;

/// <summary>The coin store, rewarded-video unlocks and coins, and more games.</summary>
public class StoreTests : GameTest
{
	Purchaser purchaser;
	PurchaseCoins coins;

	public StoreTests()
	{
		foreach (string f in new[] { "m_StoreController", "m_StoreExtensionProvider" })
			typeof(Purchaser).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>
	/// Builds without running a frame; StartStore adds one so the components start before use.
	/// </summary>
	void Store()
	{
		GameObject store = Host.Obj("Store");
		purchaser = store.AddComponent<Purchaser>();
		purchaser.PrizeTxts = new Text[4];
		for (int i = 0; i < 4; i++) purchaser.PrizeTxts[i] = Host.Obj("Price" + i).GetComponent<Text>();
		coins = store.AddComponent<PurchaseCoins>();
		Host.Wire(coins);
		coins.buyBtns = Host.Objs(5);
		store.AddComponent<IapManager>().Adpopups = Host.Objs(2);
	}

	void StartStore()
	{
		Store();
		Engine.Frame();
	}

	void BuyEverything()
	{
		// Buys every product in turn without checking anything, so each test decides the outcome
		// by the payment flag.
		foreach (int n in new[] { 100, 220, 500, 1500, 300 }) coins.buyCoins(n);
		coins.buyNoAds();
		coins.buyUnlockAll();
		coins.buySpecialOffer();
		purchaser.BuyBoyShop();
		purchaser.BuyConsumable();
	}

	[Fact]
	public void StoreShowsPricesAndGrantsEachPaidPurchase()
	{
		StartStore();
		// With no store price yet, each label shows its default text.
		Assert.Equal("XXX 0", purchaser.PrizeTxts[0].text);
		Assert.Equal("XXX 0", purchaser.PrizeTxts[3].text);
		UnityPurchasing.PaymentsAccepted = true;
		coins.buyCoins(100);
		// A granted coin buy shows a Coins object under Parent, removed by 1.1 seconds.
		Assert.Equal("Coins", GameObject.Find("Parent").transform.GetChild(0).name);
		Engine.Run(1.1f);
		Assert.Null(GameObject.Find("Parent"));
		BuyEverything();
		// 2920 coins in all, from the first buy plus BuyEverything.
		Assert.Equal(100 + 100 + 220 + 500 + 1500 + 500, PlayerPrefs.GetInt("CoinsCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("SpecialOffer"));
		Assert.Equal(1, PlayerPrefs.GetInt("GAME_NOADS"));
		// No-ads also saves its purchase time in 7DAYSCHECK.
		Assert.NotEqual("", PlayerPrefs.GetString("7DAYSCHECK"));
		Assert.False(coins.removeAdsBtn.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("GAME_UNLOCK"));
		Assert.Equal(1, PlayerPrefs.GetInt("SPECIAL_OFFER1"));
		Assert.Equal(1, PlayerPrefs.GetInt("BOY_SHOP"));
		Assert.Equal("1111111111111", PlayerPrefs.GetString("GirlShoeDecor"));
		Assert.False(coins.unlockall_btn.activeSelf || coins.Boyshopbtn.activeSelf || coins.removeAdsForeverBtn.activeSelf);

		// A price set on the static field before the store loads replaces the default label.
		Purchaser.price1Txt = "USD 1.99";
		Load("Store", Store);
		Assert.Equal("USD 1.99", purchaser.PrizeTxts[0].text);

		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		purchaser.RestorePurchases();
		Console.SetOut(console);
		Assert.Contains("Not supported on this platform", log.ToString());
	}

	[Fact]
	public void StoreUnpaidAnswerGrantsNothingAndAPaidOneReachesTheReloadedStore()
	{
		StartStore();
		BuyEverything();
		// Unpaid: nothing is saved, the buttons stay and no coin animation appears.
		Assert.Equal(0, PlayerPrefs.GetInt("CoinsCount"));
		Assert.Equal(0, PlayerPrefs.GetInt("GAME_NOADS"));
		Assert.Equal(0, PlayerPrefs.GetInt("BOY_SHOP"));
		Assert.True(coins.unlockall_btn.activeSelf);
		Assert.Null(GameObject.Find("Parent"));

		Load("Store", Store);
		// After reloading, the button state still comes from PlayerPrefs; a paid unlock then hides
		// it at once.
		Assert.True(coins.unlockall_btn.activeSelf);
		UnityPurchasing.PaymentsAccepted = true;
		coins.buyUnlockAll();
		Assert.False(coins.unlockall_btn.activeSelf);
	}

	[Fact]
	public void NoAdsLastsUntilTheSeventhDay()
	{
		StartStore();
		PlayerPrefs.SetInt("GAME_NOADS", 1);
		// No-ads stays under seven days: 6.9 days keeps it, 7 days clears the flag and shows the
		// remove-ads button again.
		PlayerPrefs.SetString("7DAYSCHECK", Convert.ToString(DateTime.Now.AddDays(-6.9)));
		coins.dayCheck();
		Assert.False(coins.removeAdsBtn.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("GAME_NOADS"));
		PlayerPrefs.SetString("7DAYSCHECK", Convert.ToString(DateTime.Now.AddDays(-7)));
		coins.dayCheck();
		Assert.True(coins.removeAdsBtn.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("GAME_NOADS"));
	}

	[Fact]
	public void CoinsForAVideoOrABillShareTheWalletAndPopupsPopUp()
	{
		StartStore();
		coins.Claim20CoinsOnVideo();
		coins.BillingCoins(35);
		// 20 for a video plus 35 billed is 55; removing 50 and adding 10 leaves 15.
		Assert.Equal(55, PlayerPrefs.GetInt("CoinsCount"));
		CommonManager.RemoveCoins(50);
		CommonManager.AddCoins(10);
		Assert.Equal(15, PlayerPrefs.GetInt("CoinsCount"));

		IapManager iap = coins.GetComponent<IapManager>();
		iap.PopUPBtn(1);
		// PopUPBtn(1) sets SpecialId and scales popup 1 to full size within 1.05 seconds.
		Engine.Run(1.05f);
		Assert.Equal(1, iap.SpecialId);
		Assert.Equal(Vector3.one, iap.Adpopups[1].transform.localScale);
	}

	RewardManager Rewards()
	{
		RewardManager rewards = Host.Add<RewardManager>("Rewards");
		// Items sit at x 0, 5 and 10; with alignWithObj each button is placed at its item plus the
		// (1, 2) offset, so button 1 is at (6, 2, 0).
		rewards.rewardObjs = Host.Objs(3, Host.Obj("Items"), 0, 0);
		for (int i = 0; i < 3; i++) rewards.rewardObjs[i].transform.position = new Vector3(5 * i, 0, 0);
		// Unlocks are saved as one character per item under this key.
		rewards.rewardName = "GirlShoeDecor";
		rewards.rewardOnStart = rewards.alignWithObj = true;
		rewards.BtnOffset = new Rect(1, 2, 0, 0);
		rewards.adPop1.SetActive(false);
		rewards.adPop2.SetActive(false);
		return rewards;
	}

	[Fact]
	public void RewardedVideoUnlocksTheItemAndTheUnlockIsSaved()
	{
		Host.Add<CG_MediationHandler>("CG_MediationHandler");
		RewardManager rewards = Rewards();
		Engine.Frame();
		GameObject button = rewards.rewardBtns[1];
		Assert.Equal("RewardBtn-1", button.name);
		Assert.Equal(new Vector3(6, 2, 0), button.transform.position);
		Assert.Equal("000", PlayerPrefs.GetString("GirlShoeDecor"));
		Assert.False(rewards.rewardObjs[1].GetComponent<CanvasGroup>().interactable);

		// The first click shows adPop2; after one frame the same click shows adPop1 instead.
		rewards.rewardAdClick(button);
		Assert.True(rewards.adPop2.activeSelf);
		Assert.False(rewards.adPop1.activeSelf);
		Engine.Frame();
		rewards.rewardAdClick(button);
		Assert.True(rewards.adPop1.activeSelf);
		// Playing unlocks item 1: its button hides, the item becomes interactable, the particle
		// plays and 010 is saved; the used video is loaded again a frame later.
		rewards.closeAndPlayAd();
		Assert.False(button.activeSelf);
		Assert.True(rewards.rewardObjs[1].GetComponent<CanvasGroup>().interactable);
		Assert.True(rewards.rewardPart.isPlaying);
		Assert.Equal("010", PlayerPrefs.GetString("GirlShoeDecor"));
		Assert.False(CG_MediationHandler.Instance.rewardBasedVideo.IsLoaded());
		Engine.Frame();
		Assert.True(CG_MediationHandler.Instance.rewardBasedVideo.IsLoaded());

		// After reloading, the saved unlock keeps button 1 hidden and item 1 usable.
		Load("Decor", () => rewards = Rewards());
		Assert.False(rewards.rewardBtns[1].activeSelf);
		Assert.True(rewards.rewardBtns[0].activeSelf);
		Assert.True(rewards.rewardObjs[1].GetComponent<CanvasGroup>().interactable);
	}

	[Fact]
	public void RewardsSavedBeforeMoreWereAddedAndRewardsNotReadAtStartKeepEarlierUnlocks()
	{
		Host.Add<CG_MediationHandler>("CG_MediationHandler");
		// A saved string shorter than the item list unlocks item 0 and leaves the rest locked.
		PlayerPrefs.SetString("GirlShoeDecor", "1");
		RewardManager rewards = Rewards();
		Engine.Frame();
		Assert.False(rewards.rewardBtns[0].activeSelf);
		Assert.True(rewards.rewardBtns[2].activeSelf);

		// With rewardOnStart off, unlocking item 2 still keeps item 0's earlier unlock, saving
		// 101.
		Load("Decor", () => { rewards = Rewards(); rewards.rewardOnStart = false; });
		Engine.Frame();
		rewards.rewardAdClick(rewards.rewardBtns[2]);
		rewards.closeAndPlayAd();
		Assert.Equal("101", PlayerPrefs.GetString("GirlShoeDecor"));
	}

	[Fact]
	public void VideoCoinsComeForEachWatchedVideoAndMoreGamesOpens()
	{
		Host.Add<CG_MediationHandler>("CG_MediationHandler");
		Store();
		VideoAdsManager ads = Host.Add<VideoAdsManager>("VideoAds");
		// The persistent listener credits 20 coins for each completed video.
		UnityEditor.Events.UnityEventTools.AddPersistentListener(ads.OnComplete, coins.Claim20CoinsOnVideo);
		int complete = 0, notReady = 0;
		ads.OnComplete.AddListener(() => complete++);
		ads.OnNotReady.AddListener(() => notReady++);
		Engine.Frame();
		// Two views a frame apart complete; a third right after counts as neither, so 40 coins.
		for (int view = 0; view < 2; view++)
		{
			Engine.Frame();
			ads.ShowRewardedAd();
		}
		ads.ShowRewardedAd();
		Assert.Equal(new[] { 2, 0 }, new[] { complete, notReady });
		Assert.Equal(40, PlayerPrefs.GetInt("CoinsCount"));

		MoreGamesManager more = Host.Obj("MoreGamesManager").AddComponent<MoreGamesManager>();
		MoreButtonClick button = Host.Obj("More").AddComponent<MoreButtonClick>();
		Engine.Frame();
		// Clicking More shows the more-games manager.
		button.OnPointerClick(new PointerEventData());
		Assert.True(more.shown);
		Assert.Same(AppLovinClient.Instance, AppLovinClientFactory.AppLovinInstance());
	}
}
