/*
 * Drives the game through GameRun: each test builds a fresh run, feeds it typed commands (taps,
 * clicks, waits, touches) and checks what it prints, plus fields read through dynamic and
 * reflection. The end-to-end tests play whole rounds with FirstRound and Round, then check labels
 * and saved data. The rule tests set data fields directly and call one method, such as the gift
 * check or the fork evaluation, over a table of cases. Part, Call and Open reach scene components,
 * private methods and view switches by name. Ticks builds the tick strings that the gift timer
 * stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;
using static GameRun;

/// <summary>The score view, its banners, the free gift, the buy-character
/// banner and saved progress; then the rules they rest on.</summary>
public class ScoreTests
{
	/// <summary>
	/// Invariant culture, so numbers built into commands and compared with labels never pick up the
	/// test machine's separators.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	/// <summary>The first game: warm-up, Play, tutorial, the car parked far left; the gift banner, the
	/// surprise box (the first gift) and on to the score view.</summary>
	static readonly string[] FirstRound =
	{
		"tap 600 450", "click Play", "wait 3.5", "touch 600", "wait 0.2", "touch 100", "wait 0.5", "touch 1100",
		"wait 0.5", "touch 500", "wait 6.5", "touch 700", "wait 7", "touch 100", "wait 30", "release",
		"tap 600 450", "tap 600 450", "wait 2", "tap 600 450",
	};

	/// <summary>Plays a round from its start until gameplay is left: the car steers under the lowest
	/// piece for the first game seconds given, then parks far left so that the lives run out.</summary>
	static string Round(GameRun game, float steer = 0, string start = "click Replay")
	{
		// Starts the round and waits 3 s. The loop runs at most 900 steps of 0.1 s, so a round
		// that never leaves gameplay is cut off after 90 game seconds.
		string log = game.Run(start, "wait 3");
		for (int i = 0; i < 900; i++)
		{
			// One step is 0.1 s, so steer seconds give steer*10 steering steps. With steer 25,
			// steps 0 to 249 steer and step 250 touches far left. With steer 0, the park touch
			// comes on the very first step.
			if (i < steer * 10)
			{
				// Takes the lowest piece with x below 5.5 and touches the screen x for its world
				// x: 600 + 50x, so x 2 gives 700. If no piece matches, the default tuple has a
				// null kind and no touch is sent.
				var target = Pieces(game.Run("show")).Where(p => p.x < 5.5f).OrderBy(p => p.y).FirstOrDefault();
				if (target.kind != null) log += game.Run("touch " + (600 + 50 * target.x).ToString("F0", Inv));
			}
			else if (i == (int)(steer * 10)) log += game.Run("touch 100");
			string step = game.Run("wait 0.1");
			log += step;
			// The negative lookahead skips "view: gameplay", so the loop stops on the first step
			// that prints any other view.
			if (Regex.IsMatch(step, "view: (?!gameplay)")) break;
		}
		return log;
	}

	/// <summary>The component of that type on the scene object of that name, active or not.</summary>
	static dynamic Part(GameRun game, string objectName, string type) => game.Object(objectName).GetComponent(game.Type(type));

	/// <summary>
	/// Goes through the Transform to reach the game object. Because it checks activeInHierarchy, an
	/// object under an inactive parent counts as hidden.
	/// </summary>
	static bool Shown(GameRun game, string objectName) => (bool)Part(game, objectName, "UnityEngine.Transform").gameObject.activeInHierarchy;

	/// <summary>
	/// Looks up one instance method by name, public or not. There is no overload choice, so the
	/// name must be unique on the type.
	/// </summary>
	static object Call(object target, string method, params object[] args) =>
		target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);

	/// <summary>
	/// Parses the view name into the nested ViewNames enum and calls the static SActiveView with
	/// it, so a view can be switched without any click.
	/// </summary>
	static void Open(GameRun game, string view) =>
		game.Type("ButtonsController").GetMethod("SActiveView").Invoke(null, new[] { Enum.Parse(game.Type("ViewManager+ViewNames"), view) });

	/// <summary>What the start printed while the action ran.</summary>
	static string CallPrinted(GameRun game, Action action)
	{
		// The empty Run before the action keeps earlier output out of the result of the empty Run
		// after it.
		game.Run();
		action();
		return game.Run();
	}

	/// <summary>
	/// Current ticks minus the given seconds. For example, 121 subtracts 1,210,000,000 ticks, which
	/// marks a time 121 s ago.
	/// </summary>
	static string Ticks(double secondsAgo) => (DateTime.Now.Ticks - (long)(secondsAgo * TimeSpan.TicksPerSecond)).ToString(Inv);

	// ------------------------------------------------------------------ after a round

	[Fact]
	public void ScoreViewShowsScoresCoinsAndCarWithAdShareAndQuit()
	{
		var game = new GameRun();
		// Before any round has scored, the best score reads 0 and no NEW BEST label is printed.
		string first = game.Run(FirstRound), log = first + game.Run("show");
		Assert.Equal("BEST: 0", Label(log, "BestScore"));
		Assert.Null(Label(log, "NewBest"));

		// The second round is steered for 25 s, so it must score above zero and set a new best.
		string second = Round(game, steer: 25), opened = game.Run("show");
		dynamic data = game.Data;
		int score = data.LastScore, coins = data.LastGameCurrency, total = data.TotalCurrency;
		Assert.True(score > 0 && coins > 0);
		Assert.Equal(score.ToString(Inv), Label(opened, "LastScore"));
		Assert.Equal("BEST: " + score, Label(opened, "BestScore"));
		Assert.Equal("NEW BEST!", Label(opened, "NewBest"));
		Assert.Equal((total - coins).ToString(Inv), Label(opened, "TotalCoins"));     // counts up from here
		// After 3 s the count-up has reached the saved total.
		log += second + opened + game.Run("wait 3", "show");
		Assert.Equal(total.ToString(Inv), Label(log, "TotalCoins"));
		log += game.Run("click ScoreShare");
		// The shared text must carry the score followed by a space.
		Assert.Matches("share: .*" + score + " ", log);
		Assert.True(Shown(game, "ScoreCar0"));

		log += game.Run("click Shop", "drag -300", "click Select", "click ShopBack");    // the gift's car
		string third = Round(game) + game.Run("show");
		// The search starts at the first mainmenu view, so anything printed before it is left out.
		Assert.DoesNotContain("ad: video", first.Substring(first.IndexOf("view: mainmenu")) + second);
		Assert.Contains("ad: video video", third);     // every 3 games
		Assert.Equal("BEST: " + score, Label(third, "BestScore"));
		Assert.Null(Label(third, "NewBest"));
		// Once the gift car is selected in the shop, the score view shows ScoreCar1 in place of
		// ScoreCar0.
		Assert.True(Shown(game, "ScoreCar1"));
		Assert.False(Shown(game, "ScoreCar0"));

		// Escape opens the quit dialog, and answering yes sets the host's QuitRequested flag.
		log += third + game.Run("key Escape");
		Assert.Contains("dialog: Quit", log);
		log += game.Run("answer yes");
		Assert.True((bool)game.Type("UnityEngine.Host").GetField("QuitRequested").GetValue(null));
		Assert.DoesNotContain("exception", log);
	}

	[Fact]
	public void RateUsThenTheRewardedVideoAddingTheRoundsCoinsAgain()
	{
		var game = new GameRun();
		string log = game.Run(FirstRound), show = game.Run("show");
		// No rate banner after the first game. It appears after the second, and then without the
		// video banner.
		Assert.Null(Label(show, "RateText"));

		log += Round(game) + (show = game.Run("show"));
		Assert.NotNull(Label(show, "RateText"));
		Assert.Null(Label(show, "VideoText"));
		log += show = game.Run("click RateLater", "show");
		Assert.Null(Label(show, "RateText"));

		// RateLater hides the banner only until the next round ends.
		log += Round(game) + (show = game.Run("show"));
		Assert.NotNull(Label(show, "RateText"));
		log += game.Run("click RateNow");
		Assert.Contains("url: https://play.google.com/store/apps/details?id=", log);

		// Replay and the wait run here so that Coins can be set during gameplay. Round then starts
		// with "wait 0".
		log += game.Run("click Replay", "wait 3");
		((dynamic)game.Static("ScoreManager", "Instance")).Coins = 9;   // enough for a count-up that runs on
		log += Round(game, steer: 25, start: "wait 0") + (show = game.Run("show"));
		Assert.Null(Label(show, "RateText"));
		Assert.NotNull(Label(show, "VideoText"));
		dynamic data = game.Data;
		int coins = data.LastGameCurrency, total = data.TotalCurrency;
		Assert.True(coins > 0);
		// The rewarded video adds the round's coins to the saved total a second time, at once.
		log += show = game.Run("click WatchVideo");
		Assert.Contains("ad: rewarded video rewarded", show);
		Assert.Equal(total + coins, (int)data.TotalCurrency);
		log += show = game.Run("wait 3", "show");
		Assert.Equal((total + coins).ToString(Inv), Label(show, "TotalCoins"));
		// the reward's count replaced the round's, looping coin sound and all
		Assert.DoesNotContain("Audio: coinsLoop", game.Objects.Select(g => (string)g.name));
		Assert.Null(Label(show, "VideoText"));

		log += Round(game) + (show = game.Run("show"));
		Assert.Null(Label(show, "RateText"));
		Assert.DoesNotContain("exception", log);
	}

	[Fact]
	public void FreeGiftGrantsTheCarFirstThenCoinsWhenTheWaitHasPassed()
	{
		var game = new GameRun();
		// The first 16 commands end at the release, just before the taps through the gift banner.
		string log = game.Run(FirstRound.Take(16).ToArray()), show;
		Assert.Contains("view: beforesurprisebox", log);
		log += show = game.Run("tap 600 450", "show");
		Assert.Equal("Cherry", Label(show, "GiftCarName"));
		log += show = game.Run("tap 600 450", "wait 2", "tap 600 450");
		Assert.Contains("view: score", show);
		// The first gift is the car Cherry, saved as HaveCharacter01.
		Assert.Equal(1, (int)game.Data.HaveCharacter01);

		log += show = Round(game);
		Assert.DoesNotContain("beforesurprisebox", show);     // the second gift waits 120 s

		// Moving the last gift time 121 s back passes the 120 s wait.
		game.Data.LastFreeGiftTime = Ticks(121);
		log += show = Round(game);
		Assert.Contains("view: beforesurprisebox", show);
		int before = game.Data.TotalCurrency;
		log += show = game.Run("tap 600 450", "show");
		Assert.Null(Label(show, "GiftCarName"));
		int amount = int.Parse(Label(show, "GiftAmount"), Inv);
		// Gifts after the first are coins, one of the four band amounts.
		Assert.Contains(amount, new[] { 10, 25, 50, 100 });
		log += game.Run("tap 600 450", "wait 2");
		Assert.Equal(before + amount, (int)game.Data.TotalCurrency);
		Assert.Equal(2, (int)game.Data.FreeGiftIndex);
		log += show = game.Run("tap 600 450");
		Assert.Contains("view: score", show);
		Assert.DoesNotContain("exception", log);
	}

	[Fact]
	public void BuyCharacterBannerWhenTheExtraCarIsAffordable()
	{
		// 50 coins is the extra car's price, as used in the fork cases below.
		var game = Played(data => data.TotalCurrency = 50);
		string log = Round(game, start: "click Play");
		Assert.Contains("view: beforeshop", log);
		log += game.Run("click GoShop");
		Assert.Contains("view: shop", log);
		Assert.DoesNotContain("exception", log);
	}

	[Fact]
	public void ProgressLastsAfterARestart()
	{
		var game = new GameRun();
		// With PaysForTests set, store purchases answer paid, so the NoAdsBuy purchase goes
		// through.
		game.Type("LabCave.Bridge").GetField("PaysForTests").SetValue(null, true);
		string log = game.Run(FirstRound) + game.Run("click Home", "click Options", "click Sound", "click NoAds", "click NoAdsBuy",
			"click NoAdsClose", "click Shop", "drag -300", "click Select", "click ShopBack");
		log += Round(game, steer: 25, start: "click Play");
		log += game.Run("click RateNever");     // the rate-us choice, the last thing set before the app stops
		dynamic was = game.Data;

		// A second GameRun on the same data path loads the saved progress, as a restart would.
		var again = new GameRun(game.DataPath);
		dynamic data = again.Data;
		var names = new[] { "TotalCurrency", "TotalGamesPlayed", "BestScore", "LastScore", "HaveCharacter01",
			"SelectedCharacter", "IsAudioEnabled", "FreeGiftIndex", "IsRateUsCancelled", "AreAdsRemoved" };
		// Each listed field is read as name=value, and the two runs must match field for field.
		Func<object, string> values = d => string.Join(" ", names.Select(n => n + "=" + d.GetType().GetField(n).GetValue(d)));
		Assert.Equal(values((object)was), values((object)data));
		// Coins and scores depend on play, so they are removed before the exact comparison.
		Assert.Equal("TotalGamesPlayed=2 HaveCharacter01=1 SelectedCharacter=1 IsAudioEnabled=0 FreeGiftIndex=1 IsRateUsCancelled=1 AreAdsRemoved=1",
			Regex.Replace(values((object)data), @"(TotalCurrency|BestScore|LastScore)=\S+ ", ""));
		Assert.True((int)data.TotalCurrency > 0 && (int)data.BestScore > 0);

		// After a restart, launch goes straight to mainmenu, and Play shows no tutorial.
		string launch = again.Run("show", "click Play", "wait 4", "show");
		Assert.StartsWith("view: mainmenu", launch);
		Assert.DoesNotContain("TutorialStep", launch);
		log += launch;
		Assert.DoesNotContain("exception", log);
	}

	// ------------------------------------------------------------------ rules

	[Fact]
	public void GiftIsDueAfterTheWaitOfItsIndexAndTheFirstAtOnce()
	{
		var game = new GameRun();
		dynamic data = game.Data, gifts = data.freeGiftManager;     // waits 0, 120, 600, 3600 s
		var cases = new (int index, string time, bool gift, int indexAfter)[]
		{
			(0, Ticks(0), true, 0), (0, "", true, 0), (1, Ticks(119), false, 1), (1, Ticks(121), true, 1),
			(2, Ticks(599), false, 2), (2, Ticks(601), true, 2), (9, Ticks(3599), false, 3), (9, Ticks(3601), true, 3),
		};
		foreach (var c in cases)
		{
			data.FreeGiftIndex = c.index;
			data.LastFreeGiftTime = c.time;
			// A granting check writes the current time, so the stored ticks are then under 5 s
			// old. A refused check leaves the old time.
			Assert.True(c.gift == (bool)gifts.CanGiveAFreeGift(), $"index {c.index}");
			Assert.Equal(c.indexAfter, (int)data.FreeGiftIndex);
			Assert.Equal(c.gift, (DateTime.Now.Ticks - long.Parse((string)data.LastFreeGiftTime, Inv)) < TimeSpan.TicksPerSecond * 5);
		}
	}

	[Fact]
	public void GiftCoinBandsStartAtTheirThresholds()
	{
		var game = new GameRun();
		dynamic view = Part(game, "SurpriseBoxView", "SurpriseBoxView");    // amounts 10, 25, 50, 100 from rolls 0, 50, 80, 95
		Type random = game.Type("UnityEngine.Random");
		MethodInfo seed = random.GetMethod("InitState"), roll = random.GetMethod("Range", new[] { typeof(int), typeof(int) });
		// The cases sit on both sides of each band edge: roll 49 gives 10 and roll 50 gives 25.
		var cases = new (int roll, int coins)[] { (0, 10), (1, 10), (49, 10), (50, 25), (79, 25), (80, 50), (94, 50), (95, 100), (99, 100) };
		foreach (var c in cases)
		{
			// Searches seeds 0 to 99999 for one whose first Range(0, 100) gives the wanted roll.
			// It then reseeds, so CalculateAmountOfFreeCoins draws that same roll.
			int s = Enumerable.Range(0, 100000).First(i => { seed.Invoke(null, new object[] { i }); return (int)roll.Invoke(null, new object[] { 0, 100 }) == c.roll; });
			seed.Invoke(null, new object[] { s });
			Call(view, "CalculateAmountOfFreeCoins");
			Assert.True(c.coins.ToString(Inv) == (string)view.amountOfCoinsLabel.text, $"roll {c.roll}: {view.amountOfCoinsLabel.text}");
		}
	}

	[Fact]
	public void ScoreViewVideoEveryGamesBetweenAdsUnlessAdsRemoved()
	{
		var game = new GameRun();
		dynamic data = game.Data;     // gamesBetweenAds 3; the first visit after a fresh install shows none
		// The cases run in order and share state. With 6 games a video shows once, and the same
		// count again shows none. With 9 games and ads removed none shows.
		var cases = new (int games, int removed, bool ad)[] { (3, 0, false), (4, 0, false), (6, 0, true), (6, 0, false), (9, 1, false), (12, 0, true) };
		game.Run("wait 1");
		foreach (var c in cases)
		{
			data.TotalGamesPlayed = c.games;
			data.AreAdsRemoved = c.removed;
			// Returning to mainmenu after each case makes the next Open enter the score view anew.
			Open(game, "score");
			Assert.True(c.ad == game.Run("wait 0.1").Contains("ad: video"), $"games {c.games}");
			Open(game, "mainmenu");
		}
	}

	[Fact]
	public void RewardedVideoBannerEveryGamesToNewVideo()
	{
		var game = new GameRun();
		dynamic data = game.Data, banner = Part(game, "VideoBanner", "IncentVideo_Banner");     // gamesToNewVideo 2
		for (int games = 0; games <= 5; games++)
		{
			data.CanSeeNewVideo = 0;
			data.GamesPlayedAfterVideo = games;
			// Due only at 2 and 4. CanSeeNewVideo is set to 1 when due and to 0 otherwise.
			bool due = games == 2 || games == 4;
			Assert.True(due == (bool)banner.CheckIfIsAvailable(), $"games {games}");
			Assert.Equal(due ? 1 : 0, (int)data.CanSeeNewVideo);
		}

		// while one is due, games over do not count; watching it starts the count again
		object logic = Part(game, "CoreLogic", "CoreLogic");
		data.GamesPlayedAfterVideo = 2;
		banner.CheckIfIsAvailable();
		// While the video is due, LockGameplay leaves the count at 2.
		Call(logic, "LockGameplay");
		Assert.Equal(2, (int)data.GamesPlayedAfterVideo);
		Open(game, "score");
		Assert.Contains("ad: rewarded", CallPrinted(game, () => banner.BannerAction()));
		Assert.Equal(0, (int)data.CanSeeNewVideo);
		// After BannerAction shows the rewarded ad, the next LockGameplay counts from zero to 1.
		Call(logic, "LockGameplay");
		Assert.Equal(1, (int)data.GamesPlayedAfterVideo);
	}

	[Fact]
	public void RateUsAfterEnoughGamesUntilRatedOrDeclinedAndTheChoiceIsSaved()
	{
		var game = new GameRun();
		dynamic data = game.Data, banner = Part(game, "RateUsBanner", "RateUs_Banner");     // 2 games in the session and in all
		// Shown only with 2 games in the session and 2 in all, and neither done nor cancelled. (1,
		// 5) fails on the session count and (2, 1) on the total.
		var cases = new (int session, int total, int done, int cancelled, bool shown)[]
		{
			(1, 5, 0, 0, false), (2, 1, 0, 0, false), (2, 2, 0, 0, true), (5, 9, 1, 0, false), (5, 9, 0, 1, false),
		};
		foreach (var c in cases)
		{
			data.GamesPlayedSession = c.session;
			data.TotalGamesPlayed = c.total;
			data.IsRateUsDone = c.done;
			data.IsRateUsCancelled = c.cancelled;
			Assert.True(c.shown == (bool)banner.CheckIfIsAvailable(), $"session {c.session} total {c.total} done {c.done} cancelled {c.cancelled}");
		}

		data.IsRateUsDone = 0;
		data.IsRateUsCancelled = 0;
		// RateLater leaves the banner available. RateUsButton opens the store link, ends
		// availability and saves IsRateUsDone, which a fresh run on the same data reads back.
		banner.RateLaterButton();
		Assert.True((bool)banner.CheckIfIsAvailable());
		Assert.Contains("url: https://play.google.com/store/apps/details?id=", CallPrinted(game, () => banner.RateUsButton()));
		Assert.False((bool)banner.CheckIfIsAvailable());
		Assert.Equal(1, (int)new GameRun(game.DataPath).Data.IsRateUsDone);
	}

	[Fact]
	public void ForksLeavingGameplayGiftFirstThenBuyCharacter()
	{
		var game = new GameRun();
		dynamic data = game.Data;     // the extra car costs 50
		// EvaluateForkOptions may replace the view it is given. Reflection writes a by-ref
		// argument back into args, so args[0] holds the chosen view.
		object forks = Part(game, "GamePlayView", "ViewForkManager");
		data.FreeGiftIndex = 1;
		var cases = new (double giftAgo, int coins, int games, int lockedCar, string next)[]
		{
			(10, 49, 2, 5, "score"), (10, 50, 1, 5, "score"), (10, 50, 2, 5, "beforeshop"), (10, 1000, 9, -1, "score"),
			(10, 1000, 9, 11, "beforeshop"), (121, 1000, 9, 5, "beforesurprisebox"), (121, 0, 0, 5, "beforesurprisebox"),
		};
		foreach (var c in cases)
		{
			// Owns cars 1 to 11 except lockedCar, so -1 locks none.
			for (int car = 1; car < 12; car++)
				data.GetType().GetField("HaveCharacter" + car.ToString("00", Inv)).SetValue((object)data, car == c.lockedCar ? 0 : 1);
			data.TotalCurrency = c.coins;
			data.TotalGamesPlayed = c.games;
			data.LastFreeGiftTime = Ticks(c.giftAgo);
			var args = new[] { Enum.Parse(game.Type("ViewManager+ViewNames"), "score") };
			Call(forks, "EvaluateForkOptions", args);
			Assert.True(c.next == args[0].ToString(), $"gift {c.giftAgo} s ago, coins {c.coins}, games {c.games}, locked {c.lockedCar}: {args[0]}");
		}
	}
}
