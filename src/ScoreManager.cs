using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * Handles score logic in game play.
 */
public class ScoreManager : MonoBehaviour {
	//In screen textviews
	public UILabel guiScore;
	public UILabel guiCoins;
	public UI2DSprite coinSprite;
	public AnimationCurve scaleCoin;
	public UI2DSprite[] lifeSprites;
	public AnimationCurve lifeLostX, lifeLostY, lifeLostScale, lifeGainedScale;
	public UITweener[] guiAppears;

	//Player score, increments with consecutive hits
	public int Score{ get; set; }
	//Player coins, increments one by one
	public int Coins{ get; set; }
	public int Combo{ get; set; }
	
	private Vector3 aux;

	/***********SINGLETON************************/
	//Static singleton property
	public static ScoreManager Instance
	{
		get { return instance; }
	}
	
	//Static singleton property
	private static ScoreManager instance = null;
	
	private void Awake()
	{
		//First we check if there are any other instances conflicting
		if(instance != null && instance != this)
		{
			//If that is the case, we destroy other instances
			Destroy(gameObject);
			return;
		}
		
		//Here we save our singleton instance
		instance = this;
	}

	void Start(){
		aux = new Vector3();
		ResetScore();
	}

	/***********FUNCTIONS****************/

	//Update gui
	public void IncrementScore(bool combo=false){
		if(combo){
			// A combo hit adds the current Combo value; with Combo at 0 it adds nothing.
			Score +=Combo;
		}else{
			Score++;
		}
		guiScore.text = Score.ToString();
	}

	//Update gui and scale anim
	public void IncrementCoins(){
		Coins++;
		guiCoins.text = Coins.ToString();
		StartCoroutine(ScaleAnimation());
	}
	//Scale animation
	public IEnumerator ScaleAnimation(){
		float time = 0;
		while(time<1){
			//Time goes from 0 to 1
			time+= Time.deltaTime*5;
			//Set localScale to animation curve at current time
			aux.x =aux.y = scaleCoin.Evaluate(time);
			aux.z = 1;
			coinSprite.transform.localScale = aux;
			yield return null;
		}
	}
	//Reset coins,lifes and scores
	public void ResetScore(){
		Score = 0;
		Coins = 0;
		Combo = 0;
	}

	public void DecrementLife(){
		// CurrentLife has already been lowered, so it points at the sprite of the life just lost.
		StartCoroutine(LifeLost(lifeSprites[GameManager.Instance.CurrentLife]));
	}

	//Lost life animation
	public IEnumerator LifeLost(UI2DSprite sprite){
		float time = 0;
		while(time<1){
			//Time goes from 0 to 1
			time+=Time.deltaTime;
			//Set localPosition to animation curve at current time
			aux.x =lifeLostX.Evaluate(time)*5+sprite.transform.localPosition.x;
			aux.y =lifeLostY.Evaluate(time)*10+sprite.transform.localPosition.y;
			aux.z = 1;
			sprite.transform.localPosition = aux;
			//Set localScale to animation curve at current time
			aux.x =aux.y = lifeLostScale.Evaluate(time);
			sprite.transform.localScale = aux;
			//Set localRotation
			aux.x =aux.y = 0;
			// Rotation also adds to the current angle each frame, so the spin speeds up as time
			// grows.
			aux.z = time*50+sprite.transform.eulerAngles.z;
			sprite.transform.eulerAngles = aux;
			yield return null;
		}
		//Since is not full opaque just enable should suffice
		sprite.enabled = false;
	}
	
	public void IncrementLife(){
		// Called before CurrentLife rises, so the index is the slot of the life being returned.
		StartCoroutine(LifeGained(lifeSprites[GameManager.Instance.CurrentLife]));
	}
	//Gained life animation
	public IEnumerator LifeGained(UI2DSprite sprite){
		//Reset rotation
		float time = 0;
		// The gained sprite is snapped to a fixed spot with no rotation, undoing the moves from
		// LifeLost.
		aux.x = 3f;
		aux.y = -4f;
		aux.z = 0;
		sprite.transform.localPosition = aux;
		sprite.transform.localRotation = Quaternion.identity;
		sprite.enabled = true;
		while(time<1){
			//Time goes from 0 to 1
			time+=Time.deltaTime*3;
			//Set localScale to animation curve at current time
			aux.x =aux.y = lifeGainedScale.Evaluate(time);
			aux.z = 1;
			sprite.transform.localScale = aux;
			yield return null;
		}
	}

	/********APPEARS ands DISAPPEARS************/
	//Loop till end of guiAppears array total elements, and play
	public void Appears(){
		for(int i = 0; i < guiAppears.Length; i++){
			guiAppears[i].Play();
		}
	}
	//Loop till end of guiAppears array total elements, and play reverse
	public void Disappears(){
		for(int i = 0; i < guiAppears.Length; i++){
			guiAppears[i].PlayReverse();
		}
	}
}
