using UnityEngine;

public class RateUs_Banner : Banner {

	public int sessionGamesBeforeRating;
	public int totalGamesBeforeRating;

	TweenPosition tweenPos;

	protected override void Awake ()
	{
		// Does not call base.Awake, so this banner is not hidden when it wakes.
		tweenPos = GetComponent<TweenPosition> ();
	}

	/// <summary>
	/// Checks if is available.
	/// </summary>
	/// <returns><c>true</c>, if is available was checked, <c>false</c> otherwise.</returns>
	public override bool CheckIfIsAvailable(){
		// Shown only after enough games this session and overall, and only while the player has
		// neither rated nor declined.
		if(GameDataSingleton.GetInstance.GamesPlayedSession >= sessionGamesBeforeRating && GameDataSingleton.GetInstance.TotalGamesPlayed >= totalGamesBeforeRating && GameDataSingleton.GetInstance.IsRateUsDone == 0 && GameDataSingleton.GetInstance.IsRateUsCancelled == 0){
			if (tweenPos != null) {
				tweenPos.ResetToBeginning ();
				tweenPos.PlayForward ();
			}
			return true;
		}else {
			return false;
		}
	}


	/// <summary>
	/// Banners the action.
	/// </summary>
	public override void BannerAction ()
	{
		GameDataSingleton.GetInstance.SaveData ();
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Rates the US button.
	/// </summary>
	public void RateUsButton(){
		GameDataSingleton.GetInstance.IsRateUsDone = 1;
		RateUsManager.OpenShop ();
		BannerAction ();
	}

	/// <summary>
	/// Rates the later button.
	/// </summary>
	public void RateLaterButton(){
		BannerAction ();
	}

	/// <summary>
	/// Rates the never button.
	/// </summary>
	public void RateNeverButton(){
		// Declining stops the prompt; "later" sets no flag, so it can show again.
		GameDataSingleton.GetInstance.IsRateUsCancelled = 1;
		BannerAction ();
	}
}
