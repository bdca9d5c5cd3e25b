/*
 * Plays each click tween forward on a click, and Awake registers a callback on each tween so it
 * plays back in reverse when it finishes, giving a pulse that returns to rest.
 */
using UnityEngine;

public class GUIButtonEvents : MonoBehaviour {

	public UITweener[] onClickTweens;
	public UITweener[] onHoverTweens;
	public UITweener[] onPressedTweens;

	void Awake () {
		for (int i = 0; i < onClickTweens.Length; i++) {
			EventDelegate playReverse = new EventDelegate(onClickTweens [i], "PlayReverse");
			onClickTweens [i].onFinished.Add (playReverse);
		}
		
	} 
	
	void OnHover(bool isHover){
		if(isHover){
		}else{

		}
	}

	void OnPress(bool isPressed){

	}

	void OnClick(){
		for(int i = 0; i < onClickTweens.Length; i++){
			onClickTweens[i].PlayForward();
		}
	}
}
