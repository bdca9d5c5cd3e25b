using UnityEngine;
using System;

/*
 * Handles the available particles. When particles are required, it starts a coroutine to handle the execution.
 */
public class ParticleManager : MonoBehaviour {
	/*********CONFETTI CLASS**************/
	[Serializable]
	public class Confetti{
		public ParticleSystem[] particles;
	}
	//Array of available particles
	public ParticleSystem[]crashParticles;
	//Array of classes called Confetti, which holds an array of Particles and is used when collecting any currency
	public Confetti[] confettiParticles;
	
	//************** SINGLETON ***********************/
	// Static singleton property
	
	public static ParticleManager Instance
	{
		get { return instance; }
	}
	
	// Static singleton property
	private static ParticleManager instance = null;
	
	private void Awake()
	{
		// First we check if there are any other instances conflicting
		if(instance != null && instance != this)
		{
			// If that is the case, we destroy other instances
			Destroy(gameObject);
			return;
		}
		
		// Here we save our singleton instance
		instance = this;
	}
	
	/*************FUNCTIONS***********/
	//Play crashParticles in pos
	public void ShowCrashParticles(Vector3 pos){
		for(int i=0; i<crashParticles.Length; i++){
			// The first system that is not playing is reused; when all are busy the crash effect
			// is skipped.
			if(!crashParticles[i].isPlaying){
				crashParticles[i].gameObject.transform.position = pos;
				crashParticles[i].Play();
				break;
			}
		}
	}
	//If any Confetti class is free (meaning all elements are not playing), play it
	public void ShowConfettiParticles(Vector3 pos){
		// pos is a copy, so raising it by half a unit does not move the caller's point.
		pos.y+=0.5f;
		for (int i=0; i<confettiParticles.Length; i++){
			Confetti group = confettiParticles[i];
			// A group counts as free when its first system is not playing; the other systems in
			// the group are not checked.
			if(!group.particles[0].isPlaying){
				for(int j=0; j<group.particles.Length; j++){
					group.particles[j].gameObject.transform.position = pos;
					group.particles[j].Play();
				}
				// Only one confetti group plays per call; when all are busy nothing is shown.
				break;
			}
		}
	}
}
