/*
 * Listens for onincreasescore and posts onhighscorereached whenever the current score is above
 * both minScoreToRecord and the saved BestScore.
 */
using UnityEngine;

public class RecordScoreController : MonoBehaviour {

	public int minScoreToRecord;

	private Notification OnHighScoreReached;

	void Awake(){
		OnHighScoreReached = new Notification (NotificationTypes.onhighscorereached);
		NotificationCenter.defaultCenter.addListener (new OnNotificationDelegate (OnIncreaseScore), NotificationTypes.onincreasescore);
	}

	void OnIncreaseScore(Notification note){
		// Both comparisons are strict, so a score equal to either value does not fire. The
		// notification is posted on every increase while above both, not only the first time.
		if (GameDataSingleton.GetInstance.CurrentScore > minScoreToRecord && GameDataSingleton.GetInstance.CurrentScore > GameDataSingleton.GetInstance.BestScore) {
			NotificationCenter.defaultCenter.postNotification (OnHighScoreReached);
		}
	}
}
