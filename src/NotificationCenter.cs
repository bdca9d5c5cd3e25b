using System.Collections.Generic;

public delegate void OnNotificationDelegate(Notification note);

/// <summary>
/// Every notification the scripts post or listen for.
/// </summary>
public enum NotificationTypes
{
	onviewchanged,
	onstartgame,
	onplayerdie,
	onwingame,
	onlosegame,
	onpausegameon,
	onpausegameoff,
	onreturntofrompause,
	onenablecontinueforfree,
	oncontinueforfreetrue,
	oncontinueforfreefalse,
	onreturnfromcontinue,
	oninputdone,
	onincreasescore,
	onhighscorereached,
	onscoreloaded,
	oncharacterselected,
	ongrantfreecoins,
	onplayshake
}

/// <summary>
/// Game-wide publish/subscribe hub: a posted notification reaches every listener added for its
/// type, in the order they were added.
/// </summary>
public class NotificationCenter
{
	private static NotificationCenter instance;

	private Dictionary<NotificationTypes, List<OnNotificationDelegate>> listeners = new Dictionary<NotificationTypes, List<OnNotificationDelegate>>();

	public static NotificationCenter defaultCenter
	{
		get
		{
			if (instance == null)
				instance = new NotificationCenter();
			return instance;
		}
	}

	public void addListener(OnNotificationDelegate newListener, NotificationTypes type)
	{
		List<OnNotificationDelegate> list;
		if (!listeners.TryGetValue(type, out list))
		{
			list = new List<OnNotificationDelegate>();
			listeners.Add(type, list);
		}
		list.Add(newListener);
	}

	public void postNotification(Notification note)
	{
		List<OnNotificationDelegate> list;
		if (!listeners.TryGetValue(note.type, out list))
			return;

		// A copy: a listener added while this post runs (an object woken by a view change, say)
		// waits for the next post instead of breaking this one.
		foreach (OnNotificationDelegate listener in list.ToArray())
			listener(note);
	}
}
