using UnityEngine;
using System.Collections;

/// <summary>
/// Surprise gift screen. It grants the extra character on the first gift (FreeGiftIndex 0) and a
/// weighted random coin amount on later gifts.
/// </summary>
public class SurpriseBoxView : View
{
    public UILabel totalCoins;
    SurpriseBoxInput inputController;
    public UILabel amountOfCoinsLabel;
    /// <summary>
    /// Indexed in parallel with probFreeCoins, so it needs at least as many entries.
    /// </summary>
    public int[] amountOfFreeCoins;
    /// <summary>
    /// Ascending cumulative thresholds in the range 0 to 100. The entry at index i starts the band
    /// for amountOfFreeCoins[i].
    /// </summary>
    public int[] probFreeCoins;
    int amountIndex;
    /// <summary>
    /// Audio get coins
    /// </summary>
    [Header("Audio de adquirir monedas")]
    public AudioClip grantCoinsInitAClip;
    public AudioClip grantCoinsLoopAClip;
    AudioSource loopCoins;

    [Space(20)]
    // This must match the BUY EXTRA CHAR index from the InappBanners
    public int freeCharIndex;
    public UI2DSprite characterSprite;
    public UI2DSprite leftWheel;
    public UI2DSprite rightWheel;
    public UI2DSprite coinSprite;
    public UILabel charName;
    bool grantingChar;


    Notification OnCharacterSelected;

    protected override void Awake()
    {
        base.Awake();
        OnCharacterSelected = new Notification(NotificationTypes.oncharacterselected);
        inputController = GetComponent<SurpriseBoxInput>();
        amountIndex = 0;
    }

    /// <summary>
    /// Shows the final total straight away and removes the looping coin sound, in case the view
    /// closes while the count-up coroutine is still running.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        inputController.enabled = false;
        totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();

        if (loopCoins != null)
        {
            // Restore volume and destroy loop sound
            loopCoins.volume = 0.5f;
            DestroyImmediate(loopCoins.gameObject);
        }

        // Stop coroutine, just in case
        StopAllCoroutines();
    }

    /// <summary>
    /// The character-or-coins choice has to be made before the total label is refreshed. AddCoins
    /// later reads grantingChar and amountIndex from this choice.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        inputController.enabled = true;
        
        // The view is set up as coins only when no character is being granted.
        if (!GrantCharacter())
        {
            CalculateAmountOfFreeCoins();
        }
    
        totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();

    }

    /// <summary>
    /// This method sets the scene to grant an extra character (if the user doesnt have it yet)
    /// </summary>
    /// <returns> 
    /// True: Grant a character 
    /// False Keep giving coins
    /// </returns>
    bool GrantCharacter()
    {
        // Only the very first gift grants the character. AddCoins increments the index, so later
        // gifts fall through to coins.
        if (GameDataSingleton.GetInstance.FreeGiftIndex == 0)
        {
            grantingChar = true;
            amountOfCoinsLabel.text = string.Empty;
            coinSprite.enabled = false;
            characterSprite.enabled = true;
            leftWheel.enabled = true;
            rightWheel.enabled = true;
            charName.enabled = true;
            return true;
        }
        else
        {
            charName.enabled = false;
            grantingChar = false;
            characterSprite.enabled = false;
            leftWheel.enabled = false;
            rightWheel.enabled = false;
            coinSprite.enabled = true;
        }

        return false;
    }

    /// <summary>
    /// Calculate the amount of free coins will get the player
    /// Based on the prob found in probFreeCoins list
    /// </summary>
    void CalculateAmountOfFreeCoins()
    {
        // Calculate the litt of the probability
        int rdm = UnityEngine.Random.Range(0, 100);
        // -1 marks "no band matched" for the fallback below.
        amountIndex = -1;
        // For each probability
        for ( int i = 0; i < probFreeCoins.Length - 1; i++)
        {
            // Search a value which contains the random
            if (rdm >= probFreeCoins[i] && rdm < probFreeCoins[i + 1])
            {
                // Set the amount of coins
                amountIndex = i;
                break;
            }
        }

        // If no value was found, set the last value
        if (amountIndex == -1)
        {
            // A roll that matched no band takes the last index.
            amountIndex = probFreeCoins.Length - 1;
        }

        // Update the text
        amountOfCoinsLabel.text = amountOfFreeCoins[amountIndex].ToString();
    }

    /// <summary>
    /// Update the amount of coins to the gui
    /// </summary>
    IEnumerator AddCoinsToGUI( int coinsAmount)
    {
        // The counter animates from the old total up to the new one. TotalCurrency has already
        // been increased when this runs.
        float finishCoins = GameDataSingleton.GetInstance.TotalCurrency;
        float startCoins = finishCoins - coinsAmount;

        
        GameDataSingleton.GetInstance.audioManager.Play(grantCoinsInitAClip,
                                                        Vector2.zero,
                                                        false);
        // Activate init of coins (Loop)
        loopCoins = null;
        // Do the loop as long as score and the container are not the same
        while (startCoins + 1 < GameDataSingleton.GetInstance.TotalCurrency)
        {
            if (loopCoins == null)
            {
                loopCoins = GameDataSingleton.GetInstance.audioManager.Play(grantCoinsLoopAClip,
                                                              Vector2.zero,
                                                              true);
            }

            // Do the lerp operation, smothly slide the numbers
            startCoins = Mathf.Lerp(startCoins, finishCoins, Time.deltaTime * 3.0f);
            // Update the gui text
            totalCoins.text = ((int)startCoins).ToString();

            // Wait for the next frame
            yield return new WaitForEndOfFrame();

        }

        // Writes the exact total after the loop, which stops within one coin of it.
        totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();
        if (loopCoins != null)
        {
            // Restore the default volume of gern loop sound
            loopCoins.volume = 0.5f;
            // Destroy the sound
            Destroy( loopCoins.gameObject, 0.2f);
        }
    }

    /// <summary>
    /// Add free coins. This action is called when an animation in the surprise box has finished
    /// Save data locally + cloud
    /// </summary>
    public void AddCoins()
    {
        // Incremented before granting, so this gift moves the next opening on to coins.
        GameDataSingleton.GetInstance.FreeGiftIndex++;
        if (grantingChar)
        {
            // Grant the character
            switch (freeCharIndex)
            {
                case 1:
                    GameDataSingleton.GetInstance.Char01InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter01 = (int)CharacterAvailableInGame.YES;
                    break;
                case 2:
                    GameDataSingleton.GetInstance.Char02InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter02 = (int)CharacterAvailableInGame.YES;
                    break;
                case 3:
                    GameDataSingleton.GetInstance.Char03InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter03 = (int)CharacterAvailableInGame.YES;
                    break;
                case 4:
                    GameDataSingleton.GetInstance.Char04InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter04 = (int)CharacterAvailableInGame.YES;
                    break;
                case 5:
                    GameDataSingleton.GetInstance.Char05InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter05 = (int)CharacterAvailableInGame.YES;
                    break;
                case 6:
                    GameDataSingleton.GetInstance.Char06InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter06 = (int)CharacterAvailableInGame.YES;
                    break;
                case 7:
                    GameDataSingleton.GetInstance.Char07InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter07 = (int)CharacterAvailableInGame.YES;
                    break;
                case 8:
                    GameDataSingleton.GetInstance.Char08InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter08 = (int)CharacterAvailableInGame.YES;
                    break;
                case 9:
                    GameDataSingleton.GetInstance.Char09InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter09 = (int)CharacterAvailableInGame.YES;
                    break;
                case 10:
                    GameDataSingleton.GetInstance.Char10InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter10 = (int)CharacterAvailableInGame.YES;
                    break;
                case 11:
                    GameDataSingleton.GetInstance.Char11InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter11 = (int)CharacterAvailableInGame.YES;
                    break;
            }
        }
        else
        {
            // The currency is updated before the GUI coroutine starts, because the coroutine reads
            // the new total as its target.
            GameDataSingleton.GetInstance.TotalCurrency += amountOfFreeCoins[amountIndex];
            StartCoroutine(AddCoinsToGUI(amountOfFreeCoins[amountIndex]));
        }
        // Persists both kinds of grant.
        GameDataSingleton.GetInstance.SaveData();

    }
}
