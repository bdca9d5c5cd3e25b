using UnityEngine;
/*
 * Script used to rotate assets that belongs to the candy machine
 * */
 
public class RotateWithBoundary : MonoBehaviour {
	public float speed = 18f;
	public float boundary = 90f;
	private float leftBoundary;
	private float rightBoundary;
	private bool left=true;
	
	void Start () {
		// Euler z lies in 0 to 360, so a swing of 90 degrees clockwise shows up as 270.
		leftBoundary = 360f-boundary;
		rightBoundary = boundary;
	}
	
	void Update () {
		float z = transform.rotation.eulerAngles.z;
		if(left){
			transform.Rotate(Vector3.back, speed*Time.deltaTime);
			// The checks above 100 and below 300 keep the turn from firing on the wrong side of 0
			// degrees; they assume boundary stays well under 100.
			if(z < leftBoundary && z > 100){//Change dir
				left=false;
			}
		}else{
			transform.Rotate(Vector3.forward, speed*Time.deltaTime);
			if(z > rightBoundary && z < 300){//Change dir
				left = true;
			}
		}
	}
}
