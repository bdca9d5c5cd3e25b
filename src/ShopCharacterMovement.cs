/*
 * Animates one shop character only while its index equals FocusedCharacter. It bobs within
 * maxDisplacement of its start height, or it spins about Z when rotate is set. When it is not
 * focused, it goes back to its start height and zero rotation each frame.
 */
using UnityEngine;

public class ShopCharacterMovement : MonoBehaviour {

	public float maxDisplacement;
	public float speedDisplacement;
	public float speedRotation;
	public bool rotate;

	private int characterIndex;
	private Transform myTr;
	private float startYPos;
	private bool movingUp;

	void Awake(){
		myTr = GetComponent<Transform> ();
		startYPos = myTr.localPosition.y;
		movingUp = false;
		GetCharacterIndex ();
	}

	void Update(){
		if (GameDataSingleton.GetInstance.FocusedCharacter == characterIndex) {
			if (!rotate)
				MoveCharacter ();
			else
				RotateCharacter ();
		} else {
			myTr.localPosition = new Vector3 (myTr.localPosition.x, startYPos, myTr.localPosition.z);
			myTr.localRotation = Quaternion.identity;
		}
	}

	void RotateCharacter(){
		myTr.Rotate (-Vector3.forward * speedRotation * Time.deltaTime);
	}

	void MoveCharacter(){
		// movingUp starts false, so it first moves down to startYPos minus maxDisplacement and
		// then reverses; a frame that flips the direction does not move.
		if (movingUp) {
			if (myTr.localPosition.y < startYPos + maxDisplacement) {
				Vector2 desplazamiento = new Vector2 (0, speedDisplacement) * Time.deltaTime;
				myTr.Translate (desplazamiento);
			} else {
				movingUp = false;
			}
		} else {
			if (myTr.localPosition.y > startYPos - maxDisplacement) {
				Vector2 desplazamiento = new Vector2 (0, -speedDisplacement) * Time.deltaTime;
				myTr.Translate (desplazamiento);
			} else {
				movingUp = true;
			}
		}
	}

	void GetCharacterIndex(){
		// The parent's name needs the index as its second space-separated token, for example
		// "Character 3" gives 3; otherwise Split indexing or Parse throws. It must match the index
		// ShopCharacter stores in FocusedCharacter.
		characterIndex = int.Parse (myTr.parent.name.Split (' ') [1]);
	}
}
