/*
 * Opens and closes an options menu by animating a rotating icon and then a list of scaling icons
 * one after another. A click flips the open state and starts a staggered coroutine, and clicks are
 * ignored until that coroutine ends.
 */
using UnityEngine;
using System.Collections;

public class DropDown : MonoBehaviour {

	bool isActived;
	bool canClick;

	public TweenRotation optionIcon;
	public TweenScale[] optionsIcons;
	
	int totalIcons = 0;

	[Header("¿Debemos desactivar el icono de opciones?")]
	public bool hideToolIcon;
	public GameObject toolIcon;

	void Awake(){
		isActived = false;
		canClick = true;
		totalIcons = optionsIcons.Length;
	}

	public void OnOptionsClicked(){
		if(canClick){
			StopAllCoroutines();
			isActived = !isActived;
			if(isActived){
				StartCoroutine (EnableIcons ());
			}else{
				StartCoroutine (DisableIcons ());
			}
			if(hideToolIcon){
				toolIcon.SetActive(!isActived);
			}
		}
	}

	IEnumerator EnableIcons(){
		canClick = false;
		optionIcon.PlayForward ();
		for (int i = 0; i < totalIcons; i++) {
			optionsIcons[i].PlayForward ();
			yield return new WaitForSeconds(0.3f);
		}
		canClick = true;
	}

	IEnumerator DisableIcons(){
		canClick = false;
		// Closing walks the array backwards, so with three icons it reverses 2, 1, 0 at 0.3 s
		// intervals and turns the main icon back last, the reverse of the opening order.
		for (int i = totalIcons; i > 0 ; i--) {
			optionsIcons[i-1].PlayReverse ();
			yield return new WaitForSeconds(0.3f);		
		}
		optionIcon.PlayReverse ();
		canClick = true;
	}

	/// <summary>
	/// Lets clicks in again; snaps icons to their start without animating and shows the tool icon
	/// again, only if the menu was open.
	/// </summary>
	public void Reset(){
		StopAllCoroutines ();
		canClick = true;
		if(isActived){
			isActived = false;
			for(int i = totalIcons; i > 0 ; i--){
				optionsIcons[i-1].ResetToBeginning (); 
			}
			if(hideToolIcon){
				toolIcon.SetActive(true);
			}
		}
	}
}
