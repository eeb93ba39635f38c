using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
	static readonly string[] products = { "b_addHint", "b_addUnlimitedHint", "b_revealAnswers", "b_addGroup", "b_removeAds" };

	static bool MovedIn(string panel) { return Find<Animator>(panel).GetBool("move_in"); }
	static InAppStore Store { get { return Find<InAppStore>("Panel_Store"); } }

	public override void Dispose()
	{
		GoogleIAB.ownedSkus.Clear();
		// leaving the store's scene takes its listeners off the billing events
		GameObject store = GameObject.Find("Panel_Store");
		if (store != null) store.SetActive(false);
		base.Dispose();
	}

	// through the group list's "Add More Puzzles!"
	void OpenStore()
	{
		StartGame();
		Run("tap b_start", "wait 1", "tap b_addMore", "wait 1");
		Assert.Equal("_store", Player.sceneName);
	}

	[Fact]
	public void TheStoreShowsThePricesAndBackReturnsWhereThePlayerCameFrom()
	{
		SaveWithWins(2);
		StartGame();
		Run("tap b_start", "wait 1", "tap Group I", "wait 1", "tap b_store", "wait 1");
		Assert.Equal("_store", Player.sceneName);
		string screen = Run("screen");
		foreach (string product in products) Assert.Contains("Panel_Store/" + product + "/t_price: $0.99", screen);
		Assert.Null(GameObject.Find("img_loading"));
		Assert.True(Find<Button>("b_restore").interactable);

		// the stage list's button keeps the main menu; the add-more button the group list
		Run("tap b_back", "wait 1");
		Assert.Equal("_menu", Player.sceneName);
		Assert.False(MovedIn("Panel_Group Select"));
		Run("tap b_start", "wait 1");
		Assert.Contains("b_addMore/Text: Add More Puzzles!", Run("screen"));
		Run("tap b_addMore", "wait 1", "key escape", "wait 1");
		Assert.True(MovedIn("Panel_Group Select"));

		// from the game (its hint and solve buttons) and from the options, back returns there
		foreach (int scene in new[] { 2, 3 }) {
			Info.switchScene(scene, 0);
			Run("wait 1");
			Info.switchScene(4, 0);
			Run("wait 1", "tap b_back", "wait 1");
			Assert.Equal(scene == 2 ? "_game" : "_options", Player.sceneName);
		}
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ABuyFailsUnpaidAndUnlocksNothing()
	{
		OpenStore();
		Run("tap b_addHint", "wait 1");
		Assert.Contains("Purchase Item/b_left/Text: Buy", Run("screen"));
		Run("tap b_left", "wait 1");

		Assert.Contains("purchaseFailedEvent: ", log.ToString());
		Assert.Null(GameObject.Find("Purchase Item"));
		Assert.Equal(0, Info.getNumberOfAdditionaHints());
		Assert.False(Store.img_obtained_hint.gameObject.activeSelf);
		Assert.True(Find<Button>("b_addHint").interactable);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void RestoreFindsNothingUnpaid()
	{
		OpenStore();
		Run("tap b_restore", "wait 1");
		Assert.Contains("Dialog Box - Store Error/t_message: No purchased items were found", Run("screen"));
		Run("tap b_left", "wait 1");
		Assert.Null(GameObject.Find("Dialog Box - Store Error"));
		Assert.False(Store.img_obtained_removeAds.gameObject.activeSelf);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void WhatThePurchasesUnlockAndRestoreFindsThem()
	{
		SaveWithWins(2);
		// test only: the billing stand-in set to paid for the first pack of each product
		GoogleIAB.ownedSkus.AddRange(Enumerable.Range(0, 5).Select(i => InAppProducts.productID[i]));
		StartGame();
		Run("tap b_start", "wait 1", "tap Group I", "wait 1", "tap b_store", "wait 1");
		AdMob ads = new GameObject("AdMob").AddComponent<AdMob>();
		Run("wait 0.1");
		ads.ShowInterstitialVideo();
		Assert.Contains("interstitial_video - not ready", log.ToString());

		foreach (string product in products) Run("tap " + product, "wait 1", "tap b_left", "wait 1");

		// an extra hint raises the hint limit (QuestionViewController adds these); the rest are flags
		Assert.Equal(1, Info.getNumberOfAdditionaHints());
		Assert.True(Info.isUnlimitedHintsSet());
		Assert.True(Info.isRevealAnswersSet());
		Assert.True(Info.didRemoveAds());
		foreach (Image obtained in new[] { Store.img_obtained_hintUnlimited, Store.img_obtained_revealAnswers, Store.img_obtained_removeAds })
			Assert.True(obtained.gameObject.activeSelf);
		Assert.False(Find<Button>("b_addHint").interactable);

		// remove ads stops the interstitial
		ads.ShowInterstitialVideo();
		Assert.Contains("~~ FULL VERSION ~~", log.ToString());

		Run("tap b_restore", "wait 1");
		Assert.Contains("Dialog Box - Store Error/t_message: Items have been restored", Run("screen"));
		Run("tap b_left", "wait 1", "tap b_back", "wait 1");

		// the group pack's group is in the list; with unlimited hints the stage list's store button is gone
		Run("tap b_start", "wait 1");
		Assert.Contains("Content/Group II/Text: Group II", Run("screen"));
		Run("tap Group I", "wait 1");
		Assert.Null(GameObject.Find("b_store"));

		// two groups restored and the store left by back: the newer group's stages open and play
		GoogleIAB.ownedSkus.AddRange(new[] { InAppProducts.productID[9], InAppProducts.productID[10] });
		Run("key escape", "wait 1", "tap b_addMore", "wait 1", "tap b_restore", "wait 1", "key escape", "wait 1");
		Run("tap Group IV", "wait 1", "tap Stage 1", "wait 1");
		Assert.Equal("_game", Player.sceneName);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ThePromotionShowsOnceFromSixWins()
	{
		SaveWithWins(5);
		StartGame();
		Run("wait 2");
		Assert.Null(Object.FindObjectOfType<DialogBoxScript_CW2>());

		Info.setCurrentGroup(0);
		Info.setCurrentStage(5);
		Info.SaveCurrentPuzzleData(0, 255, 30f);
		Info.switchScene(1, 2);
		Run("wait 2");
		Assert.NotNull(Object.FindObjectOfType<DialogBoxScript_CW2>());
		Run("tap b_promo_close", "wait 1");
		Assert.Null(Object.FindObjectOfType<DialogBoxScript_CW2>());

		// the flag is in the save file
		Player.Reset();
		StartGame();
		Run("wait 2");
		Assert.Null(Object.FindObjectOfType<DialogBoxScript_CW2>());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void TheOtherGameButtonOpensItsStorePageAndLogsTheEvent()
	{
		StartGame();
		Run("tap b_start", "wait 1", "tap b_otherGame", "wait 0.5");
		string printed = log.ToString();
		Assert.Contains("{Game Ad: b_otherGame}", printed);
		Assert.Contains("OpenURL: market://details?id=" + Find<OpenGameInAppStore>("b_otherGame").m_appID_Android, printed);
		Assert.Empty(Player.errors);
	}
}
