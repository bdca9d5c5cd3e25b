/*
 * Relays the steps of a surprise-box sequence: it starts and resets two confetti particle systems,
 * plays two clips through the shared audio manager, and forwards the finish and coin steps to the
 * input and view components.
 */
using UnityEngine;

public class SurpriseBoxEvent : MonoBehaviour 
{
	public SurpriseBoxInput input;
	public SurpriseBoxView  view;

	[Header("Particle Systems")]
	public ParticleSystem confettiPSystem;
	public ParticleSystem snowConfettiPSystem;

	[Header("Audio clips")]
	public AudioClip openBoxAClip;	
	public AudioClip labelsAClip;

	public void OnBoxOpen()
	{
		confettiPSystem.gameObject.SetActive(true);

		confettiPSystem.Play();
	}

	public void LaunchSnowConfetti()
	{
		snowConfettiPSystem.gameObject.SetActive(true);

		snowConfettiPSystem.Play();
	}

	public void FinishEvent()
	{
		input.AnimHasFinished();
	}

	public void AddCoins()
	{
		view.AddCoins();
	}

	/// <summary>
	/// Deactivates both systems and stops the snow confetti with its children, so the next
	/// OnBoxOpen or LaunchSnowConfetti starts its effect afresh.
	/// </summary>
	public void OnInitAnim()
	{
		confettiPSystem.gameObject.SetActive(false);

		snowConfettiPSystem.gameObject.SetActive(false);
		snowConfettiPSystem.Stop(true);
	}

	public void PlayOpenBoxClip()
	{
		GameDataSingleton.GetInstance.audioManager.Play( openBoxAClip, Vector2.zero );
	}

	public void PlayLabelsClip()
	{
		GameDataSingleton.GetInstance.audioManager.Play( labelsAClip, Vector2.zero );
	}
}
