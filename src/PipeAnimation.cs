using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/*
 * Script used to handle Crank animation. We may use a curve, so it can be animate from code.
 */
public class PipeAnimation : MonoBehaviour {
	//Curves of scale X and Y, later interpolated to produce the animation
	[SerializeField]
	public AnimationCurve animX;
	[SerializeField]
	public AnimationCurve animY;
	[SerializeField]
	public float speed;
	//Boolean used when zeppelin is the script holder
	public bool zeppelin;
	private Vector3 aux;
	
	void Start(){
		aux = new Vector3(0,0,1);
	}
	public IEnumerator SpitAnim() {
		float time = 0f;
		// time grows by Time.deltaTime*speed each frame, so the animation lasts about 1/speed
		// seconds; a speed of 0 never ends.
		while(time<1){
			//Time goes from 0 to 1
			time+= Time.deltaTime*speed;
			//Set localScale to animation curve at current time
			aux.x = animX.Evaluate(time);
			aux.y = animY.Evaluate(time);
			transform.localScale = aux;
			yield return null;
		}
		if(zeppelin){
			// The zeppelin's pop-out sound plays only after the scale curve has finished.
			Zeppelin.Instance.PopOutAudio();
		}
	}
}
