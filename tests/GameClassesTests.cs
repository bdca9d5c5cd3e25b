/*
 * Checks two pieces of game plumbing. First, postNotification reaches only the listeners
 * registered for the note's type, in the order they were added, and an IntNotification reaches
 * them as a plain one does. Second, SaveData writes saved fields that a fresh GameRun on the same
 * data folder reads back, while session fields and never-set fields start from their initial
 * values.
 */
using System.Collections.Generic;
using Xunit;

public class GameClassesTests
{
	[Fact]
	public void PostReachesTheListenersOfItsTypeOnlyAlsoWhenOneSubscribesDuringThePost()
	{
		var heard = new List<string>();
		var center = NotificationCenter.defaultCenter;
		center.addListener(note => heard.Add("other"), NotificationTypes.onplayshake);
		center.addListener(note =>
		{
			heard.Add("first");
			center.addListener(later => heard.Add("late"), NotificationTypes.oninputdone);
		}, NotificationTypes.oninputdone);
		center.addListener(note => heard.Add("second"), NotificationTypes.oninputdone);

		center.postNotification(new Notification(NotificationTypes.oninputdone));
		// The listener added inside the first one's call is not heard on this post; the
		// onplayshake listener never hears it.
		Assert.Equal(new[] { "first", "second" }, heard);

		heard.Clear();
		// The late listener joins from the next post on, and it is heard after the ones added
		// earlier.
		center.postNotification(new IntNotification(NotificationTypes.oninputdone, 1));
		Assert.Equal(new[] { "first", "second", "late" }, heard);
	}

	[Fact]
	public void SavedDataIsReadBackByAFreshInstanceAndSessionDataIsNot()
	{
		var first = new GameRun();
		dynamic data = first.Static("GameDataSingleton", "GetInstance");
		data.TotalCurrency = 123;
		data.HaveCharacter05 = 1;
		data.IsAudioEnabled = 0;
		data.LastFreeGiftTime = "42";
		data.GamesPlayedSession = 5;
		data.PlayerBuying = true;
		data.SaveData();

		dynamic restarted = new GameRun(first.DataPath).Static("GameDataSingleton", "GetInstance");
		Assert.Equal(123, (int)restarted.TotalCurrency);
		Assert.Equal(1, (int)restarted.HaveCharacter05);
		Assert.Equal(0, (int)restarted.IsAudioEnabled);
		Assert.Equal("42", (string)restarted.LastFreeGiftTime);
		Assert.Equal(1, (int)restarted.HaveCharacter00);
		Assert.Equal(0, (int)restarted.GamesPlayedSession);
		Assert.False((bool)restarted.PlayerBuying);
	}
}
