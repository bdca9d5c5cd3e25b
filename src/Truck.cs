/*
 * Drives a single truck. FirstMove eases it in to just past the win line, Idle then drifts it back
 * and forth, LastMove eases it out, and Shake dips it briefly with a catch sound. Catch feedback
 * comes through TextAnim, which drives two TextAnimation pop-ups and the combo count in
 * ScoreManager. The movement coroutines write only the x position, while Shake moves y.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Truck : MonoBehaviour {

	public PipeAnimation pipeAnim;

	public TextAnimation textAnim;
    public TextAnimation textAnim2;

    public AudioClip candyAudio;
    public AudioClip coinAudio;
    public AudioClip wooAudio;

    /// <summary>
    /// Read by Idle; this class only ever sets it to false.
    /// </summary>
    public static bool FollowingCandy { get; private set; }

	float timeStarted;
	Vector3 startingPos;

	bool shaking;

	Coroutine idle;

	static Truck instance = null;
	public static Truck Instance {get {return instance;}}

	void Awake()
	{
		// A duplicate is destroyed and leaves instance as it is, so the first Awake keeps the
		// reference.
		if (instance != null && instance != this) 
		{
			Destroy (this.gameObject);
			return;
		}
		instance = this;
	}

	void Start ()
	{
        FollowingCandy = false;
        shaking = false;

		timeStarted =  Time.time;

		startingPos = this.transform.position;
	}

	/// <summary>
	/// Eases x toward 6.8 and then toward 7.5, five seconds per leg, for as long as the object
	/// lives. SmoothStep makes each leg start and end slowly: at 2.5 s the percentage is 0.5 and x
	/// is halfway.
	/// </summary>
	IEnumerator Idle()
	{
		while (true) {

			if (!FollowingCandy) 
			{
				float timeStarted = Time.time;
				float percentageComplete = 0;

				float xIni = this.transform.position.x;

				while(percentageComplete < 1 ) 
				{
					percentageComplete = (Time.time - timeStarted) / 5;

					Vector3 pos  = this.transform.position;
					pos.x = Mathf.Lerp(xIni,6.8f,Mathf.SmoothStep(0f,1f,percentageComplete));

					this.transform.position = pos;

					yield return null;

				}

				timeStarted = Time.time;
				percentageComplete = 0;

				xIni = this.transform.position.x;

				while(percentageComplete < 1 ) 
				{
					percentageComplete = (Time.time - timeStarted) / 5;

					Vector3 pos  = this.transform.position;
					pos.x = Mathf.Lerp(xIni,7.5f,Mathf.SmoothStep(0f,1f,percentageComplete));

					this.transform.position = pos;

					yield return null;

				}

			}
		}
	}

	public void Appears(float time)
	{
		StartCoroutine(FirstMove(time));
	}

	IEnumerator FirstMove(float time)
	{
		float timeStarted = Time.time;
		float percentageComplete = 0;

		float xIni = this.transform.position.x;

		while(percentageComplete < 1 ) {

			percentageComplete = (Time.time - timeStarted) / time;

			Vector3 pos  = this.transform.position;
			// The target is read from PatternManager on each frame: 1.5 units right of xWinLine.
			pos.x = Mathf.Lerp(xIni,PatternManager.Instance.xWinLine + 1.5f,Mathf.SmoothStep(0f,1f,percentageComplete));

			this.transform.position = pos;

			yield return null;

		}

		// idle is stored so that LastMove can stop the drift, which means Disappears expects
		// FirstMove to have finished.
		idle = StartCoroutine(Idle ());
	}

	public void Disappears(float x, float time)
	{
		StartCoroutine(LastMove(x, time));
	}

	IEnumerator LastMove(float x, float time)
	{
		// Idle also writes x, so it is stopped first to keep the two from fighting over the
		// position.
		StopCoroutine (idle);

		float timeStarted = Time.time;
		float percentageComplete = 0;

		float xIni = this.transform.position.x;

		while(percentageComplete < 1 ) {

			percentageComplete = (Time.time - timeStarted) / time;

			Vector3 pos  = this.transform.position;
			pos.x = Mathf.Lerp(xIni,x,Mathf.SmoothStep(0f,1f,percentageComplete));

			this.transform.position = pos;

			yield return null;

		}

	}

	public void SpitAnim()
	{
		StartCoroutine (pipeAnim.SpitAnim ());
	}

	/// <summary>
	/// The plain message always plays; non-coin catches also play the woo sound, bump the combo
	/// before showing it, and score it. Each text runs its own animation, which replaces the one
	/// still running there.
	/// </summary>
	public void TextAnim(bool coinsPattern = false)
	{
		textAnim.StopAllCoroutines();
		textAnim.StartCoroutine(textAnim.ComboAnim (false));
        if(!coinsPattern)
        {
            GameDataSingleton.GetInstance.audioManager.Play(wooAudio, Vector3.zero);
            ScoreManager.Instance.Combo += 1;
            
            textAnim2.StopAllCoroutines();
            textAnim2.StartCoroutine(textAnim2.ComboAnim(true));
        }
	}

	public void Shake(bool coin)
	{
        // The shaking flag drops calls during the 0.05 s dip, so a second catch inside that window
        // gets no sound.
        if(!shaking)
        {
            shaking = true;
            if (coin)
            {
                GameDataSingleton.GetInstance.audioManager.Play(coinAudio, Vector3.zero, 1, 1);
            }
            else
            {
                GameDataSingleton.GetInstance.audioManager.Play(candyAudio, Vector3.zero, 1, 1);
            }
            StartCoroutine(StartShake());
        }
		
	}

	IEnumerator StartShake()
	{
        FollowingCandy = false;
        Vector3 pos = this.transform.position;
        pos.y -= 0.2f;
        this.transform.position = pos;

        yield return new WaitForSeconds(0.05f);

        // Writes back the whole saved position, including the x from before the dip.
        pos.y += 0.2f;
        this.transform.position = pos;

		shaking = false;

		yield return	null;
	}
}
