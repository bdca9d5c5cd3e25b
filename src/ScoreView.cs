/*
 * Results screen. Each enable raises the best score if the last score beats it, shows only the
 * selected character and replays its tween, writes the score labels, either animates or sets the
 * coin total, and may play a video ad. The coin animation is a coroutine that eases the label
 * toward TotalCurrency while a looping sound plays; AddCoins restarts it, and OnDisable destroys
 * the sound. Game Center score loads refresh the labels, Escape opens a quit dialog, and sharing
 * builds a message around the last score.
 */
using UnityEngine;
using System.Collections;

public class ScoreView : View 
{
	#region Properties Properties

	[Header("Propiedades de Score View")]

	public UILabel bestScore;
	public UILabel lastScore;
	public UILabel totalCoins;
	public GameObject newBestScoreLabel;
	public CharactersManager characterManager;
	public GameObject[] charsSprites;
	public ScoreBannerView scoreBannerView;

	[Header("Audio de adquirir monedas")]

	public AudioClip grantCoinsInitAClip;
	public AudioClip grantCoinsLoopAClip;
	/// <summary>
	/// Looping coin sound from the audio manager, kept so it can be removed when counting ends or
	/// restarts, or when the view is disabled.
	/// </summary>
	private AudioSource loopCoins;

	[Header("Share media")]

	public string[] mediaMessage00;
	public string[] mediaMessage01;
	public int gamesBetweenAds;
	/// <summary>
	/// TotalGamesPlayed as of the previous enable. It stays 0 until the first enable, so that
	/// enable never plays an ad or animates coins.
	/// </summary>
	private int currentGamesPlayed;

	#endregion

	#region ViewLifeCylce Methods

	protected override void Awake()
	{
		base.Awake();

		NotificationCenter.defaultCenter.addListener(OnScoreLoadedFromGameCenter,NotificationTypes.onscoreloaded);

		currentGamesPlayed = 0;
	}

	public override void OnDisable()
	{
		base.OnDisable();

		if(AppEventHandler.isiOSorAndroid)
		{
			AdsManager.GetInstance.FetchAds();
		}

		if(loopCoins != null)
		{
			// Here the loop is destroyed at once, unlike the 0.2 second delayed destroy at the end
			// of AddCoinsToGUI.
			loopCoins.volume = 0.4f;
			DestroyImmediate(loopCoins.gameObject);
		}

		scoreBannerView.Active = false;
	}

	public override void OnEnable()
	{
		base.OnEnable();

		// Imprimo en pantalla y salvo toda la puntuación del último juego
		scoreBannerView.Active = true;
		newBestScoreLabel.SetActive(false);
		// The test is strictly greater, so equalling the best score does not show the new-best
		// label.
		if(GameDataSingleton.GetInstance.LastScore > GameDataSingleton.GetInstance.BestScore)
		{
			newBestScoreLabel.SetActive(true);
			GameDataSingleton.GetInstance.BestScore = GameDataSingleton.GetInstance.LastScore;
		}

		// Solo el personaje seleccionado es lo que se muestra
		for(int i=0;i<charsSprites.Length;i++)
		{
			// Only the entry at SelectedCharacter is shown; an index outside the array leaves
			// every character hidden.
			if(i == GameDataSingleton.GetInstance.SelectedCharacter)
			{
				charsSprites[i].SetActive(true);
				charsSprites[i].GetComponent<TweenPosition>().ResetToBeginning();
				charsSprites[i].GetComponent<TweenPosition>().PlayForward();
			}
			else
			{
				charsSprites[i].SetActive(false);
			}
		}

		bestScore.text = "BEST: "+GameDataSingleton.GetInstance.BestScore.ToString();
		lastScore.text = GameDataSingleton.GetInstance.LastScore.ToString();

		// This has to run before currentGamesPlayed is updated below, because CheckIfRefreshCoins
		// tests the previous value.
		CheckIfRefreshCoins();

		// With gamesBetweenAds = 5, going from 4 to 5 total games with ads not removed plays the
		// video. Re-enabling without a new game leaves the count equal to currentGamesPlayed, so
		// no second ad plays.
		if(currentGamesPlayed != 0 && currentGamesPlayed != GameDataSingleton.GetInstance.TotalGamesPlayed && GameDataSingleton.GetInstance.TotalGamesPlayed > 0 && GameDataSingleton.GetInstance.TotalGamesPlayed % gamesBetweenAds == 0 && GameDataSingleton.GetInstance.AreAdsRemoved == 0)
		{
			AdsManager.GetInstance.ShowVideo("video");
		}
		currentGamesPlayed = GameDataSingleton.GetInstance.TotalGamesPlayed;
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			AlleTro.Dialog dialog = AlleTro.Dialog.Create("Quit","Are you sure you want to quit app?","Yes","No");
			dialog.OnComplete += OnQuitDialogComplete;
        }
		
	}

	#endregion

	#region Coins adding

	public void AddCoins(int coinsAmount)
	{
		// A new count replaces any running one, so two animations never write the label at once;
		// the stopped count's looping sound goes with it.
		StopAllCoroutines();
		if(loopCoins != null)
		{
			DestroyImmediate(loopCoins.gameObject);
		}
		StartCoroutine(AddCoinsToGUI(coinsAmount));
	}

	private void CheckIfRefreshCoins()
	{
		// Coins are animated only when coming from gameplay after an earlier enable and when the
		// last game earned currency; otherwise the total is written directly.
		if(ViewManager.LastView != null && ViewManager.LastView.viewName == ViewManager.ViewNames.gameplay && currentGamesPlayed > 0 && GameDataSingleton.GetInstance.LastGameCurrency > 0)
		{
			StartCoroutine(AddCoinsToGUI(GameDataSingleton.GetInstance.LastGameCurrency));
		}
		else
		{
			totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();
		}
	}

	IEnumerator AddCoinsToGUI(int coinsAmount)
	{
		float finishCoins = GameDataSingleton.GetInstance.TotalCurrency;
		// Counting starts at the total minus the amount; for example, a total of 120 with 20 added
		// counts up from 100.
		float startCoins = finishCoins - coinsAmount;

		// SOUND
		GameDataSingleton.GetInstance.audioManager.Play(grantCoinsInitAClip,Vector2.zero,false);
		// The reference is cleared so the loop below creates a fresh looping sound. AddCoins
		// destroys any earlier one before starting.
		loopCoins = null;

		// Lerp closes only a fraction of the gap each frame, so the loop ends once within 1 coin.
		// At 60 fps, 3 × 1/60 closes 5%: a gap of 20 becomes 19, then 18.05, and so on.
		while(startCoins + 1 < GameDataSingleton.GetInstance.TotalCurrency)
		{
			// The loop sound starts only if at least one step runs, so a gap of 1 or less plays
			// just the start clip.
			if(loopCoins == null)
			{
				loopCoins = GameDataSingleton.GetInstance.audioManager.Play(grantCoinsLoopAClip,Vector2.zero,true);
			}

			startCoins = Mathf.Lerp(startCoins,finishCoins,Time.deltaTime * 3);
			totalCoins.text = ((int)startCoins).ToString();

			yield return new WaitForEndOfFrame();
		}

		// The exact total is written last, because the truncated eased value stops short of it.
		totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();

		// SOUND
		if(loopCoins != null)
		{
			loopCoins.volume = 0.5f;
			DestroyObject(loopCoins.gameObject,0.2f);
		}
	}

	#endregion

	#region Utils & Helpers 

	public void ShareMedia()
	{
		int index = Random.Range(0,mediaMessage00.Length);
		// The same index selects from both arrays, so the text is prefix + last score + suffix.
		// mediaMessage01 needs at least as many entries as mediaMessage00.
		string shareText = mediaMessage00[index]+GameDataSingleton.GetInstance.LastScore.ToString()+mediaMessage01[index];
		AlleTro.Bridge.startShareIntent(string.Empty,shareText);
	}

	private void OnQuitDialogComplete(bool result)
	{
        if (result)
        {
            Application.Quit();
        }
	}

	private void OnScoreLoadedFromGameCenter(Notification note)
	{
		// Both labels are rewritten from the stored values once the scores load.
		bestScore.text = "BEST: "+GameDataSingleton.GetInstance.BestScore.ToString();
		lastScore.text = GameDataSingleton.GetInstance.LastScore.ToString();
	}

	#endregion
}
