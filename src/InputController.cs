/*
 * Builds an oninputdone Vector3Notification with a zero vector in Awake and holds fields for the
 * start, current and final press positions.
 */
using UnityEngine;

public class InputController : MonoBehaviour {

	private Vector3Notification OnInputDone;


	private Vector2 initPressPos;
	private Vector2 finalPressPos;
	private Vector2 currentPressPos;

	void Awake(){
		//Inicializamos notificacion de Vector3
		OnInputDone = new Vector3Notification(NotificationTypes.oninputdone, Vector3.zero);
	}
		

	void Update(){
	}

	void GetInputFromKeyboard(){

	}
		
}
