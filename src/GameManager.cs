/*
 * Runs one round of play as a scene-wide singleton: a later duplicate destroys itself. Awake
 * decides from the saved games-played count whether the tutorial runs and subscribes StartManager
 * to the start-game notification. PreStart brings the actors on screen, and StartManager then
 * resets lives and score and starts either the tutorial or the patterns. DecreaseLifeBar counts
 * lives down, and at zero GameOver hides the actors, fires OnGameOver, saves coins and score,
 * updates the leaderboard and achievements, and shows the game-over text. ApplyForce passes taps
 * to the jelly car, at most one per short window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * Main game manager. Handles player spit, gameover and score incrementing.
 */
public class GameManager : MonoBehaviour
{
	public Jelly jellyCar;
	//SOUNDS
	public AudioClip bounceAudio, coinAudio, candySmash, coinSmash, goAudio, gameOverAudio;
	public GameObject go, gameOver;
	/// <summary>
	/// Set by ApplyForce and cleared 0.05 s later by ApplyingForce; any call made while it is true
	/// is dropped.
	/// </summary>
	private bool applyingForce=false;
	
	//Tutorial atributes
	public bool ShowTutorial{ get; set; }

	//Name says it all, is the player alive?
	public bool Playing{ get; set; }
	//How many lifes does the player currently has?
	public int CurrentLife{ get; set; }
	//How many balls can be missed before losing?
	public int ballsToLose=3;

	/*************** ACTION DECLARATION ******************/
	/* Invoked when the game is over */
	public static Action OnGameOver = () => { };

	//************** SINGLETON ***********************/
	// Static singleton property
	public static GameManager Instance
	{
		get { return instance; }
	}

	// Static singleton property
	private static GameManager instance = null;

	
	private void Awake()
	{
		// First we check if there are any other instances conflicting
		if(instance != null && instance != this)
		{
			// If that is the case, we destroy other instances
			Destroy(gameObject);
			// Returning here keeps the destroyed duplicate from registering a second start-game
			// listener.
			return;
		}
		
		// Here we save our singleton instance
		instance = this;

		// The tutorial runs only when no game has been played yet.
		if (GameDataSingleton.GetInstance.TotalGamesPlayed > 0) {
			ShowTutorial = false;
		} else {
			ShowTutorial = true;
		}
		Playing = false;
		applyingForce=false;

		NotificationCenter.defaultCenter.addListener(StartManager, NotificationTypes.onstartgame);
	}
	
	public void PreStart()
	{
		//Start patterns
		if(!ShowTutorial){
			// In tutorial mode the zeppelin, truck, score UI and go text are skipped, and only the
			// player car appears.
			Zeppelin.Instance.Appears(15.5f, 3f);
			Truck.Instance.Appears(3f);
			ScoreManager.Instance.Appears();
			StartCoroutine(ShowGoText());
		}
		PlayerController.Instance.Appears();
	}
	//Feedback when the game starts
	private IEnumerator ShowGoText(){
		yield return new WaitForSeconds(1);
		go.SetActive(true);
		go.GetComponent<TweenScale>().ResetToBeginning();
		go.GetComponent<TweenAlpha>().ResetToBeginning();
		go.GetComponent<TweenScale>().PlayForward();
		go.GetComponent<TweenAlpha>().PlayForward();
		GameDataSingleton.GetInstance.audioManager.Play(goAudio, Vector3.zero, false);
		yield return new WaitForSeconds(2.5f);
		go.SetActive(false);
	}

	//Starts the game
	private void StartManager(Notification note){
		Playing = true;
		// Lives are refilled on every start, so with ballsToLose at 3, three missed balls end the
		// round.
		CurrentLife = ballsToLose;
		ScoreManager.Instance.ResetScore();
		if(ShowTutorial){
			TutorialManager.Instance.StartStep1();
		}else{
			PatternManager.Instance.ResetPatterns();
		}
	}

	public void ApplyForce(Vector3 pos) {
		if (!applyingForce) {
			applyingForce=true;
			jellyCar.ApplyForce(pos);
			StartCoroutine(ApplyingForce());
		}
	}
	private IEnumerator ApplyingForce(){
		yield return new WaitForSeconds(0.05f);
		applyingForce=false;
		yield return null;
	}
	
	private void GameOver(){
		PlayerController.Instance.Disappears();
		Zeppelin.Instance.Disappears(20.6f,3f);
		Truck.Instance.Disappears(15f, 3f);
		ScoreManager.Instance.Disappears();
		//Calls gameOver event
		OnGameOver();
		
		GameDataSingleton.GetInstance.LastGameCurrency = ScoreManager.Instance.Coins;
		// Coins are added to the saved total, for example 10 stored plus 4 this round gives 14,
		// and then written by SaveData.
		GameDataSingleton.GetInstance.TotalCurrency += ScoreManager.Instance.Coins;
		GameDataSingleton.GetInstance.LastScore = ScoreManager.Instance.Score;
		GameDataSingleton.GetInstance.SaveData();
		//Update leadeboard and achievements
		UpdateLeaderboardAndAchievements();
		
		StartCoroutine(ShowGameOverText());
	}
	private void UpdateLeaderboardAndAchievements(){
		// The leaderboard is updated only when this score is strictly above the stored best.
		if (ScoreManager.Instance.Score > GameDataSingleton.GetInstance.BestScore) {
			ChallengesManager.UpdateLeaderBoard(ScoreManager.Instance.Score);
		}
		for(int i = 0; i < AppData.GetInstance.androidScoreAchievements.Length; i++){
			// Achievement i unlocks when the score strictly exceeds threshold i, so thresholds
			// {10, 50} with a score of 30 unlock only index 0.
			if (ScoreManager.Instance.Score > AppData.GetInstance.androidScoreAchievements[i]) {
				ChallengesManager.GetInstance.UnlockAchievement(i);
			}
		}
	}
	private IEnumerator ShowGameOverText(){
		gameOver.SetActive(true);
		gameOver.GetComponent<TweenScale>().ResetToBeginning();
		gameOver.GetComponent<TweenAlpha>().ResetToBeginning();
		gameOver.GetComponent<TweenScale>().PlayForward();
		gameOver.GetComponent<TweenAlpha>().PlayForward();
		GameDataSingleton.GetInstance.audioManager.Play(gameOverAudio, Vector3.zero, false);
		yield return new WaitForSeconds(2.5f);
		gameOver.SetActive(false);
	}

	public void DecreaseLifeBar(){
		if (Playing) {
			// The count drops before DecrementLife reads it, so going from 3 to 2 animates
			// lifeSprites[2].
			CurrentLife--;
			ScoreManager.Instance.DecrementLife();
			if(CurrentLife==0){
				// Clearing Playing first makes any later call do nothing, so game over runs once.
				Playing = false;
				NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.onplayerdie));
				GameOver();
			}
		}
	}

	public void IncreaseLifeBar(){
		// The cap is a fixed 3 and does not follow ballsToLose. IncrementLife runs before the
		// count rises, so going from 2 to 3 animates lifeSprites[2].
		if (Playing && Instance.CurrentLife<3) {
			ScoreManager.Instance.IncrementLife();
			CurrentLife++;
		}
	}

	public void PlayBounce(){
		GameDataSingleton.GetInstance.audioManager.Play(bounceAudio, Vector3.zero, 0.3f, UnityEngine.Random.Range(0.5f, 1.5f),false);
	}

	public void PlayCoin(){
		GameDataSingleton.GetInstance.audioManager.Play(coinAudio, Vector3.zero, 0.7f, false);
	}
	public void PlayCandySmash(){
		GameDataSingleton.GetInstance.audioManager.Play(candySmash, Vector3.zero, 0.8f,false);
	}

	public void PlayCoinSmash(){
		GameDataSingleton.GetInstance.audioManager.Play(coinSmash, Vector3.zero, false);
	}
}
