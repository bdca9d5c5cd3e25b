/*
 * Turns key presses into game notifications, chosen by the level state of a CoreLogic on the same
 * GameObject. Awake must find that component before Update polls the keys each frame and posts the
 * matching notification to the default notification center.
 */
using UnityEngine;

public class DemoInput : MonoBehaviour {

	CoreLogic logic;



	void Awake(){
		logic = GetComponent<CoreLogic>();
	}

	// Update is called once per frame
	void Update () {
		GetInputFromKeyboard();
	}

	void GetInputFromKeyboard(){
		//CheckoutInput
		if(logic.currentLevelState == CoreLogic.LevelState.continueforfree){
			if(Input.GetKeyDown(KeyCode.Y)){
				NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.oncontinueforfreetrue));
			}else if(Input.GetKeyDown(KeyCode.N)){
				NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.oncontinueforfreefalse));
			}
		}else if(logic.currentLevelState == CoreLogic.LevelState.pauseGame){
			if(Input.GetKeyDown(KeyCode.Alpha3)){
				NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.onpausegameoff));
			}
		}else{
			if(Input.GetKeyDown(KeyCode.Alpha1)){
				NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.onwingame));
			}else if(Input.GetKeyDown(KeyCode.Alpha2)){
				NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.onplayerdie));
			}else if(Input.GetKeyDown(KeyCode.Alpha3)){
				NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.onpausegameon));
			}
		}
	}
}
