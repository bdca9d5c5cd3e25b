using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/*
 * Script used to store a pattern. Pattern is a container for Balls objects.
 */
public class Pattern : MonoBehaviour {
	//List of balls of this pattern
	[HideInInspector]
	public List<Ball>balls;

	private void Awake(){
		//Get childs of type Ball
		gameObject.GetAllChildren<Ball>(balls);
		NumBalls = balls.Count;
	}

	public int NumBalls{ get; private set; }

	//Function to spawn balls in this pattern
	public void SpawnBalls(){
		StartCoroutine(SpawnBall());
	}

	//Sequentially spawn all the balls Tutorial
	private IEnumerator SpawnBall(){
		for (int i=0; i<NumBalls; i++){
			// The zeppelin is sent toward the ball's x over half its delay, before the wait, so it
			// is in place when the ball is released.
			Zeppelin.Instance.setPosition(balls[i].initialX, balls[i].delay/2);
			yield return new WaitForSeconds(balls[i].delay);
			// A ball whose delay ends after game over is never activated, so the rest of the
			// pattern is released silently.
			if(GameManager.Instance.Playing){
				StartCoroutine(Crank.Instance.Rotate());
				Zeppelin.Instance.SpitAnim();
				balls[i].gameObject.SetActive(true);
			}
			yield return null;
		}
	}
}
