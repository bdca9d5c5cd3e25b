using System.Collections;
using UnityEngine;

/// <summary>
/// Persistent audio hub: registers itself with GameDataSingleton in Awake, survives scene loads,
/// spawns one-shot sources and fades the music.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioSource sourceMusic;
    public AudioSource nightSound;
    public AudioSource engine;

	private bool sourceMusicBegan;
    
	public float sourceMusicVolume;

	[Range(0, 20)]
	public float fadeOutTotalTime = 0.5f;

	[Range(0, 20)]
	public float fadeInTotalTime = 3f;

	[Range(0, 20)]
	public float manualGainTTime = 0.02f;

    private bool mute;

    public bool SourceMusicBegan
    {
        get { return sourceMusicBegan; }
        set { sourceMusicBegan = value; }
    }


    public bool AudioMute { get { return mute; } }


    #region UNITY BEHAVIOUR
    private void Awake()
    {
        // Falls back to an AudioSource on the same object; with none, the volume line throws.
        if (sourceMusic == null)
        {
            sourceMusic = GetComponent<AudioSource>();
        }

		sourceMusic.volume = sourceMusicVolume;

        GameDataSingleton.GetInstance.audioManager = this;
    }

    private void Start()
    {
		DontDestroyOnLoad (gameObject);
    }

    #endregion

    #region SOUND EFFECTS
    //In many situations it will make sense to fire-and-forget audio sources so that you don't have to manage them.The following "Play" methods
    //create an object with an AudioSource at the given position and play the clip. Once a non-looping clip has finished
    //playing the object is destroyed.
    public AudioSource Play(AudioClip clip, Transform emitter, bool loop = false)
    {
        return Play(clip, emitter, 1, 1, loop);
    }

    public AudioSource Play(AudioClip clip, Transform emitter, float volume, bool loop = false)
    {
        return Play(clip, emitter, volume, 1, loop);
    }

    /// <summary>
    /// The created object is parented to emitter, so it follows the emitter and dies with it.
    /// </summary>
    public AudioSource Play(AudioClip clip, Transform emitter, float volume, float pitch, bool loop = false)
    {
        //Create an empty game object
        GameObject go = new GameObject("Audio: " + clip.name);
        go.transform.position = emitter.position;
        go.transform.parent = emitter;

        //Create the source
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;

        if (loop)
        {
            source.loop = loop;
        }
        else
        {
            // Non-looping sources self-destruct after the clip length; pitch isn't factored in, so
            // a pitch below 1 cuts the clip short. Looping sources must be destroyed by the
            // caller.
            Destroy(go, clip.length);
        }

        source.Play();

        return source;
    }

    public AudioSource Play(AudioClip clip, Vector3 point, bool loop = false)
    {
        return Play(clip, point, 1, 1, loop);
    }

    public AudioSource Play(AudioClip clip, Vector3 point, float volume, bool loop = false)
    {
        return Play(clip, point, volume, 1, loop);
    }

    public AudioSource Play(AudioClip clip, Vector3 point, float volume, float pitch, bool loop = false)
    {	
		//Create an empty game object
		GameObject go = new GameObject("Audio: " + clip.name);
        go.transform.position = point;

        //Create the source
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;

        if (loop)
        {
            source.loop = loop;
        }
        else
        {
            Destroy(go, clip.length);
        }

        source.Play();

        return source;
    }

    #endregion



	void DisableAudioListener()
	{
        AudioListener.volume = 0;
	}

	void EnableAudioListener()
	{
        AudioListener.volume = 1;
	}

	/// <summary>
	/// This method called in awake of the scene to mute or unmute the game
	/// </summary>
	public void SceneNeedsMute()
	{
		if (mute)
			DisableAudioListener ();

	}

	/// <summary>
	/// In the midle of the game put the game in mute or not
	/// </summary>
	public void StopMusic(bool instant = false)			
	{	
		if (mute == false)
		{
			mute = true;
			// Cancels any fade in progress so two fades never fight over the volume.
			StopAllCoroutines ();
			if (instant)
			{
				DisableAudioListener ();
                sourceMusic.Stop();
			}
			else
				StartCoroutine(fadeOut (sourceMusic, true));
		}
	}

	/// <summary>
	/// Like StopMusic but pauses, and never touches the listener volume.
	/// </summary>
	public void PauseMusic(bool instant = false)			
	{	
		if (mute == false)
		{						
			mute = true;
			StopAllCoroutines ();
			if (instant)
                sourceMusic.Pause();
			else
				StartCoroutine(fadeOut (sourceMusic,false));
		}
	}

	/// <summary>
	/// Both branches do the same: unmute, cancel fades, then start music instantly (restoring
	/// listener and music volume) or fade it in from zero.
	/// </summary>
	public void PlayMusic(bool instant=false)
	{
		if(mute == true)
		{
			mute = false;

			StopAllCoroutines ();

			if (instant)
			{
				EnableAudioListener ();
				sourceMusic.volume = sourceMusicVolume;
                sourceMusic.Play();
			}
			else		
				StartCoroutine(fadeIn (sourceMusic));

		}
		else
		{
			mute = false;

			StopAllCoroutines ();

			if (instant)
			{
				EnableAudioListener ();
				sourceMusic.volume = sourceMusicVolume;
                sourceMusic.Play();
			}
			else		
				StartCoroutine(fadeIn (sourceMusic));
		}
	}

	public void NightFadeOut()
	{
		StartCoroutine(fadeOut (nightSound, false));
	}

	public void NightFadeIn()
	{
        StartCoroutine(fadeIn(nightSound));
	}

	public void PlayEngine()
	{
        engine.Play();
	}

	public void StopEngine()
	{
        engine.Stop();
	}

	/// <summary>
	/// Ramps from 0 to sourceMusicVolume over fadeInTotalTime; the night sound also fades to that
	/// music volume. Play restarts the clip from the beginning.
	/// </summary>
	IEnumerator fadeIn(AudioSource audioSource)
	{
		float currentTransitionTime = 0;

		bool finished = false;

		float finalVolume = this.sourceMusicVolume;

		audioSource.volume = 0;
		audioSource.Play ();

		while (!finished) 
		{
			// A fadeInTotalTime of 0 gives infinity or NaN here; NaN never reaches 1 and the fade
			// never finishes.
			float currentTimeEvaluate = currentTransitionTime / this.fadeInTotalTime;

			if (currentTimeEvaluate >= 1)
			{
				finished = true;
				audioSource.volume = finalVolume;
			} 
			else 
			{
				audioSource.volume = currentTimeEvaluate * finalVolume; 

				// When the game is paused, deltaTime is 0, so a fixed step per frame keeps the
				// fade moving.
				if ( Time.timeScale == 0 ) 
					currentTransitionTime +=  manualGainTTime;
				else
					currentTransitionTime +=  Time.deltaTime;
				
				yield return 0;
			}
		}
	}

	/// <summary>
	/// Linear fade to zero over fadeOutTotalTime from the current volume, then stop or pause.
	/// </summary>
	IEnumerator fadeOut(AudioSource audioSource, bool stopIt)
	{	
		float currentTransitionTime = 0;

		bool finished = false;

		float initialVolume = audioSource.volume;
		while (!finished)
		{
			float currentTimeEvaluate = currentTransitionTime / this.fadeOutTotalTime;
			if (currentTimeEvaluate >= 1)
			{
				finished = true;
				audioSource.volume = 0;
				if (stopIt)
					audioSource.Stop ();
				else
					audioSource.Pause ();
			}
			else
			{
				audioSource.volume = initialVolume - currentTimeEvaluate * initialVolume;
				if (Time.timeScale == 0) 
					currentTransitionTime += manualGainTTime;
				else
					currentTransitionTime += Time.deltaTime;
				
				yield return 0;
			}
		}

	}

	/// <summary>
	/// Returns true only when it unmuted; stopping or pausing returns false, and nothing happens if
	/// already muted.
	/// </summary>
	public bool SwitchOnOffMusic(bool stopIt, bool instant)
	{
		if (mute && !stopIt)
		{
			this.PlayMusic (instant);
			return true;
		}

		if (stopIt)
			this.StopMusic (instant);
		else
			this.PauseMusic (instant);

		return false;
	}


	/// <summary>
	/// Switches the on off sound sprites. RECEIVES THE OBJECT WHICH HAVE THE SPRITE/IMAGE TO PUT IN ACTIVE
	/// THE OTHER GAMEOBJECT WILL BE DISABLE
	/// </summary>
	/// <param name="spriteOn">Sprite on.</param>
	/// <param name="spriteOff">Sprite off.</param>
	public void SwitchSoundSprites(GameObject spriteOn, GameObject spriteOff)
	{
		if (mute == true)
		{
			spriteOn.SetActive (false);
			spriteOff.SetActive (true);
		}
		else
		{
			spriteOn.SetActive (true);
			spriteOff.SetActive (false);
		}
	}

}
