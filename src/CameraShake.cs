/*
 * Shakes this object back and forth on X and Y around the position it had in Awake whenever an
 * onplayshake notification arrives, and plays shakeClip at the start. The coroutine moves each
 * axis per frame for shakeDuration seconds, and each axis flips direction at its maxDisplacement
 * bound. Whenever no shake is running, Update pins the object to its start position. So any
 * outside move of this transform is undone on the next frame.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour {
	public Vector2 maxDisplacement;
	public Vector2 speedDisplacement;
	public float shakeDuration;
	public AudioClip shakeClip;

	/// <summary>
	/// Each component is +1 or -1 and gives the current direction of that axis; Xdisplacement and
	/// Ydisplacement flip it when a bound is reached.
	/// </summary>
	private Vector2 dirDisplacement;
	private Vector3 initPosition;
	private Transform myTr;
	private bool isShaking;

	void Awake(){
		NotificationCenter.defaultCenter.addListener (new OnNotificationDelegate (PlayShake), NotificationTypes.onplayshake);
		myTr = GetComponent<Transform> ();
		dirDisplacement = Vector2.one;
		initPosition = myTr.position;
		isShaking = false;
	}

	void MoveCamera(Vector2 axis){
		// Moves only the axis given, so the X and Y checks each move their own axis once per frame.
		Vector2 desplazamiento = new Vector2 (speedDisplacement.x * dirDisplacement.x * axis.x, speedDisplacement.y * dirDisplacement.y * axis.y) * Time.deltaTime;
		myTr.Translate (desplazamiento);
	}

	void Update(){
		if (!isShaking) {
			ResetCamPosition ();
		}
	}

	void PlayShake(Notification note){
		// Stopping the running coroutine and resetting first makes a shake triggered during
		// another shake restart from the start position instead of from the displaced one.
		isShaking = false;
		StopAllCoroutines ();
		ResetCamPosition ();
		StartCoroutine (PlayShakeCoroutine ());
	}

	IEnumerator PlayShakeCoroutine(){
		var time = Time.timeSinceLevelLoad;
		GameDataSingleton.GetInstance.audioManager.Play (shakeClip, Vector3.zero, false);
		isShaking = true;
		while (Time.timeSinceLevelLoad < time + shakeDuration) {
			Xdisplacement ();
			Ydisplacement ();
			yield return new WaitForEndOfFrame ();
		}

		// Ends exactly at the start position, whatever offset the last frame left.
		ResetCamPosition ();
		isShaking = false;
	}

	/// <summary>
	/// Example: initPosition.x 0 and maxDisplacement.x 0.2. The object moves right until x reaches
	/// 0.2, then the sign flips, and MoveCamera moves it left until x reaches -0.2. A frame that
	/// flips the sign does not move.
	/// </summary>
	void Xdisplacement(){
		if (dirDisplacement.x == 1) {
			if (myTr.position.x < initPosition.x + maxDisplacement.x) {
				MoveCamera (Vector2.right);
			} else {
				dirDisplacement = new Vector2 (dirDisplacement.x * -1, dirDisplacement.y);
			}
		} else {
			if (myTr.position.x > initPosition.x - maxDisplacement.x) {
				MoveCamera (Vector2.right);
			} else {
				dirDisplacement = new Vector2 (dirDisplacement.x * -1, dirDisplacement.y);
			}
		}
	}

	void Ydisplacement(){
		if (dirDisplacement.y == 1) {
			if (myTr.position.y < initPosition.y + maxDisplacement.y) {
				MoveCamera (Vector2.up);
			} else {
				dirDisplacement = new Vector2 (dirDisplacement.x, dirDisplacement.y * -1);
			}
		} else {
			if (myTr.position.y > initPosition.y - maxDisplacement.y) {
				MoveCamera (Vector2.up);
			} else {
				dirDisplacement = new Vector2 (dirDisplacement.x, dirDisplacement.y * -1);
			}
		}
	}

	void ResetCamPosition(){
		myTr.position = initPosition;
	}
}
