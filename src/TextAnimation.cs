/*
 * Plays a pop-up text on a TextMesh. ComboAnim sets the text, scales and lifts it along the
 * Inspector curves, then fades it out over two seconds and hides the renderer. Start must have
 * fetched the TextMesh and renderer before the coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextAnimation : MonoBehaviour {

	public AnimationCurve animX;

	public AnimationCurve animY;
	public AnimationCurve animHeigth;

	public float speed;
	public Color []color; 
	public string []message;

	bool changeAlpha;

	TextMesh text;

	MeshRenderer mesh;

	float timeStarted;

	Color initColor,endColor;

	Vector3 aux;

	void Start () 
	{
		changeAlpha = false;

		text = gameObject.GetComponent <TextMesh> ();

		mesh = gameObject.GetComponent <MeshRenderer> ();

		aux = new Vector3 ();
	}

	public IEnumerator ComboAnim(bool combo)
	{
		if (combo)
		{

			text.text = "+" + ScoreManager.Instance.Combo;
			// In combo mode the combo value is shown before IncrementScore runs, then the text
			// waits half a second before animating.
			ScoreManager.Instance.IncrementScore (true);

			yield return new WaitForSeconds (0.5f);

		} else

		{

			text.text = message [Random.Range (0, message.Length)];
	
		}


		initColor = color [Random.Range (0, color.Length)];
		endColor  = initColor;
		endColor.a = 0;

		text.color = initColor;

		mesh.enabled = true;

		float time = 0f;

		while (time <1.0f) 
		{

			// time runs from 0 to 1 at speed per second, so speed 2 gives about half a second; in
			// combo mode time is also added to the height, lifting the text by up to one extra
			// unit.
			time +=  Time.deltaTime * speed;

			aux.x = aux.y = animX.Evaluate (time);
			aux.z = 1f;
			transform.localScale = aux;

			aux.x =  transform.localPosition.x;
			aux.y = animHeigth.Evaluate (time);
			if (combo)
				aux.y +=time;
			aux.z = transform.localPosition.z;
			transform.localPosition = aux;

			yield return null;

		}

		changeAlpha = true;
		timeStarted = Time.time;

		while (changeAlpha) {

			// For example, one second in gives half alpha, and the renderer hides once the value
			// passes 1.
			float percentageComplete = (Time.time - timeStarted) / 2;
			text.color = Color.Lerp (initColor, endColor, percentageComplete);

			if (percentageComplete > 1) {

				changeAlpha = false;
				mesh.enabled = false;
			}
	
			yield return null;
		}

	}
}
