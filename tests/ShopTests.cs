using System;
using System.Linq;
using Xunit;

/// <summary>
/// The shop, the settings drop-down, the ads and the free stuff from the start, then the
/// rules they rest on: the coin button against the price, the unlock-all button, the store results.
/// </summary>
public class ShopTests
{
	/// <summary>The store id of a product, from the game's AppData (e.g. "Character04", "UnlockAll").</summary>
	static string Product(GameRun game, string name)
	{
		object appData = game.Static("AppData", "GetInstance");
		return (string)appData.GetType().GetField(name).GetValue(appData);
	}

	static dynamic Find(GameRun game, string type) =>
		game.Type("UnityEngine.Object").GetMethod("FindObjectOfType", new[] { typeof(Type) }).Invoke(null, new object[] { game.Type(type) });

	/// <summary>Runs the commands; what the start printed, with no exception or error in it.</summary>
	static string Run(GameRun game, params string[] commands)
	{
		string text = game.Run(commands).Replace("\r", "");
		Assert.DoesNotContain("exception:", text);
		Assert.DoesNotContain("error:", text);
		return text;
	}

	/// <summary>Reads (or, given a value, sets) HaveCharacterNN.</summary>
	static int Have(GameRun game, int car, int? set = null)
	{
		object data = game.Data;
		var field = data.GetType().GetField("HaveCharacter" + car.ToString("00"));
		if (set != null) field.SetValue(data, set.Value);
		return (int)field.GetValue(data);
	}

	/// <summary>A launch past the warm-up into the main menu, with the coins given.</summary>
	static GameRun MainMenu(int coins = 0)
	{
		var game = new GameRun();
		Run(game, "tap 600 450");
		game.Data.TotalCurrency = coins;
		return game;
	}

	/// <summary>The player drives car N: its sprites (named carN, wheelN), jelly width, collider offset
	/// and, for car 11 only, the halo (the scene's inspector values).</summary>
	static void AssertPlayerCar(GameRun game, int car, bool halo)
	{
		dynamic player = game.Static("PlayerController", "Instance");
		dynamic jelly = game.Static("Jelly", "Instance");
		Assert.Equal("car" + car, (string)player.carMeshRenderer.material.mainTexture.name);
		Assert.Equal("wheel" + car, (string)player.leftWheelSprite.sprite.name);
		Assert.Equal("wheel" + car, (string)player.rightWheelSprite.sprite.name);
		bool wide = car == 9 || car == 11;
		Assert.Equal(wide ? 3.6f : 3f, (float)jelly.width);
		Assert.Equal(wide ? 0.3f : 0.05f, (float)player.collid.offset.x, 3);
		Assert.Equal(halo, (bool)Find(game, "CharactersManager").halo.activeSelf);
	}

	// ------------------------------------------------------------------ shop, settings, ads

	[Fact]
	public void ShopFocusesSelectsBuysWithCoinsAndSendsMoneyPurchasesToTheStore()
	{
		var game = MainMenu(coins: 1250);
		string shop = Run(game, "click Shop", "drag -3300", "wait 0.5", "show");
		Assert.Contains("label CharacterName: Angel", shop);
		Assert.Contains("label BuyCoinsPrice: 1200", shop);
		Assert.Contains("button BuyCoins: enabled", shop);
		Assert.Contains("label MoneyPrice: $0.99", shop);
		Assert.DoesNotContain("button Select", shop);

		string bought = Run(game, "click BuyCoins", "show");
		Assert.Contains("label ShopCoins: 50", bought);
		Assert.Contains("button Select: enabled", bought);
		Assert.Equal(1, (int)game.Data.HaveCharacter11);
		Run(game, "click Select");
		AssertPlayerCar(game, 11, halo: true);

		// a locked car at money only: the store stand-in answers unpaid and nothing unlocks
		string store = Run(game, "drag 300", "wait 0.5", "click BuyMoney", "click UnlockAll", "click RemoveAds", "show");
		Assert.Contains("label CharacterName: Caramel", store);
		Assert.Contains("button BuyCoins: disabled", store);
		foreach (string product in new[] { "Character10", "UnlockAll", "RemoveAds" })
			Assert.Contains("purchase: " + Product(game, product) + "\npurchase answer: not paid", store);
		Assert.Equal(0, (int)game.Data.HaveCharacter10);
		Assert.Equal(0, (int)game.Data.AllCharsUnlocked);
		Assert.Equal(0, (int)game.Data.AreAdsRemoved);
		Assert.False((bool)game.Data.PlayerBuying);

		// a car that loses the focus while it bobs below its start height is snapped back
		dynamic caramel = game.Object("Character 10").transform.GetChild(1);
		Run(game, "wait 0.03", "drag 300", "wait 0.5");
		Assert.Equal(0f, (float)caramel.localPosition.y);

		var restarted = new GameRun(game.DataPath);
		Run(restarted);
		Assert.Equal(11, (int)restarted.Data.SelectedCharacter);
		AssertPlayerCar(restarted, 11, halo: true);
		Assert.Equal(50, (int)restarted.Data.TotalCurrency);
		Run(restarted, "tap 600 450", "click Shop", "wait 0.5", "click Select");
		AssertPlayerCar(restarted, 0, halo: false);
	}

	[Fact]
	public void SettingsDropDownSwitchesSoundRatesSharesAndSignsInForLeaderboardsAndScores()
	{
		// a device that played before: no warm-up and no tutorial
		var first = new GameRun();
		first.Data.TotalGamesPlayed = 1;
		first.Data.SaveData();
		var game = new GameRun(first.DataPath);
		dynamic audio = game.Data.audioManager;

		string open = Run(game, "click Options", "wait 1.5", "show");
		Assert.Contains("button Sound: enabled", open);
		Assert.Contains("button Leaderboards: enabled", open);
		Run(game, "click Sound");
		Assert.True((bool)audio.AudioMute);
		Assert.False((bool)audio.sourceMusic.isPlaying);
		Assert.Equal(0, (int)game.Data.IsAudioEnabled);

		string actions = Run(game, "click Restore", "click RateUs", "click ShareApp", "click Leaderboards", "answer yes");
		Assert.Contains("restore purchases", actions);
		Assert.Contains("url: https://play.google.com/store/apps/details?id=", actions);
		Assert.Contains("share: Can you beat me?", actions);
		Assert.Contains("dialog: Leaderboard:", actions);
		Assert.Contains("sign-in: local player signed in\nleaderboard: ", actions);
		Assert.DoesNotContain("button Sound", Run(game, "click Options", "wait 1.5", "show"));

		// signed in: a game over with a new best reports it and unlocks the thresholds passed
		Run(game, "click Play", "wait 4");
		((dynamic)game.Static("ScoreManager", "Instance")).Score = 60;
		string over = Run(game, "wait 14");
		Assert.Contains("state: nogame", Run(game, "show"));
		Assert.Matches(@"score report: 6\d ", over);
		Assert.Contains("achievement: achievement_candy_bounce_newbie", over);
		Assert.Contains("achievement: achievement_candy_bounce_novice", over);
		Assert.DoesNotContain("achievement_candy_bounce_jumper", over);

		// the sound choice lasts after a restart, and switching it back plays the music again
		var restarted = new GameRun(game.DataPath);
		Run(restarted);
		dynamic audio2 = restarted.Data.audioManager;
		Assert.True((bool)audio2.AudioMute);
		Assert.False((bool)audio2.sourceMusic.isPlaying);
		// leaving the menu while its row opens lets the next click in
		Assert.Contains("button Leaderboards: enabled", Run(restarted, "click Options", "click Shop", "click ShopBack", "click Options", "wait 1.5", "show"));
		Run(restarted, "click Sound");
		Assert.False((bool)audio2.AudioMute);
		Assert.True((bool)audio2.sourceMusic.isPlaying);
		audio2.StopMusic(false);                                 // faded out, then played at once: heard again
		Run(restarted, "wait 1");
		audio2.PlayMusic(true);
		Assert.Equal((float)audio2.sourceMusicVolume, (float)audio2.sourceMusic.volume);
		// with hideToolIcon the options icon hides while the row is open, and comes back on closing
		restarted.Object("DropDownAndroid").GetComponent(restarted.Type("DropDown")).hideToolIcon = true;
		Assert.Contains("button Options: enabled", Run(restarted, "click Options", "wait 1.5", "show"));
		Assert.Equal(1, (int)new GameRun(game.DataPath).Data.IsAudioEnabled);
	}

	[Fact]
	public void AdsLoadAtLaunchTheFirstVideoShowsOnceAndTheAdsGuiButtonsShowEachAd()
	{
		var game = new GameRun();
		string launch = Run(game, "tap 600 450", "wait 1");
		Assert.Single(launch.Split('\n'), l => l.StartsWith("ad: video"));
		Assert.True((bool)game.Type("Tapdaq.AdManager").GetMethod("IsInterstitialReady").Invoke(null, new object[] { "bootup" }));
		Assert.True((bool)game.Type("Tapdaq.AdManager").GetMethod("IsRewardedVideoReady").Invoke(null, new object[] { "rewarded" }));
		Assert.True((bool)game.Type("Tapdaq.AdManager").GetMethod("IsBannerReady").Invoke(null, null));

		Assert.Contains("ad: interstitial bootup", Run(game, "tap 100 800"));
		// outside the score view the reward's count-up cannot start on the hidden ScoreView: Unity logs
		// that as an error and the coins are granted all the same
		Assert.Contains("ad: rewarded video rewarded", game.Run("tap 200 800"));
		// a loaded banner shows on the first "on"
		Assert.Equal("ad: banner shown\nad: banner hidden\n", Run(game, "tap 100 700", "tap 200 700"));
		Assert.DoesNotContain("ad: video", Run(game, "click Shop", "click ShopBack", "wait 1"));
	}

	[Fact]
	public void FreeStuffOpensTheWebLinkOrTheAppLinkWhenInstalled()
	{
		var game = MainMenu();
		Assert.Contains("url: https://example.com/free-stuff", Run(game, "click FreeStuff"));
		game.Type("LabCave.Bridge").GetMethod("SetPackageInstalled").Invoke(null, new object[] { "com.example.freestuff", true });
		Assert.Contains("url: market://details?id=com.example.freestuff", Run(game, "click FreeStuff"));
	}

	// ------------------------------------------------------------------ rules

	[Theory]
	[InlineData(49, false)]
	[InlineData(50, true)]
	[InlineData(51, true)]
	public void CoinButtonIsEnabledOnlyWhenTheCoinsCoverThePrice(int coins, bool enabled)
	{
		var game = MainMenu(coins);
		string shop = Run(game, "click Shop", "drag -300", "wait 0.5", "show");
		Assert.Contains("label BuyCoinsPrice: 50", shop);
		Assert.Contains("button BuyCoins: " + (enabled ? "enabled" : "disabled"), shop);

		string after = Run(game, "click BuyCoins", "show");
		Assert.Contains("label ShopCoins: " + (enabled ? coins - 50 : coins), after);
		Assert.Equal(enabled ? 1 : 0, (int)game.Data.HaveCharacter01);
		Assert.Equal(enabled, after.Contains("button Select: enabled"));
	}

	[Fact]
	public void UnlockAllButtonIsOffWhileEveryCarIsOwnedOrUnlockAllIsBought()
	{
		// every car owned one by one: the last coin purchase switches it off, a refund back on
		var game = MainMenu(coins: 1200);
		dynamic data = game.Data;
		for (int i = 1; i <= 10; i++) Have(game, i, 1);
		Assert.Contains("button UnlockAll: enabled", Run(game, "click Shop", "drag -3300", "wait 0.5", "show"));
		Assert.Contains("button UnlockAll: disabled", Run(game, "click BuyCoins", "show"));
		var bridge = game.Type("LabCave.Bridge");
		bridge.GetMethod("RefundForTests").Invoke(null, new object[] { Product(game, "Character04") });
		Assert.Equal(0, (int)data.HaveCharacter04);
		Assert.Contains("button UnlockAll: enabled", Run(game, "show"));

		// unlock-all bought: every car owned and the button off, also after a single refund;
		// refunding unlock-all takes every car back and turns the button on
		bridge.GetField("PaysForTests").SetValue(null, true);
		string bought = Run(game, "click UnlockAll", "show");
		Assert.Contains("purchase answer: paid", bought);
		Assert.Contains("button UnlockAll: disabled", bought);
		Assert.Equal(1, (int)data.AllCharsUnlocked);
		Assert.All(Enumerable.Range(1, 11), i => Assert.Equal(1, Have(game, i)));
		bridge.GetMethod("RefundForTests").Invoke(null, new object[] { Product(game, "Character04") });
		Assert.Contains("button UnlockAll: disabled", Run(game, "show"));
		bridge.GetMethod("RefundForTests").Invoke(null, new object[] { Product(game, "UnlockAll") });
		Assert.Contains("button UnlockAll: enabled", Run(game, "show"));
		Assert.Equal(0, (int)data.AllCharsUnlocked);
		Assert.All(Enumerable.Range(1, 11), i => Assert.Equal(0, Have(game, i)));
		Assert.Equal(1, (int)data.HaveCharacter00);
	}

	[Fact]
	public void StoreResultsUnlockWhenPaidRefundWhenRefundedAndAlwaysClearPlayerBuying()
	{
		var game = MainMenu();
		dynamic data = game.Data;
		var bridge = game.Type("LabCave.Bridge");
		Run(game, "click Shop", "drag -600", "wait 0.5");

		// unpaid: nothing changes
		Run(game, "click BuyMoney", "click RemoveAds");
		Assert.Equal(0, (int)data.HaveCharacter02);
		Assert.Equal(0, (int)data.AreAdsRemoved);
		Assert.False((bool)data.PlayerBuying);

		// paid: the car and the ad removal are granted, and the shop shows them
		bridge.GetField("PaysForTests").SetValue(null, true);
		string paid = Run(game, "click BuyMoney", "click RemoveAds", "show");
		Assert.Equal(1, (int)data.HaveCharacter02);
		Assert.Equal(1, (int)data.AreAdsRemoved);
		Assert.False((bool)data.PlayerBuying);
		Assert.Contains("button Select: enabled", paid);
		Assert.Contains("button RemoveAds: disabled", paid);

		// refunded: taken back
		bridge.GetMethod("RefundForTests").Invoke(null, new object[] { Product(game, "Character02") });
		bridge.GetMethod("RefundForTests").Invoke(null, new object[] { Product(game, "RemoveAds") });
		string refunded = Run(game, "show");
		Assert.Equal(0, (int)data.HaveCharacter02);
		Assert.Equal(0, (int)data.AreAdsRemoved);
		Assert.Contains("button BuyMoney: enabled", refunded);
		Assert.Contains("button RemoveAds: enabled", refunded);
	}
}
