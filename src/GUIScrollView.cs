/*
 * Resets the attached scroll view's position; a call that finds no cached component only looks it
 * up.
 */
using UnityEngine;

public class GUIScrollView : MonoBehaviour {

	UIScrollView scroll;

	void Awake(){
		scroll = GetComponent<UIScrollView> ();
	}

	public void Reset(){
		if(scroll != null){
			scroll.ResetPosition ();
		}else{
			scroll = GetComponent<UIScrollView>();
		}
	}
}
