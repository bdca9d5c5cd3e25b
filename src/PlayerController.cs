using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/*
 * Used to controll player car animations, and sprite references at startup and gameover.
 */
public class PlayerController : MonoBehaviour {
	//Mesh renderer Car
	public MeshRenderer carMeshRenderer;
	//Sprite renderer for side wheels
	public SpriteRenderer leftWheelSprite;
	public SpriteRenderer rightWheelSprite;
	//Car wheel positions
	public Transform leftWheelPosition;
	public Transform rightWheelPosition;
	
	public AudioClip hornAudio;
	public BoxCollider2D collid;

	
	//Time of appears animation
	[SerializeField]
	public float appearTime=2.0f;
	//Out of screen x position
	private float xOutOfScreen=-13.0f;
	
	/***************SINGLETON***************/
	// Static singleton property
	
	public static PlayerController Instance
	{
		get { return instance; }
	}
	
	// Static singleton property
	private static PlayerController instance = null;
	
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
	}
	//One time call animations. Move from out of screen x position to in screen player position.
	public void Appears() {
		StartCoroutine(CarAppears ());
	}
	
	private IEnumerator CarAppears(){
		//Start appear
		float timeStarted = Time.time;
		float percentageComplete=0;
		float xIni = xOutOfScreen;
		GameDataSingleton.GetInstance.audioManager.PlayEngine();
		//Play horn
		GameDataSingleton.GetInstance.audioManager.Play(hornAudio, Vector3.zero, false);
		//First move faster (easy out)
		while(percentageComplete < 1){
			// After appearTime seconds the fraction reaches 1 and the loop stops; it can pass 1 on
			// the last frame, where SmoothStep clamps it.
			percentageComplete = (Time.time-timeStarted)/(appearTime); 
			Vector3 pos = transform.position;
			// The first move runs from off screen to x 1.5, past the resting point; the second
			// move brings the car back to 0.
			pos.x = Mathf.Lerp(xIni, 1.5f, Mathf.SmoothStep(0, 1, percentageComplete));
			transform.position = pos;
			yield return null;
		}
		//Then move a little more slow to final position (ease out)
		timeStarted  = Time.time;
		percentageComplete = 0;
		while(percentageComplete < 1){
			// The second move lasts a fixed 1 second, separate from appearTime.
			percentageComplete = (Time.time-timeStarted)/(1.0f); 
			Vector3 pos = transform.position;
			pos.x = Mathf.Lerp(1.5f, 0, Mathf.SmoothStep(0, 1, percentageComplete));
			transform.position = pos;
			yield return null;
		}
	}

	//Disappear from screen animation
	public void Disappears() {
		StartCoroutine (CarDisappears ());
	}
	
	private IEnumerator CarDisappears(){
		float timeStarted = Time.time;
		float percentageComplete=0;
		// The exit starts from wherever the car is now, so it works after any amount of steering.
		float xIni = transform.position.x;
		GameDataSingleton.GetInstance.audioManager.StopEngine();
		while(percentageComplete < 1){
			percentageComplete = (Time.time-timeStarted)/(appearTime); 
			Vector3 pos = transform.position;
			pos.x = Mathf.Lerp(xIni, xOutOfScreen, Mathf.SmoothStep(0, 1, percentageComplete));
			transform.position = pos;
			yield return null;
		}
	}

}
