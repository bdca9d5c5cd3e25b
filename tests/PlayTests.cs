/*
 * Plays the game end to end through GameRun: each Play wraps one start, sends it text commands
 * (tap, click, touch, release, key, wait, show) and reads the printed screen back with regex
 * helpers for the view, state, lives, car x, labels and pieces in flight. Where the screen says
 * too little, tests reach into the run's objects through dynamic calls, the run's own types and
 * the Private reflection helper. Returning players come from Played and Device, which save data
 * and restart on the same folder, and a test ends with NothingLogged over everything its start
 * printed, launch included.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static GameRun;

/// <summary>
/// Launch, tutorial, a round, CoreLogic keys, animations and build counters through the
/// example's scene, then the rules they rest on.
/// </summary>
public class PlayTests
{
	/// <summary>
	/// Floats are formatted and parsed with the invariant culture so the command text and screen
	/// numbers use a dot whatever the machine's culture.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	// ---------------------------------------------------------------- helpers

	/// <summary>One start of the game; keeps all it printed for the closing no-exception check.</summary>
	sealed class Play
	{
		public readonly GameRun Game;
		readonly StringBuilder printed = new StringBuilder();

		/// <summary>
		/// Running no commands collects what the launch printed, so launch errors are checked too.
		/// </summary>
		public Play(GameRun game) { Game = game; printed.Append(game.Run()); }

		public string Run(params string[] commands)
		{
			string text = Game.Run(commands);
			// Every command's output is kept, so NothingLogged also covers text printed between
			// the screens a test inspects.
			printed.Append(text);
			return text;
		}

		public string Show() => Run("show");

		/// <summary>Steers the car under the lowest piece short of the truck (or not, with steer off)
		/// until the screen passes the check; returns that screen.</summary>
		public string Until(Func<string, bool> done, float seconds, bool steer = true)
		{
			// Each pass advances 0.1 s of game time, so seconds bounds the loop (5 gives about 51
			// passes); the screen is checked before stepping, so a screen that already passes
			// returns at once.
			for (float t = 0; t <= seconds; t += 0.1f)
			{
				string show = Show();
				if (done(show)) return show;
				// Pieces at x 5.5 or beyond are over the truck and ignored; ordering by y puts the
				// lowest, the next to land, first.
				var next = Pieces(show).Where(p => p.x < 5.5f).OrderBy(p => p.y).ToList();
				// Screen x maps to world x as 600 + 50x: a piece at -2 gives touch 500 and one at
				// 2 gives 700, and the 100 and 1100 used by the tests stand for -10 and 10.
				if (steer && next.Count > 0) Run("touch " + (600 + 50 * next[0].x).ToString("F0", Inv));
				Run("wait 0.1");
			}
			throw new Xunit.Sdk.XunitException("not reached in " + seconds + " s; last screen:\n" + Show());
		}

		/// <summary>
		/// Fails if either prefix appears anywhere in the output of this start.
		/// </summary>
		public void NothingLogged() => Assert.DoesNotMatch("exception:|error:", printed.ToString());

		public dynamic Data => Game.Data;
		/// <summary>
		/// Reads the type's static Instance through GameRun.Static, a field if there is one, else a
		/// property.
		/// </summary>
		public dynamic Instance(string type) => Game.Static(type, "Instance");

		public dynamic Find(string name) => Game.Object(name);

		/// <summary>
		/// The Type comes from this run's own load context; a type of the same name from another
		/// context would not match the components.
		/// </summary>
		public dynamic Component(string name, string type) => Find(name).GetComponent(Game.Type(type));

		/// <summary>Runs frames until that many game seconds since the scene loaded.</summary>
		public void At(float seconds) =>
			Run("wait " + (seconds - (float)Game.Type("UnityEngine.Time").GetProperty("timeSinceLevelLoad").GetValue(null)).ToString(Inv));

		/// <summary>
		/// Built from the run's own Vector3 type so the value can be assigned to the run's
		/// transforms and passed to its methods.
		/// </summary>
		public dynamic Vector(float x, float y) => Activator.CreateInstance(Game.Type("UnityEngine.Vector3"), x, y, 0f);
	}

	/// <summary>
	/// Each reader takes the first line starting with its prefix; if none was printed the empty
	/// group makes int.Parse or float.Parse throw, while State and View return an empty string.
	/// </summary>
	static int Lives(string show) => int.Parse(Regex.Match(show, @"^lives: (\d+)", RegexOptions.Multiline).Groups[1].Value);
	static float CarX(string show) => float.Parse(Regex.Match(show, @"^car x: (\S+)", RegexOptions.Multiline).Groups[1].Value, Inv);
	static string State(string show) => Regex.Match(show, @"^state: (\w+)", RegexOptions.Multiline).Groups[1].Value;
	static string View(string show) => Regex.Match(show, @"^view: (\w+)", RegexOptions.Multiline).Groups[1].Value;

	/// <summary>
	/// Walks from the runtime type up through its bases because reflection does not return private
	/// members declared on a base type; at each level a field wins over a property, and a name
	/// found nowhere throws MissingMemberException.
	/// </summary>
	static object Private(object o, string name)
	{
		for (var t = o.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			if (f != null) return f.GetValue(o);
			var p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			if (p != null) return p.GetValue(o);
		}
		throw new MissingMemberException(name);
	}

	// ---------------------------------------------------------------- playing

	[Fact]
	public void LaunchShowsTheWarmUpOnceAndATapOpensTheMainMenu()
	{
		// A fresh data folder is a first launch: the warm-up shows until a tap.
		var first = new Play(new GameRun());
		Assert.Equal("warmup", View(first.Show()));
		Assert.Equal("mainmenu", View(first.Run("tap 600 450", "show")));
		first.NothingLogged();

		// Played restarts a device that has one game played, which goes straight to the main menu.
		var played = new Play(Played());
		string launch = played.Show();
		Assert.DoesNotContain("view: warmup", launch);
		Assert.Equal("mainmenu", View(launch));
		played.NothingLogged();
	}

	[Fact]
	public void FirstGameTutorialRunsToItsEnd()
	{
		var p = new Play(new GameRun());
		// The 3.5 s wait gives the car time to drive in to x 0 before the first tutorial step is
		// read.
		string s = p.Run("tap 600 450", "click Play", "wait 3.5", "show");
		Assert.Equal(0f, CarX(s), 2);                            // the car has driven in
		Assert.Equal("Touch the screen to drive", Label(s, "TutorialStep1"));
		Assert.Equal("Drive to the far left and the far right", Label(p.Run("touch 600", "wait 0.2", "show"), "TutorialStep2"));
		// Touches at 100 and then 1100 drive to x -10 and 10; step 2 stays up until both sides
		// have been reached.
		s = p.Run("touch 100", "wait 0.3", "show");
		Assert.NotNull(Label(s, "TutorialStep2"));
		s = p.Run("touch 1100", "wait 0.3", "show");
		Assert.Equal("Bounce the candies into the truck!", Label(s, "TutorialStep3"));

		// the car waits far left: the zeppelin and truck arrive and the first candy falls past
		s = p.Until(x => Pieces(x).Count > 0, 8, steer: false);
		Assert.InRange((float)p.Instance("Zeppelin").transform.position.y, 15f, 16f);
		Assert.InRange((float)p.Instance("Truck").transform.position.x, 6.7f, 7.6f);
		p.Until(x => Pieces(x).Count == 0, 5, steer: false);
		// The candy was missed, yet the lives stay at 3: a tutorial miss costs no life.
		Assert.Equal(3, (int)p.Instance("GameManager").CurrentLife);

		// catching the pieces (the missed one comes again) ends the tutorial
		s = p.Until(x => Label(x, "TutorialStep4") != null, 25);
		Assert.Equal("Well done!", Label(s, "TutorialStep4"));
		Assert.Equal("0", Label(p.Run("wait 0.5", "show"), "ScoreLabel"));
		Assert.Equal(3, Lives(p.Show()));
		// The first piece after the tutorial is a coin, matching the CoinsEasy stage the pattern
		// test expects there.
		s = p.Until(x => Pieces(x).Count > 0, 5, steer: false);
		Assert.Equal("coin", Pieces(s)[0].kind);
		p.NothingLogged();
	}

	[Fact]
	public void ARoundScoresCatchesLosesLivesAndSavesItsStatsAtGameOver()
	{
		var p = new Play(Played());
		p.Run("click Play", "wait 3");
		// True while any confetti entry's first particle system plays, which shows one burst
		// ending and the next catch starting another.
		bool Confetti() => ((IEnumerable)p.Instance("ParticleManager").confettiParticles).Cast<dynamic>().Any(c => (bool)c.particles[0].isPlaying);

		string s = p.Until(x => Label(x, "ScoreLabel") == "1", 10);
		Assert.True(Confetti());
		s = p.Until(x => Label(x, "TruckText") != null, 5);
		Assert.Equal("3", Label(s, "ScoreLabel"));              // 2 candies, then the combo's +1
		Assert.Equal("+1", Label(p.Until(x => Label(x, "ComboText") != null, 2), "ComboText"));
		p.Run("wait 1");
		Assert.False(Confetti());                                // a burst ends...
		p.Until(x => Label(x, "ScoreLabel") == "4", 10);
		Assert.True(Confetti());                                 // ...and the next catch has its own
		p.Until(x => Label(x, "CoinsLabel") == "1", 40);

		p.Run("touch 100");                                      // one candy falls past the death line
		// With steering off the car stays at x -10, away from the falling candy.
		s = p.Until(x => Lives(x) < 3, 15, steer: false);
		Assert.Equal(2, Lives(s));
		Assert.Equal(0, (int)p.Instance("ScoreManager").Combo);
		s = p.Until(x => Lives(x) == 3, 60);                     // an extra life gives it back
		Assert.Equal(3, (int)p.Instance("GameManager").CurrentLife);

		p.Run("touch 100");
		// Steering off again from x -10 lets candies fall until the last life goes.
		s = p.Until(x => Label(x, "GameOverText") != null, 40, steer: false);
		string score = Label(s, "ScoreLabel"), coins = Label(s, "CoinsLabel");
		Assert.Equal("loseGame", State(s));
		// A new run on the same folder reads what game over saved; TotalGamesPlayed is 2 because
		// Played had set 1.
		dynamic saved = new GameRun(p.Game.DataPath).Static("GameDataSingleton", "GetInstance");
		Assert.Equal(2, (int)saved.TotalGamesPlayed);                // saved at game over
		Assert.Equal(int.Parse(coins), (int)saved.TotalCurrency);
		Assert.Equal(int.Parse(score), (int)saved.LastScore);
		// Releasing the touch, 2.5 s later the car has driven off to x -13 while the view is still
		// gameplay.
		s = p.Run("release", "wait 2.5", "show");
		Assert.Equal("gameplay", View(s));
		Assert.Equal(-13f, CarX(s), 1);
		Assert.Equal(0, Lives(s));                               // the score panel has left
		s = p.Run("wait 0.6", "show");
		Assert.Equal("score", View(s));
		// By the score view the zeppelin has risen to y 20.6 and the truck has moved off to x 15.
		Assert.Equal(20.6f, (float)p.Instance("Zeppelin").transform.position.y, 1);
		Assert.Equal(15f, (float)p.Instance("Truck").transform.position.x, 1);
		Assert.Equal(score, Label(s, "LastScore"));
		p.NothingLogged();
	}

	[Fact]
	public void CoreLogicKeysPauseResumeWinEndAndContinue()
	{
		var p = new Play(Played());
		// Alpha3 pauses just after the round starts; the touch at 100 stays held, yet the car
		// stays at x 0.
		string s = p.Run("click Play", "wait 3.1", "key Alpha3", "touch 100", "wait 0.5", "show");
		Assert.Equal("pauseGame", State(s));
		Assert.Equal(0f, CarX(s), 2);                            // input is off
		s = p.Run("key Alpha3", "wait 0.8", "show");
		Assert.Equal("pauseGame", State(s));                     // the pause delay (1 s) runs
		Assert.Equal(0f, CarX(s), 2);
		// By 1.2 s after the second Alpha3 play has resumed and the still-held touch has pulled
		// the car left.
		s = p.Run("wait 0.4", "show");
		Assert.Equal("playing", State(s));
		Assert.True(CarX(s) < -5);

		// With hasContinueForFree set on the scene's CoreLogic, Alpha2 offers a free continue
		// instead of ending the round; the fresh starts below do not set it, so Alpha2 loses at
		// once there.
		p.Find("CoreLogic").GetComponent(p.Game.Type("CoreLogic")).hasContinueForFree = true;
		s = p.Run("key Alpha2", "touch 1100", "wait 0.3", "show");
		Assert.Equal("continueforfree", State(s));
		float x = CarX(s);
		// After Y the state stays continueforfree with the car still for 0.5 s, and by 1.1 s play
		// is back with the car pulled toward the held touch at 1100.
		s = p.Run("key Y", "wait 0.5", "show");
		Assert.Equal("continueforfree", State(s));
		Assert.Equal(x, CarX(s));
		s = p.Run("wait 0.6", "show");
		Assert.Equal("playing", State(s));
		Assert.True(CarX(s) > x + 3);
		// The flag is still set, so a second Alpha2 offers the continue again, and N turns it
		// down.
		Assert.Equal("continueforfree", State(p.Run("release", "key Alpha2", "show")));
		Assert.Equal("loseGame", State(p.Run("key N", "show")));
		Assert.Equal("score", View(p.Run("wait 3.1", "show")));
		p.NothingLogged();

		// Each key below ends its round on a fresh start of the same device.
		var won = new Play(new GameRun(p.Game.DataPath));
		Assert.Equal("winGame", State(won.Run("click Play", "wait 3.1", "key Alpha1", "show")));
		// After a win the score view comes between 1.9 and 2.1 s later; after a loss it is there
		// 3.1 s later.
		Assert.Equal("gameplay", View(won.Run("wait 1.9", "show")));
		Assert.Equal("score", View(won.Run("wait 0.2", "show")));
		won.NothingLogged();

		var lost = new Play(new GameRun(p.Game.DataPath));
		Assert.Equal("loseGame", State(lost.Run("click Play", "wait 3.1", "key Alpha2", "show")));
		Assert.Equal("score", View(lost.Run("wait 3.1", "show")));
		lost.NothingLogged();
	}

	[Fact]
	public void TheSceneAnimationsRun()
	{
		// Saves a played game with car 11 owned and selected, then restarts on that data.
		var p = new Play(Device(d => { d.TotalGamesPlayed = 1; d.HaveCharacter11 = 1; d.SelectedCharacter = 11; }));
		var seen = new Dictionary<string, List<object>>();
		void Sample(string what, object value) { if (!seen.ContainsKey(what)) seen[what] = new List<object>(); seen[what].Add(value); }
		dynamic Sprite(string name) => p.Component(name, "UnityEngine.SpriteRenderer");
		dynamic life = p.Find("ExtraLife");                     // a life piece pulses in flight
		p.Instance("Zeppelin").transform.position = p.Vector((float)life.GetComponent(p.Game.Type("Ball")).initialX, 15.5f);
		life.SetActive(true);
		// Forty samples 0.15 s apart cover 6 s of game time; each list is then checked for change,
		// and the windmill and life lists also for range.
		for (int i = 0; i < 40; i++)
		{
			p.Run("wait 0.15");
			Sample("cloud", (float)p.Find("Cloud0").transform.position.x);
			foreach (string rattle in new[] { "Propeller", "TruckBody", "Balloon" }) Sample(rattle, (float)p.Find(rattle).transform.localPosition.y);
			Sample("shadow", (float)p.Find("Shadow").transform.localScale.x);
			Sample("windmill", (float)p.Find("Windmill").transform.eulerAngles.z);
			Sample("gear", (float)p.Find("Gear").transform.eulerAngles.z);
			Sample("shine", (float)p.Find("Shine").transform.localPosition.x);
			Sample("coin", (string)Sprite("CoinSign").sprite.name);
			Sample("arrow", (bool)Sprite("ArrowLight").enabled);
			// The life scale is sampled only while that piece is active.
			if (life.activeSelf) Sample("life", (float)life.transform.localScale.x);
		}
		Assert.True((float)seen["cloud"][^1] < (float)seen["cloud"][0]);
		foreach (string moving in new[] { "Propeller", "TruckBody", "Balloon", "shadow", "gear", "shine", "coin", "arrow", "life" })
			Assert.True(seen[moving].Distinct().Count() > 1, moving + " does not move");
		// eulerAngles.z lies between 0 and 360, so angles above 180 become negative to read the
		// swing around 0; 332, for example, becomes -28.
		var swing = seen["windmill"].Cast<float>().Select(z => z > 180 ? z - 360 : z).ToList();
		Assert.InRange(swing.Min(), -31f, -25f);                 // swings between its two boundaries
		Assert.InRange(swing.Max(), 25f, 31f);
		Assert.All(seen["life"].Cast<float>(), z => Assert.InRange(z, 1f, 1.25f));

		Assert.False((bool)p.Component("BuildVersion", "UILabel").enabled);
		foreach (string camera in new[] { "Main Camera", "GameplayCamera" })   // fitted to the safe area (the whole screen here)
		{
			dynamic r = p.Component(camera, "UnityEngine.Camera").rect;
			Assert.Equal(new[] { 0f, 0f, 1f, 1f }, new[] { (float)r.x, (float)r.y, (float)r.width, (float)r.height });
		}
		Assert.Equal("State: nogame", Label(p.Show(), "StateLabel"));

		// a round: the halo follows car 11, the crank turns and the pipe puffs as a piece drops
		string s = p.Run("click Play", "wait 3.1", "show");
		Assert.Equal("State: playing", Label(s, "StateLabel"));
		dynamic pipe = p.Instance("Zeppelin").pipeAnim.transform;
		var puff = new List<float>();
		// Up to 150 frames of 0.016 s, about 2.4 s, until the crank shows crank3, recording the
		// pipe's x scale each frame.
		for (int i = 0; i < 150 && Sprite("Crank").sprite.name != "crank3"; i++) { p.Run("wait 0.016"); puff.Add((float)pipe.localScale.x); }
		Assert.Equal("crank3", (string)Sprite("Crank").sprite.name);
		Assert.True(puff.Max() > 1.1f);
		Assert.True((bool)p.Find("Halo").activeSelf);
		// The halo sits 1.75 to 1.85 to the right of the player's x.
		Assert.InRange((float)p.Find("Halo").transform.position.x - (float)p.Find("Player").transform.position.x, 1.75f, 1.85f);

		// day and night: the sun crosses, then at night the music pauses under the night sound,
		// the moon and stars come out, and the morning brings the music back
		dynamic audio = p.Data.audioManager;
		dynamic sun = p.Find("Sun");
		float morning = (float)Sprite("Hills1").color.r;
		// At takes times since the scene loaded and waits only the remainder: at 12.3 s, At(40)
		// sends wait 27.7, so later steps land on their times whatever earlier waits overshot.
		p.At(40);                                                // midday
		Assert.InRange((float)sun.transform.localPosition.x, -0.5f, 0.5f);
		Assert.InRange((float)sun.transform.localPosition.y, 12f, 13.5f);
		Assert.NotEqual(morning, (float)Sprite("Hills1").color.r, 2);
		p.At(85);                                                // dusk
		Assert.False((bool)sun.activeSelf);
		Assert.False((bool)audio.sourceMusic.isPlaying);
		// The music is paused rather than stopped, read from the source's private paused member.
		Assert.True((bool)Private(audio.sourceMusic, "paused"));
		Assert.True((bool)audio.nightSound.isPlaying);
		Assert.True((float)audio.nightSound.volume > 0.5f);
		p.At(101);                                               // night
		Assert.True((float)Sprite("Hills1").color.r < morning / 2);
		Assert.Equal(1f, (float)Sprite("Moon").color.a, 2);
		Assert.Equal(1f, (float)Sprite("Star2").color.a, 2);
		p.At(125);                                               // dawn
		Assert.True((bool)audio.sourceMusic.isPlaying);
		Assert.False((bool)audio.nightSound.isPlaying);
		Assert.True((float)Sprite("Moon").color.a < 1f);
		p.NothingLogged();
	}

	[Fact]
	public void ANewBundleVersionResetsBothBuildCountersAndEachBuildCountsUp()
	{
		// Nothing in the scene or the start holds a BuildVersionControl (it is an editor build
		// asset), so its rule is driven through the game's own class.
		var game = new GameRun();
		// CreateInstance is looked up on the run's own ScriptableObject type so the asset belongs
		// to that run's load context.
		dynamic builds = game.Type("UnityEngine.ScriptableObject").GetMethod("CreateInstance", new[] { typeof(Type) })
			.Invoke(null, new object[] { game.Type("BuildVersionControl") });
		// The iOS counter has no public member, so it is read through Private.
		int Ios() => (int)Private(builds, "iOSDevelopmentVersion");

		// Two Android 1.0 builds count DevelopmentVersion to 2. An iOS 1.0 build on the same
		// bundle starts its own counter at 1 and leaves Android's at 2. iOS 1.1 is a new bundle,
		// so Android's counter drops to 0 and iOS counts 1. Two Android 1.1 builds then count to
		// 2.
		builds.OnNewAndroidBuild("1.0");
		Assert.Equal(1, (int)builds.DevelopmentVersion);
		Assert.Equal("1.0", (string)builds.BundleVersion);
		builds.OnNewAndroidBuild("1.0");
		builds.OnNewIOSBuild("1.0");
		Assert.Equal(2, (int)builds.DevelopmentVersion);
		Assert.Equal(1, Ios());
		builds.OnNewIOSBuild("1.1");
		Assert.Equal(0, (int)builds.DevelopmentVersion);
		Assert.Equal(1, Ios());
		builds.OnNewAndroidBuild("1.1");
		builds.OnNewAndroidBuild("1.1");
		Assert.Equal(2, (int)builds.DevelopmentVersion);
		Assert.Equal("1.1", (string)builds.BundleVersion);
	}

	// ---------------------------------------------------------------- rules

	[Fact]
	public void PatternSequence_TutorialReplaysUntilClean_CoinStagesSitBetween_DifficultiesMoveOnAfterTheirCounts()
	{
		var p = new Play(new GameRun());     // first game (tutorial); in the menu no piece takes off
		dynamic pm = p.Instance("PatternManager");
		// The stage is currentPattern's printed name, such as Tutorial or CoinsEasy2.
		string Stage() => Private(pm, "currentPattern").ToString();
		void Finish(bool clean)
		{
			string stage = Stage();
			// The list field comes from the stage name. Tutorial reads tutorialPatterns; other
			// stages lower their first letter and drop a trailing 2, so CoinsEasy2 reads
			// coinsEasyPatterns and VeryHard reads veryHardPatterns.
			string list = stage == "Tutorial" ? "tutorialPatterns" : Regex.Replace(char.ToLower(stage[0]) + stage.Substring(1), "2$", "") + "Patterns";
			// The tutorial is indexed by finishedPatterns, the other stages by patternIndex.
			int index = (int)Private(pm, stage == "Tutorial" ? "finishedPatterns" : "patternIndex");
			int balls = (int)((dynamic)Private(pm, list))[index].NumBalls;
			for (int i = 0; i < balls; i++)
			{
				// An unclean run skips BallOK for its first ball only, so the pattern ends with
				// exactly one miss.
				if (clean || i > 0) pm.BallOK();
				pm.FinishedBall();
			}
		}

		pm.ResetPatterns();
		var seen = new List<string> { Stage() + Private(pm, "finishedPatterns") };
		// In the order unclean, clean, unclean, clean, an unclean tutorial pattern repeats and a
		// clean one moves on; after two clean ones the first coins stage follows.
		foreach (bool clean in new[] { false, true, false, true })
		{
			Finish(clean);
			seen.Add(Stage() + Private(pm, "finishedPatterns"));
		}
		Assert.Equal(new[] { "Tutorial0", "Tutorial0", "Tutorial1", "Tutorial1", "CoinsEasy0" }, seen);
		Assert.False((bool)p.Instance("GameManager").ShowTutorial);
		Assert.Equal(0, (int)Private(pm, "patternIndex"));   // the first coins pattern after the tutorial

		seen.Clear();
		// Sixteen more patterns alternate clean and unclean. The stage after each shows three
		// patterns per difficulty, a coins stage between difficulties, and VeryHard repeating at
		// the end.
		for (int i = 0; i < 16; i++)
		{
			Finish(i % 2 == 0);
			seen.Add(Stage());
		}
		Assert.Equal(new[] { "Easy", "Easy", "Easy", "CoinsEasy2", "Medium", "Medium", "Medium", "CoinsHard",
			"Hard", "Hard", "Hard", "CoinsHard2", "VeryHard", "VeryHard", "VeryHard", "VeryHard" }, seen);
		p.NothingLogged();
	}

	[Fact]
	public void Lives_StartAtThree_AMissCostsOne_AnExtraLifeGivesOneBackUpToThree_TheLastEndsTheRound()
	{
		var p = new Play(Played());
		string s = p.Run("click Play", "wait 3.1", "touch 500", "show");   // the car waits under the first candy
		dynamic gm = p.Instance("GameManager");
		int Life() => (int)gm.CurrentLife;
		Assert.Equal(3, Life());
		Assert.Equal(3, Lives(s));
		gm.IncreaseLifeBar();
		Assert.Equal(3, Life());                                 // capped at 3
		gm.DecreaseLifeBar();
		Assert.Equal(2, Life());
		// The hearts trail the count: 1.05 s after the loss two are shown, and 0.4 s after the
		// gain three.
		Assert.Equal(2, Lives(p.Run("wait 1.05", "show")));      // the third heart has gone
		gm.IncreaseLifeBar();
		Assert.Equal(3, Life());
		Assert.Equal(3, Lives(p.Run("wait 0.4", "show")));      // and it comes back
		gm.DecreaseLifeBar();
		gm.DecreaseLifeBar();
		Assert.Equal(1, Life());
		Assert.True((bool)gm.Playing);
		// Losing the last life stops play at once; the loseGame state and the GAME OVER text show
		// 0.1 s later.
		gm.DecreaseLifeBar();
		Assert.Equal(0, Life());
		Assert.False((bool)gm.Playing);
		s = p.Run("wait 0.1", "show");
		Assert.Equal("loseGame", State(s));
		Assert.Equal("GAME OVER", Label(s, "GameOverText"));
		gm.DecreaseLifeBar();                                    // after the end nothing counts
		gm.IncreaseLifeBar();
		Assert.Equal(0, Life());
		p.NothingLogged();
	}

	[Fact]
	public void Pieces_BounceOnlyNearTheJellyTop_ScorePastTheWinLine_AreLostBelowTheDeathLine()
	{
		var p = new Play(Played());
		p.Run("click Play", "wait 3.1", "touch 500");            // first pattern: candies dropped at -2, then 2
		var track = new List<(float x, float y)>();
		string s = p.Show();
		// Runs up to 400 frames of 0.016 s until the first candy scores, logging its position each
		// frame.
		for (int i = 0; i < 400 && Label(s, "ScoreLabel") == "0"; i++)
		{
			// Before anything is tracked, the candy left of 0 is taken; after that, the piece
			// nearest the last point by |dx| + |dy| is followed.
			var near = Pieces(s).Where(x => track.Count > 0 || x.x < 0)     // the first candy, followed by its moves
				.OrderBy(x => track.Count == 0 ? 0 : Math.Abs(x.x - track[^1].x) + Math.Abs(x.y - track[^1].y)).ToList();
			if (near.Count > 0) track.Add((near[0].x, near[0].y));
			// Once the tracked candy crosses to x > 0 the car moves to 2, under where it lands
			// next.
			if (track.Count > 0 && track[^1].x > 0) p.Run("touch 700");   // under its second landing at 2
			s = p.Run("wait 0.016", "show");
		}
		Assert.Equal("1", Label(s, "ScoreLabel"));
		// the fall turns up within 0.4 of the jelly top (y 0) at -2, again at 2, never lower
		var turns = Enumerable.Range(1, track.Count - 2).Where(i => track[i].y < track[i - 1].y && track[i].y < track[i + 1].y).Select(i => track[i]).ToList();
		Assert.Equal(2, turns.Count);
		Assert.All(turns, t => Assert.InRange(t.y, -0.4f, 0.4f));
		Assert.InRange(turns[0].x, -2.05f, -1.95f);
		Assert.InRange(turns[^1].x, 1.9f, 2.4f);
		// it drops into the truck past x 5.5 as it sinks below y 0.5
		Assert.True(track[^1].x > 5.5f);
		Assert.InRange(track[^1].y, 0.3f, 1.5f);

		// the next candy, dropped at 2, misses the car parked at -10: it sinks past the jelly top
		// and goes only below y -3, taking a life with it
		p.Run("touch 100");
		// Waits for a piece below y 0, then follows it frame by frame; the lives stay at 3 while
		// it is visible.
		s = p.Until(x => Pieces(x).Any(c => c.y < 0), 10, steer: false);
		float lastY = 0;
		while (Pieces(s).Count > 0)
		{
			lastY = Pieces(s)[0].y;
			Assert.Equal(3, Lives(s));
			s = p.Run("wait 0.016", "show");
		}
		// Its last shown y is between -3 and -2.5, and after that the life count is 2.
		Assert.InRange(lastY, -3f, -2.5f);
		Assert.Equal(2, (int)p.Instance("GameManager").CurrentLife);
		p.NothingLogged();
	}

	[Fact]
	public void JellyPush_OnePushPerFiveHundredthsOfASecond_AMiddlePushBendsBothSidesAlike()
	{
		var p = new Play(new GameRun());
		dynamic gm = p.Instance("GameManager");
		// vertexStruct is the jelly car's private vertex array; each vertex's CurrentForce is the
		// force still queued on it.
		dynamic vertices = Private(gm.jellyCar, "vertexStruct");
		dynamic top = vertices[12];                              // the middle of the top row
		float Pending() => (float)((dynamic)Private(top, "CurrentForce")).y;
		dynamic middle = p.Vector((float)p.Find("Player").transform.position.x, 0);

		gm.ApplyForce(middle);
		gm.ApplyForce(middle);
		Assert.Equal(-200f, Pending());                          // the second push in the window is dropped
		p.Run("wait 0.03");                                      // 2 frames: still inside 0.05 s
		gm.ApplyForce(middle);
		// A push 0.03 s after the first is dropped, and the first push's force has been used up by
		// then, leaving 0.
		Assert.Equal(0f, Pending());
		p.Run("wait 0.03");                                      // 4 frames: the window is over
		gm.ApplyForce(middle);
		Assert.Equal(-200f, Pending());

		// a push in the middle bends both sides alike
		p.Run("wait 0.2");
		// After 0.2 s vertices 11 and 13 have sunk below y 1.5 to the same height, at mirrored x.
		dynamic left = vertices[11].CurrentPos, right = vertices[13].CurrentPos;
		Assert.True((float)left.y < 1.5f);
		Assert.Equal((float)left.y, (float)right.y, 4);
		Assert.Equal(-(float)left.x, (float)right.x, 4);
		p.NothingLogged();
	}

	[Fact]
	public void TruckText_ANewMessageReplacesTheOneStillFading()
	{
		var p = new Play(Played());
		dynamic truck = p.Instance("Truck");
		// A second call 2 s after the first still leaves the text up 1 s later, 3 s after the
		// first call.
		truck.TextAnim(true);
		p.Run("wait 2");
		truck.TextAnim(true);
		Assert.NotNull(Label(p.Run("wait 1", "show"), "TruckText"));
		p.NothingLogged();
	}

	[Fact]
	public void Singletons_ASecondManagerDestroysItselfAndTheFirstStaysTheInstance()
	{
		var p = new Play(Played());
		foreach (string type in new[] { "CandyManager", "Crank", "GameManager", "Zeppelin" })
		{
			object first = p.Instance(type);
			// A new GameObject gets a second manager of the same type; 0.1 s of frames lets it
			// start up, after which Instance must still be the first.
			dynamic copy = Activator.CreateInstance(p.Game.Type("UnityEngine.GameObject"), type + " copy");
			copy.AddComponent(p.Game.Type(type));
			p.Run("wait 0.1");
			Assert.Same(first, (object)p.Instance(type));
		}
		p.NothingLogged();
	}

	[Fact]
	public void Achievements_UnlockOnlyAboveTheirScoreThresholds()
	{
		var p = new Play(Played());
		p.Data.GameCenterAuth = true;
		dynamic gm = p.Instance("GameManager");
		// Each pair is a score and the number of achievements it unlocks: 25 gives none, 26 the
		// first, 200 four, and 201 all five including the hero one, so each threshold is passed
		// only by a higher score.
		foreach (var (score, unlocked) in new[] { (25, 0), (26, 1), (50, 1), (200, 4), (201, 5) })
		{
			// Clears the five saved flags Achievement00 to Achievement04 so each round counts only
			// its own unlocks.
			for (int i = 0; i < 5; i++) p.Data.GetType().GetField("Achievement0" + i).SetValue(p.Data, false);
			p.Instance("ScoreManager").Score = score;
			gm.Playing = true;
			gm.CurrentLife = 1;
			gm.DecreaseLifeBar();                                // the last life: game over
			// With no commands, Run returns only what was printed since the last call, here the
			// game over's output.
			string printed = p.Run();
			Assert.Equal(unlocked, Regex.Matches(printed, "achievement: ").Count);
			Assert.Equal(unlocked > 0, printed.Contains("achievement: achievement_candy_bounce_newbie"));
			Assert.Equal(unlocked == 5, printed.Contains("achievement: achievement_candy_bounce_hero"));
		}
		p.NothingLogged();
	}
}
