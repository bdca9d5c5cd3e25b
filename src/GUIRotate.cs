/*
 * Spins a transform around one local axis chosen in the inspector, at rotationSpeed degrees per
 * second. The axis enum indexes the unit vectors built by RotationType.
 */
using UnityEngine;

[System.Serializable]
public class RotationType{
	public enum Type{
		Roll_X,
		Yaw_Y,
		Pitch_Z
	}

	public Type currenRotType;
	public Vector3[] rotations = new Vector3[3];
	public RotationType(){
		rotations[0] = new Vector3(1, 0, 0);
		rotations[1] = new Vector3(0, 1, 0);
		rotations[2] = new Vector3(0, 0, 1);
	}
}

public class GUIRotate : MonoBehaviour {
	public float rotationSpeed;
	public RotationType.Type rotationType;

	RotationType rotType;
	Transform myTr;

	void Awake () {
		rotType = new RotationType ();
		myTr = GetComponent<Transform> ();
	}
	
	void Update () {
		myTr.Rotate (rotType.rotations [(int)rotationType] * rotationSpeed * Time.deltaTime);
	}
}
