/*
 * Eases an object from its start toward an offset, then after disabledTime seconds snaps it back
 * and repeats.
 */
using UnityEngine;

public class ShineAnimation : MonoBehaviour {

	public int disabledTime;
	public Vector3 displacement;
	public float displacementSpeed;

	Vector3 initPosition;
	bool isMoving;
	Transform myTr;
	float finishTime;

	void Awake () {
		myTr = GetComponent<Transform> ();
		initPosition = myTr.localPosition;
	}
	
	void Update () {
		if(isMoving){
			// Only x is tested, and because the lerp never quite arrives, the sweep ends once x is
			// within 0.5 units of the target.
			if(myTr.localPosition.x < (initPosition + displacement).x - 0.5f){
				myTr.localPosition = Vector3.Lerp(myTr.localPosition, initPosition + displacement, Time.deltaTime * displacementSpeed);
			}else{
				isMoving = false;
				finishTime = Time.timeSinceLevelLoad;
			}
		}else{
			if(Time.timeSinceLevelLoad >= finishTime + disabledTime){
				myTr.localPosition = initPosition;
				isMoving = true;
			}
		}
	}
}
