/*
 * A banner offering a rewarded video every gamesToNewVideo games since the last one. On iOS or
 * Android, BannerAction requests the ad, and elsewhere it grants the coins at once. Either way it
 * resets the video counters, saves and hides itself. A grant adds the last game's currency to the
 * total again, and it arrives either directly or through the ongrantfreecoins notification.
 */
using UnityEngine;

public class IncentVideo_Banner : Banner {

	public int gamesToNewVideo;

	ScoreView scoreView;
	CoinsView coinsView;
	TweenPosition tweenPos;

	protected override void Awake ()
	{
		base.Awake ();
		scoreView = FindObjectOfType<ScoreView> ();
		coinsView = FindObjectOfType<CoinsView> ();
		NotificationCenter.defaultCenter.addListener (new OnNotificationDelegate (OnGrantFreeCoins), NotificationTypes.ongrantfreecoins);
	}

	/// <summary>
	/// Checks if is available.
	/// </summary>
	/// <returns><c>true</c>, if is available was checked, <c>false</c> otherwise.</returns>
	public override bool CheckIfIsAvailable(){
		// Example: with gamesToNewVideo 3, it is available at 3, 6, 9 games; at 0 games it is
		// never available. gamesToNewVideo must be positive, since an integer modulo by zero
		// throws.
		if (GameDataSingleton.GetInstance.GamesPlayedAfterVideo > 0 && GameDataSingleton.GetInstance.GamesPlayedAfterVideo % gamesToNewVideo == 0) {
			// While CanSeeNewVideo is 1, the game-over logic stops incrementing
			// GamesPlayedAfterVideo, so the count stays on the available value.
			GameDataSingleton.GetInstance.CanSeeNewVideo = 1;
			return true;
		} else {
			return false;
		}
	}


	/// <summary>
	/// Banners the action.
	/// </summary>
	public override void BannerAction ()
	{
		if (AppEventHandler.isiOSorAndroid)
            AdsManager.GetInstance.ShowIncentivize ("rewarded");
		else {
			//Simulador
			GrantFreeCoins ();
		}
		// The counters reset right after the ad is requested, before any reward notification comes
		// back.
		GameDataSingleton.GetInstance.CanSeeNewVideo = 0;
		GameDataSingleton.GetInstance.GamesPlayedAfterVideo = 0;
		GameDataSingleton.GetInstance.SaveData ();
		this.gameObject.SetActive (false);
	}

	void GrantFreeCoins(){
		// Adds LastGameCurrency on top of the coins already earned that game, then updates both
		// the total label and the score view.
		GameDataSingleton.GetInstance.TotalCurrency += GameDataSingleton.GetInstance.LastGameCurrency;
		coinsView.totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString ();
		GameDataSingleton.GetInstance.SaveData ();
		scoreView.AddCoins (GameDataSingleton.GetInstance.LastGameCurrency);
	}

	void OnGrantFreeCoins(Notification note){
		GrantFreeCoins ();
	}
}
