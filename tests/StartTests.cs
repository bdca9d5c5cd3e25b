/*
 * Plays the launch and a first round by typed commands, then checks the order of the views
 * printed, the best-score label, and that no exception, error or warning was printed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class StartTests
{
	[Fact]
	public void TypedCommandsGoFromLaunchThroughAFirstRoundToTheScoreView()
	{
		var game = new GameRun();
		string printed = game.Run("show", "tap 600 450", "click Play", "wait 3.5", "touch 600", "wait 0.2",
			"touch 100", "wait 0.5", "touch 1100", "wait 0.5", "touch 500", "wait 6.5", "touch 700", "wait 7",
			"touch 100", "wait 30", "release", "tap 600 450", "tap 600 450", "wait 2", "tap 600 450", "show");

		var shown = Regex.Matches(printed, @"^view: (\w+)", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToList();
		// Drops consecutive repeats, so each visit to a view counts once.
		var views = shown.Where((view, i) => i == 0 || shown[i - 1] != view);
		Assert.Equal(new[] { "warmup", "mainmenu", "gameplay", "beforesurprisebox", "surprisebox", "score" }, views);
		Assert.Contains("label BestScore: BEST: ", printed);
		Assert.DoesNotMatch("exception:|error:|warning:", printed);
	}
}
