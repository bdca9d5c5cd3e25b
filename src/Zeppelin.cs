/*
 * Controls a single zeppelin that eases into view, then bobs and rocks in place until sent away.
 * FirstMove starts the rocking IdleRot, eases y to the target, then starts the IdlePos bob.
 * LastMove stops the bob, eases to the exit y and stops the rocking last. Move shifts x on its
 * own, since the other coroutines write only y or rotation. Pop-out sounds use a clip chosen
 * beforehand with CandyAudio or CoinAudio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Zeppelin : MonoBehaviour {

	public PipeAnimation pipeAnim;

    public AudioClip candyAudio;
    public AudioClip coinAudio;
    AudioClip popOutAudio;

    Coroutine idlePos, idleRot;

	static Zeppelin instance = null;
	public static Zeppelin Instance {get {return instance;}}

    public float floatingSpeed = 1f;
    public float floatingBoundary = 3f;

	void Awake()
	{
		if (instance != null && instance != this) 
		{
			Destroy (this.gameObject);
			return;
		}
		instance = this;
	}

	/// <summary>
	/// Bobs y between 15 and 16, three seconds per leg, eased by SmoothStep. Each leg starts from
	/// the current y, so the first leg starts wherever FirstMove ended.
	/// </summary>
	IEnumerator IdlePos()
	{
		while (true) {

			float timeStarted = Time.time;
			float percentageComplete = 0;

			float yIni = this.transform.position.y;

			while(percentageComplete < 1 ) 
			{

				percentageComplete = (Time.time - timeStarted) / 3;

				Vector3 pos  = this.transform.position;
				pos.y = Mathf.Lerp(yIni,15,Mathf.SmoothStep(0f,1f,percentageComplete));

				this.transform.position = pos;



				yield return null;

			}

			timeStarted = Time.time;
			percentageComplete = 0;

			yIni = this.transform.position.y;

			while(percentageComplete < 1 ) 
			{

				percentageComplete = (Time.time - timeStarted) / 3;

				Vector3 pos  = this.transform.position;
				pos.y = Mathf.Lerp(yIni,16,Mathf.SmoothStep(0f,1f,percentageComplete));

				this.transform.position = pos;



				yield return null;

			}
		}
	}

	IEnumerator IdleRot()
	{
		Vector3 rot;
		rot.x = rot.y = 0; 
		while (true) {
			
			// Rocks about z by up to 7 degrees either way, one full swing every 2π × 1.2 ≈ 7.5
			// seconds; x and y rotation stay at 0.
			rot.z = Mathf.Sin(Time.time / 1.2f) * 7;

			this.transform.eulerAngles = rot;
			yield return null;

		}


	}

	public void Appears(float y, float time)
	{
		StartCoroutine (FirstMove (y, time));
	}


	IEnumerator FirstMove(float y, float time)
	{
		float timeStarted = Time.time;
		float percentageComplete = 0;

		float yIni = this.transform.position.y;

		idleRot = StartCoroutine (IdleRot ());

		while(percentageComplete < 1 ) {

			percentageComplete = (Time.time - timeStarted) / time;

			Vector3 pos  = this.transform.position;
			pos.y = Mathf.Lerp(yIni,y,Mathf.SmoothStep(0f,1f,percentageComplete));

			this.transform.position = pos;

			yield return null;

		}

		idlePos = StartCoroutine (IdlePos ());

		// While the tutorial is showing, arrival also resets the patterns.
		if (GameManager.Instance.ShowTutorial)
			PatternManager.Instance.ResetPatterns();
	}

	public void Disappears(float y, float time)
	{
		StartCoroutine(LastMove(y, time));
	}

	IEnumerator LastMove(float y, float time)
	{
		// Expects FirstMove to have finished, since idlePos is only set there.
		StopCoroutine (idlePos);

		float timeStarted = Time.time;
		float percentageComplete = 0;

		float yIni = this.transform.position.y;

		while(percentageComplete < 1 ) {

			percentageComplete = (Time.time - timeStarted) / time;

			Vector3 pos  = this.transform.position;
			pos.y = Mathf.Lerp(yIni,y,Mathf.SmoothStep(0f,1f,percentageComplete));

			this.transform.position = pos;

			yield return null;

		}

		// Rotation is stopped only after the exit move, so the zeppelin keeps rocking on its way
		// out.
		StopCoroutine (idleRot);
	}

	public void SpitAnim()
	{
		StartCoroutine (pipeAnim.SpitAnim ());
	}

    public void CandyAudio()
    {
        popOutAudio = candyAudio;
    }

    public void CoinAudio()
    {
        popOutAudio = coinAudio;
    }

    /// <summary>
    /// Plays whichever clip CandyAudio or CoinAudio last selected, so one of them must be called
    /// first.
    /// </summary>
    public void PopOutAudio()
    {
        GameDataSingleton.GetInstance.audioManager.Play(popOutAudio, Vector3.zero, 1, 1);
    }

    public void setPosition(float x, float delay)
    {
        StartCoroutine(Move(x,delay));
    }

    IEnumerator Move(float x, float delay)
    {
        float timeStarted = Time.time;
        float percentageComplete = 0;

        float xIni = this.transform.position.x;

        while (percentageComplete < 1)
        {

            // Runs alongside the bob: x eases to the target over delay seconds while IdlePos keeps
            // writing y.
            percentageComplete = (Time.time - timeStarted) / delay;

            Vector3 pos = this.transform.position;
            pos.x = Mathf.Lerp(xIni, x, Mathf.SmoothStep(0f, 1f, percentageComplete));

            this.transform.position = pos;
            yield return null;
        }
    }
}
