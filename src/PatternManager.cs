using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/*
 * This class handles the possible patterns in the game. It stores all the available patterns, and spawns them.
 * When a ball passes the death line, FinishedBall(bool) is called, bool tells if the user destroyed the ball (true) or not (false).
 * When all balls of a pattern are checked, it passes to the next pattern following the predefine sequence for the game.
 * If the user failed a complete pattern, the truck will show it with an animation.
 */
public class PatternManager : MonoBehaviour {
	/***************Available patterns*****************/
	[HideInInspector]
	public List<Pattern> tutorialPatterns;
	[HideInInspector]
	public List<Pattern> easyPatterns;
	[HideInInspector]
	public List<Pattern> mediumPatterns;
	[HideInInspector]
	public List<Pattern> hardPatterns;
	[HideInInspector]
	public List<Pattern> veryHardPatterns;
	[HideInInspector]
	public List<Pattern> coinsEasyPatterns;
	[HideInInspector]
	public List<Pattern> coinsHardPatterns;

	/***************Number of patterns by difficulty*****************/
	[Header("Número de patrones de cada tipo")]
	public int numTutorialPatterns;
	public int numEasyPatterns;
	public int numMediumPatterns;
	public int numHardPatterns;
	/***************Pattern types for sequence of patterns*****************/
	private enum PatternType{Tutorial, Easy, Medium, Hard, VeryHard, CoinsEasy, CoinsEasy2, CoinsHard, CoinsHard2};
	private PatternType currentPattern;

	
	/***************Auxiliar attributes***************/
	private int finishedPatterns;
	private int patternIndex;
	//Num balls checked
	private int finishedBalls;
	//Num balls destroyed by the player
	private int okballs;
	
	private GameObject camera;
	private bool cameraShaking;
	
	[Header("Coordenadas importantes")]
	//Position where the player is dead
	public float yDeathLine = -5;
	//Position where the player wins a point
	public float xWinLine = 7;
	
	/****************SINGLETON*******************/
	// Static singleton property
	public static PatternManager Instance
	{
		get { return instance; }
	}
	
	// Static singleton property
	private static PatternManager instance = null;
	
	private void Awake()
	{
		// First we check if there are any other instances conflicting
		if(instance != null && instance != this)
		{
			// If that is the case, we destroy other instances
			Destroy(gameObject);
			return;
		}
		
		// Here we save our singleton instance
		instance = this;
		
		//Helpful functions to get all available patterns
		gameObject.GetAllChildren<Pattern>(tutorialPatterns, "Tutorial");
		gameObject.GetAllChildren<Pattern>(easyPatterns, "Easy");
		gameObject.GetAllChildren<Pattern>(mediumPatterns, "Medium");
		gameObject.GetAllChildren<Pattern>(hardPatterns, "Hard");
		gameObject.GetAllChildren<Pattern>(veryHardPatterns, "VeryHard");
		gameObject.GetAllChildren<Pattern>(coinsEasyPatterns, "CoinsEasy");
		gameObject.GetAllChildren<Pattern>(coinsHardPatterns, "CoinsHard");
		camera = GameObject.FindGameObjectWithTag("MainCamera");
		okballs = 0;
		cameraShaking = false;
	}
	
	/**********FUNCTIONS***********/
	public void ResetPatterns(){
		finishedPatterns = 0;
		patternIndex = 0;
		finishedBalls = 0;
		okballs = 0;
		SpawnFirstBall();
	}
	//Depending on the game mode, spawn first patterns
	private void SpawnFirstBall(){
		if(GameManager.Instance.ShowTutorial){
			currentPattern = PatternType.Tutorial;
			// The tutorial indexes by finishedPatterns, not patternIndex, because its patterns
			// play in fixed order.
			tutorialPatterns[finishedPatterns].SpawnBalls();
		}else{
			currentPattern = PatternType.Easy;
			patternIndex = Random.Range(0, easyPatterns.Count);
			easyPatterns[patternIndex].SpawnBalls();
		}
	}
	
	//Function to produce camera shake triggered when a ball is in the deathline with no more lives
	public void CameraShake(){
		//Only one camera shake at a time
		if(!cameraShaking){
			cameraShaking = true;
			StartCoroutine(StartCameraShake());
		}
	}
	//Apply a "drag/wobble" to the camera
	private IEnumerator StartCameraShake(){
		//Up
		Vector3 pos = camera.transform.position;
		// pos keeps the starting position, so the shake ends exactly where it began.
		pos.y+=0.3f;
		camera.transform.position = pos;
		yield return new WaitForSeconds(0.05f);
		//Down
		pos.y-=0.3f;
		camera.transform.position = pos;
		// The flag is cleared only after the camera is back, so a shake asked for mid-wobble is
		// dropped, not stacked.
		cameraShaking = false;
		yield return null;
	}
	
	//Counts a ball destroyed by the player in this pattern
	public void BallOK(){
		okballs++;
	}
	
	//Function called whenever a ball falls on deathline
	public void FinishedBall(){
		//One more ball checked
		finishedBalls++;
		//Depending on the current pattern and if is finished, spawn next
		switch(currentPattern){
		case PatternType.Tutorial:
			// A pattern ends when every ball has been counted, whether hit or missed; okballs
			// equal to finishedBalls means none was missed.
			if(finishedBalls == tutorialPatterns[finishedPatterns].NumBalls){
				if(okballs == finishedBalls){
					Truck.Instance.TextAnim(true);
					// A tutorial pattern with any missed ball is not advanced, so the same pattern
					// replays until it is cleared.
					finishedPatterns++;
				}
				finishedBalls = 0;
				okballs = 0;
				if(finishedPatterns == numTutorialPatterns){
					TutorialManager.Instance.EndTutorial();
					finishedPatterns = 0;
					currentPattern = PatternType.CoinsEasy;
					// After the tutorial the first coins pattern is always index 0; patternIndex
					// is still 0 from ResetPatterns, which CoinsEasy below depends on.
					coinsEasyPatterns[0].SpawnBalls();
				}else{
					tutorialPatterns[finishedPatterns].SpawnBalls();
				}
			}
			break;
		case PatternType.CoinsEasy:
			// Coin stages are a single pattern each, then move straight to the next difficulty.
			if(finishedBalls == coinsEasyPatterns[patternIndex].NumBalls){
				if(okballs == finishedBalls){
					Truck.Instance.TextAnim(true);
				}
				finishedBalls = 0;
				okballs = 0;
				finishedPatterns = 0;
				currentPattern = PatternType.Easy;
				patternIndex = Random.Range(0, easyPatterns.Count);
				easyPatterns[patternIndex].SpawnBalls();
			}
			break;
		case PatternType.Easy:
			if(finishedBalls == easyPatterns[patternIndex].NumBalls){
				if(okballs == finishedBalls){
					Truck.Instance.TextAnim(false);
				}
				finishedBalls = 0;
				okballs = 0;
				// Difficulty stages count finished patterns and move on after the configured
				// number, hit or missed.
				finishedPatterns++;
				if(finishedPatterns == numEasyPatterns){
					finishedPatterns = 0;
					currentPattern = PatternType.CoinsEasy2;
					patternIndex = Random.Range(0, coinsEasyPatterns.Count);
					coinsEasyPatterns[patternIndex].SpawnBalls();
				}else{
					patternIndex = Random.Range(0, easyPatterns.Count);
					easyPatterns[patternIndex].SpawnBalls();
				}
			}
			break;
		case PatternType.CoinsEasy2:
			if(finishedBalls == coinsEasyPatterns[patternIndex].NumBalls){
				if(okballs == finishedBalls){
					Truck.Instance.TextAnim(true);
				}
				finishedBalls = 0;
				okballs = 0;
				finishedPatterns = 0;
				currentPattern = PatternType.Medium;
				patternIndex = Random.Range(0, mediumPatterns.Count);
				mediumPatterns[patternIndex].SpawnBalls();
			}
			break;
		case PatternType.Medium:
			if(finishedBalls == mediumPatterns[patternIndex].NumBalls){
				if(okballs == finishedBalls){
					Truck.Instance.TextAnim(false);
				}
				finishedBalls = 0;
				okballs = 0;
				finishedPatterns++;
				if(finishedPatterns == numMediumPatterns){
					finishedPatterns = 0;
					currentPattern = PatternType.CoinsHard;
					patternIndex = Random.Range(0, coinsHardPatterns.Count);
					coinsHardPatterns[patternIndex].SpawnBalls();
				}else{
					patternIndex = Random.Range(0, mediumPatterns.Count);
					mediumPatterns[patternIndex].SpawnBalls();
				}
			}
			break;
		case PatternType.CoinsHard:
			if(finishedBalls == coinsHardPatterns[patternIndex].NumBalls){
				if(okballs == finishedBalls){
					Truck.Instance.TextAnim(true);
				}
				finishedBalls = 0;
				okballs = 0;
				finishedPatterns = 0;
				currentPattern = PatternType.Hard;
				patternIndex = Random.Range(0, hardPatterns.Count);
				hardPatterns[patternIndex].SpawnBalls();
			}
			break;
		case PatternType.Hard:
			if(finishedBalls == hardPatterns[patternIndex].NumBalls){
				if(okballs == finishedBalls){
					Truck.Instance.TextAnim(false);
				}
				finishedBalls = 0;
				okballs = 0;
				finishedPatterns++;
				if(finishedPatterns == numHardPatterns){
					finishedPatterns = 0;
					currentPattern = PatternType.CoinsHard2;
					patternIndex = Random.Range(0, coinsHardPatterns.Count);
					coinsHardPatterns[patternIndex].SpawnBalls();
				}else{
					patternIndex = Random.Range(0, hardPatterns.Count);
					hardPatterns[patternIndex].SpawnBalls();
				}
			}
			break;
		case PatternType.CoinsHard2:
			if(finishedBalls == coinsHardPatterns[patternIndex].NumBalls){
				if(okballs == finishedBalls){
					Truck.Instance.TextAnim(true);
				}
				finishedBalls = 0;
				okballs = 0;
				finishedPatterns = 0;
				currentPattern = PatternType.VeryHard;
				patternIndex = Random.Range(0, veryHardPatterns.Count);
				veryHardPatterns[patternIndex].SpawnBalls();
			}
			break;
		case PatternType.VeryHard:
			if(finishedBalls == veryHardPatterns[patternIndex].NumBalls){
				if(okballs == finishedBalls){
					Truck.Instance.TextAnim(false);
				}
				finishedBalls = 0;
				okballs = 0;
				finishedPatterns++;
				// VeryHard has no end and keeps picking random patterns until the game ends.
				patternIndex = Random.Range(0, veryHardPatterns.Count);
				veryHardPatterns[patternIndex].SpawnBalls();
			}
			break;
		}
	}
}
