using UnityEngine;
/*
 * Moves the object up and down by boundary each intervale
 * */
 
public class Rattle : MonoBehaviour {
	public float intervale=1f;
	public float boundary=0.2f;
	public float delay;
	private Vector3 posAux;
	private bool up;
	private float time;

	// Use this for initialization
	void Start () {
		posAux = transform.localPosition;
		up = true;
		// Starting time at delay shifts when the first step happens, so several rattlers can move
		// out of step.
		time = delay;
	}
	
	void Update () {
		time+=Time.deltaTime;
		if(time>intervale){
			time=0;
			// Position is read again before each step, so other movement between steps is kept and
			// only y is nudged.
			posAux = transform.localPosition;
			//UP
			if(up){
				posAux.y+=boundary;
				up=false;
			}
			//DOWN
			else{
				posAux.y-=boundary;
				up=true;
			}
			transform.localPosition = posAux;
		}
	}
}
