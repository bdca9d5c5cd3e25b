/*
 * Drives a character shop screen from the ownership flags, coin total and focused character held
 * in GameDataSingleton. OnEnable, and each change of the focused character noticed by polling in
 * Update, runs CheckIfCharEnabled. That method shows either the play button or the coin and money
 * purchase buttons, and fills their price labels. Each path that changes an ownership or ad flag
 * writes it to the singleton, refreshes the UI that depends on it, and ends with SaveData. On iOS
 * and Android, money purchases only send a store request through Bridge; elsewhere they unlock at
 * once.
 */
using UnityEngine;
using LabCave;
using Parse;

public class ShopView : View
{  		
	[Header("Propiedades de DropDownView")]
	public UILabel			currentCoinsLabel;

	[Header("Precio de los personajes")]
	public int[]			charactersPrice;
	public UILabel			charactersMoneyPrice;

	/// <summary>
	/// Last focused character this view has rendered; Update compares it with the singleton's
	/// FocusedCharacter to know when the buttons must be redrawn.
	/// </summary>
	private int 			focusedChar;

	[Header("Sprite negro de los personajes")]
	public UI2DSprite[]		charactersBlackSprite;

	[Header("Sprite negro de la rueda izquierda")]
	public UI2DSprite[]		leftWheelBlackSprite;

	[Header("Sprite negro de la rueda derecha")]
	public UI2DSprite[]		rightWheelBlackSprite;

	[Header("Sprite negro del halo")]
	public UI2DSprite		haloBlackSprite;

	[Header("Botones de las compras")]
	public UIButton			coinPurchaseButton;
	public UILabel			coinPurchaseLabel;
	/// <summary>
	/// Resting colour given to the coin button when the total cannot cover the focused character's
	/// price.
	/// </summary>
	public Color 			purchaseColorButton_Disabled;
	public UIButton			moneyPurchaseButton;
	public UIButton			playButton;

	[Header("Botones unlockAll & removeAds")]
	public UIButton			unlockAllButton;
	public UIButton			removeAdsButton;
	/// <summary>
	/// Resting colour for the unlock-all and remove-ads buttons once their purchase is recorded.
	/// </summary>
	public Color 			disabledButtons;
	[Header("Buttons audio")]
	public AudioClip		unlockCharacterAudio;

	/// <summary>
	/// Built once in Awake and posted again on every SelectCharacter call.
	/// </summary>
	private Notification 	OnCharacterSelected;

	protected override void Awake() 
	{
		base.Awake();

		// Publishes this instance on the singleton's shopView field; Awake runs before the first
		// OnEnable, so the notification object exists before any button can call SelectCharacter.
		GameDataSingleton.GetInstance.shopView = this;
		OnCharacterSelected = new Notification(NotificationTypes.oncharacterselected);
	}

	public override void OnDisable() 
	{
		base.OnDisable();
	}

	public override void OnEnable() 
	{
		base.OnEnable();

		// Black sprites are redrawn from the stored flags before the buttons, so reopening the
		// shop reflects any change made while it was hidden.
		UpdateBlackSprites();

		// Resets the focus to character 0 and renders it. If the singleton's FocusedCharacter is
		// another value, say 3, the next Update sees 0 differ from 3 and renders character 3.
		focusedChar = 0;
		CheckIfCharEnabled();

		// Check if unlocked all
		CheckIfDisableUnlockAll();
		// Check if removed ads
		IsRemoveAdsPurchased();

		// The coin total is read fresh each time the shop opens.
		currentCoinsLabel.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();
	}

	/// <summary>
	/// Polls every frame; only a difference from the last rendered value triggers the price lookup
	/// and button redraw in CheckIfCharEnabled.
	/// </summary>
	void Update() 
	{	
		if( focusedChar != GameDataSingleton.GetInstance.FocusedCharacter )
		{				
			focusedChar = GameDataSingleton.GetInstance.FocusedCharacter;

			CheckIfCharEnabled();
		}
	}
    
	/// <summary>
	/// Only stores the colours. They take effect on the next DisableCharacter, unlock-all check or
	/// remove-ads check, not on buttons already drawn.
	/// </summary>
	public void SetDisabledButtonColor(Color newColor)
	{
		purchaseColorButton_Disabled = newColor;
		disabledButtons = newColor;
	}

	/// <summary>
	/// On iOS or Android with the store loaded and connected, returns the store's localized price
	/// for characters 1 to 11; any other index, 0 included, gives the literal XXX. Off mobile it
	/// returns Editor.
	/// </summary>
	public string GetPrice(int indexCharacter) {
		if (AppEventHandler.isiOSorAndroid) {

			  if (Bridge.IsStoreLoaded && Bridge.IsConnected) {
				switch (indexCharacter) {
				case 1:
					return Bridge.getProductLocalizedPrice (AppData.GetInstance.Character01);
				case 2:
					return Bridge.getProductLocalizedPrice (AppData.GetInstance.Character02);
				case 3:
					return Bridge.getProductLocalizedPrice (AppData.GetInstance.Character03);
				case 4:
					return Bridge.getProductLocalizedPrice (AppData.GetInstance.Character04);
				case 5:
					return Bridge.getProductLocalizedPrice (AppData.GetInstance.Character05);
				case 6:
					return Bridge.getProductLocalizedPrice (AppData.GetInstance.Character06);
				case 7:
					return Bridge.getProductLocalizedPrice (AppData.GetInstance.Character07);
				case 8:
					return Bridge.getProductLocalizedPrice (AppData.GetInstance.Character08);
				case 9:
					return Bridge.getProductLocalizedPrice (AppData.GetInstance.Character09);
				case 10:
					return Bridge.getProductLocalizedPrice (AppData.GetInstance.Character10);
				case 11:
					return Bridge.getProductLocalizedPrice (AppData.GetInstance.Character11);

				default:
					return "XXX";
				}
			} else {
				// Starts a store load and returns a placeholder; every call made while the store
				// is not ready requests a load again, so a later call, such as the next focus
				// change, can get the real price.
				Bridge.loadStore();
				return "---";
			}
		} else {
			return "Editor";
		}
	}

	/// <summary>
	/// Makes the focused character the selected one. The notification is posted after the singleton
	/// is updated, so listeners reading SelectedCharacter see the new value; the buttons are then
	/// redrawn and the data saved.
	/// </summary>
	public void SelectCharacter()
	{
		GameDataSingleton.GetInstance.SelectedCharacter = GameDataSingleton.GetInstance.FocusedCharacter;

		NotificationCenter.defaultCenter.postNotification(OnCharacterSelected);

		CheckIfCharEnabled();

		GameDataSingleton.GetInstance.SaveData();
	}

	/// <summary>
	/// Marks the focused character as owned and as bought with coins, then charges its coin price.
	/// Affordability is decided earlier by DisableCharacter, which enables the coin button only
	/// when TotalCurrency covers the price.
	/// </summary>
	public void PurchaseCharacterWithGameCoins() 
	{
		switch (GameDataSingleton.GetInstance.FocusedCharacter)
		{
		case 1:
			GameDataSingleton.GetInstance.HaveCharacter01 		= 1;
			GameDataSingleton.GetInstance.Char01InGamePurchased = 1;
			break;
		case 2:
			GameDataSingleton.GetInstance.HaveCharacter02 		= 1;
			GameDataSingleton.GetInstance.Char02InGamePurchased = 1;
			break;
		case 3:
			GameDataSingleton.GetInstance.HaveCharacter03 		= 1;
			GameDataSingleton.GetInstance.Char03InGamePurchased = 1;
			break;
		case 4:
			GameDataSingleton.GetInstance.HaveCharacter04 		= 1;
			GameDataSingleton.GetInstance.Char04InGamePurchased = 1;
			break;
		case 5:
			GameDataSingleton.GetInstance.HaveCharacter05 		= 1;
			GameDataSingleton.GetInstance.Char05InGamePurchased = 1;
			break;
		case 6:
			GameDataSingleton.GetInstance.HaveCharacter06 		= 1;
			GameDataSingleton.GetInstance.Char06InGamePurchased = 1;
			break;
		case 7:
			GameDataSingleton.GetInstance.HaveCharacter07 		= 1;
			GameDataSingleton.GetInstance.Char07InGamePurchased = 1;
			break;
		case 8:
			GameDataSingleton.GetInstance.HaveCharacter08 		= 1;
			GameDataSingleton.GetInstance.Char08InGamePurchased = 1;
			break;
		case 9:
			GameDataSingleton.GetInstance.HaveCharacter09 		= 1;
			GameDataSingleton.GetInstance.Char09InGamePurchased = 1;
			break;
		case 10:
			GameDataSingleton.GetInstance.HaveCharacter10 		= 1;
			GameDataSingleton.GetInstance.Char10InGamePurchased = 1;
			break;
		case 11:
			GameDataSingleton.GetInstance.HaveCharacter11 		= 1;
			GameDataSingleton.GetInstance.Char11InGamePurchased = 1;
			break;
		}

		UpdateBlackSprites();

		// With the character now owned, this takes the enable branch: play is shown and both
		// purchase buttons are hidden, so the balance it would compare is not needed yet.
		CheckIfCharEnabled();

		CheckIfDisableUnlockAll();

		// Example: TotalCurrency 500 and a price of 300 at the focused index leave 200, which the
		// label then shows.
		GameDataSingleton.GetInstance.TotalCurrency -= charactersPrice[ GameDataSingleton.GetInstance.FocusedCharacter ];
		currentCoinsLabel.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();

		GameDataSingleton.GetInstance.audioManager.Play( unlockCharacterAudio, Vector3.zero );

		// Saving last stores both the new flags and the reduced total together.
		GameDataSingleton.GetInstance.SaveData();
	}

	/// <summary>
	/// Writes the money price label first, then picks EnableCharacter or DisableCharacter from the
	/// ownership flag of focusedChar. Indices 0 to 11 have cases; any other index leaves the
	/// buttons as they were.
	/// </summary>
	private void CheckIfCharEnabled() 
	{	
		charactersMoneyPrice.text = GetPrice(focusedChar);

		switch (focusedChar)
		{
		case 0:
			// Character 0's flag is read here and in UpdateBlackSprites, but no method of this
			// class writes it.
			if( GameDataSingleton.GetInstance.HaveCharacter00 == (int)CharacterAvailableInGame.YES )
			{
				EnableCharacter();
			}
			else
			{
				DisableCharacter();
			}
			break;
		case 1:
			if( GameDataSingleton.GetInstance.HaveCharacter01 == (int)CharacterAvailableInGame.YES )
			{
				EnableCharacter();
			}
			else
			{
				DisableCharacter();
			}
			break;
		case 2:
			if( GameDataSingleton.GetInstance.HaveCharacter02 == (int)CharacterAvailableInGame.YES )
			{
				EnableCharacter();
			}
			else
			{
				DisableCharacter();
			}
			break;
		case 3:
			if( GameDataSingleton.GetInstance.HaveCharacter03 == (int)CharacterAvailableInGame.YES )
			{
				EnableCharacter();
			}
			else
			{
				DisableCharacter();
			}
			break;
		case 4:
			if( GameDataSingleton.GetInstance.HaveCharacter04 == (int)CharacterAvailableInGame.YES )
			{
				EnableCharacter();
			}
			else
			{
				DisableCharacter();
			}
			break;
		case 5:
			if( GameDataSingleton.GetInstance.HaveCharacter05 == (int)CharacterAvailableInGame.YES )
			{
				EnableCharacter();
			}
			else
			{
				DisableCharacter();
			}
			break;
		case 6:
			if( GameDataSingleton.GetInstance.HaveCharacter06 == (int)CharacterAvailableInGame.YES )
			{
				EnableCharacter();
			}
			else
			{
				DisableCharacter();
			}
			break;
		case 7:
			if( GameDataSingleton.GetInstance.HaveCharacter07 == (int)CharacterAvailableInGame.YES )
			{
				EnableCharacter();
			}
			else
			{
				DisableCharacter();
			}
			break;
		case 8:
			if( GameDataSingleton.GetInstance.HaveCharacter08 == (int)CharacterAvailableInGame.YES )
			{
				EnableCharacter();
			}
			else
			{
				DisableCharacter();
			}
			break;
		case 9:
			if( GameDataSingleton.GetInstance.HaveCharacter09 == (int)CharacterAvailableInGame.YES )
			{
				EnableCharacter();
			}
			else
			{
				DisableCharacter();
			}
			break;
		case 10:
			if( GameDataSingleton.GetInstance.HaveCharacter10 == (int)CharacterAvailableInGame.YES )
			{
				EnableCharacter();
			}
			else
			{
				DisableCharacter();
			}
			break;
		case 11:
			if( GameDataSingleton.GetInstance.HaveCharacter11 == (int)CharacterAvailableInGame.YES )
			{
				EnableCharacter();
			}
			else
			{
				DisableCharacter();
			}
			break;
		}
	}

	/// <summary>
	/// Owned character: only the play button stays visible.
	/// </summary>
	private void EnableCharacter()
	{
		playButton.gameObject.SetActive(true);

		coinPurchaseButton.gameObject.SetActive(false);
		moneyPurchaseButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Not owned: shows both purchase buttons and hides play. The coin button's colour and enabled
	/// state follow whether the coin total covers the price.
	/// </summary>
	private void DisableCharacter()
	{
		// Example: 250 coins against a price of 300 takes the else branch, colouring the button
		// with purchaseColorButton_Disabled and turning its component off; 300 or more coins turn
		// it on.
		if( GameDataSingleton.GetInstance.TotalCurrency >= charactersPrice[focusedChar] )
		{			
			// The button's hover colour becomes its resting colour to mark it as available.
			coinPurchaseButton.defaultColor = coinPurchaseButton.hover;
			coinPurchaseButton.enabled = true;
		}
		else
		{			
			coinPurchaseButton.defaultColor = purchaseColorButton_Disabled;
			
			coinPurchaseButton.enabled = false;
		}

		// Filled from the same array entry used for the check above, so the shown price and the
		// tested price always match.
		coinPurchaseLabel.text = charactersPrice[focusedChar].ToString();

		coinPurchaseButton.gameObject.SetActive(true);
		moneyPurchaseButton.gameObject.SetActive(true);

		playButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// For each index below charactersBlackSprite.Length, hides the body and both wheel black
	/// sprites when that character is owned and shows them otherwise. Indices above 11 match no
	/// case and are left unchanged.
	/// </summary>
	private void UpdateBlackSprites()
	{
		for( int i = 0; i < charactersBlackSprite.Length; i++ )
		{
			switch (i)
			{
			case 0:
				if( GameDataSingleton.GetInstance.HaveCharacter00 == (int)CharacterAvailableInGame.YES )
				{
					charactersBlackSprite[i].enabled 	= false;
					leftWheelBlackSprite[i].enabled 	= false;
					rightWheelBlackSprite[i].enabled 	= false;
				}
				else
				{
					charactersBlackSprite[i].enabled 	= true;
					leftWheelBlackSprite[i].enabled 	= true;
					rightWheelBlackSprite[i].enabled 	= true;
				}
				break;
			case 1:
				if( GameDataSingleton.GetInstance.HaveCharacter01 == (int)CharacterAvailableInGame.YES )
				{
					charactersBlackSprite[i].enabled 	= false;
					leftWheelBlackSprite[i].enabled 	= false;
					rightWheelBlackSprite[i].enabled 	= false;
				}
				else
				{
					charactersBlackSprite[i].enabled 	= true;
					leftWheelBlackSprite[i].enabled 	= true;
					rightWheelBlackSprite[i].enabled 	= true;
				}
				break;
			case 2:
				if( GameDataSingleton.GetInstance.HaveCharacter02 == (int)CharacterAvailableInGame.YES )
				{
					charactersBlackSprite[i].enabled 	= false;
					leftWheelBlackSprite[i].enabled 	= false;
					rightWheelBlackSprite[i].enabled 	= false;
				}
				else
				{
					charactersBlackSprite[i].enabled 	= true;
					leftWheelBlackSprite[i].enabled 	= true;
					rightWheelBlackSprite[i].enabled 	= true;
				}
				break;
			case 3:
				if( GameDataSingleton.GetInstance.HaveCharacter03 == (int)CharacterAvailableInGame.YES )
				{
					charactersBlackSprite[i].enabled 	= false;
					leftWheelBlackSprite[i].enabled 	= false;
					rightWheelBlackSprite[i].enabled 	= false;
				}
				else
				{
					charactersBlackSprite[i].enabled 	= true;
					leftWheelBlackSprite[i].enabled 	= true;
					rightWheelBlackSprite[i].enabled 	= true;
				}
				break;
			case 4:
				if( GameDataSingleton.GetInstance.HaveCharacter04 == (int)CharacterAvailableInGame.YES )
				{
					charactersBlackSprite[i].enabled 	= false;
					leftWheelBlackSprite[i].enabled 	= false;
					rightWheelBlackSprite[i].enabled 	= false;
				}
				else
				{
					charactersBlackSprite[i].enabled 	= true;
					leftWheelBlackSprite[i].enabled 	= true;
					rightWheelBlackSprite[i].enabled 	= true;
				}
				break;
			case 5:
				if( GameDataSingleton.GetInstance.HaveCharacter05 == (int)CharacterAvailableInGame.YES )
				{
					charactersBlackSprite[i].enabled 	= false;
					leftWheelBlackSprite[i].enabled 	= false;
					rightWheelBlackSprite[i].enabled 	= false;
				}
				else
				{
					charactersBlackSprite[i].enabled 	= true;
					leftWheelBlackSprite[i].enabled 	= true;
					rightWheelBlackSprite[i].enabled 	= true;
				}
				break;
			case 6:
				if( GameDataSingleton.GetInstance.HaveCharacter06 == (int)CharacterAvailableInGame.YES )
				{
					charactersBlackSprite[i].enabled 	= false;
					leftWheelBlackSprite[i].enabled 	= false;
					rightWheelBlackSprite[i].enabled 	= false;
				}
				else
				{
					charactersBlackSprite[i].enabled 	= true;
					leftWheelBlackSprite[i].enabled 	= true;
					rightWheelBlackSprite[i].enabled 	= true;
				}
				break;
			case 7:
				if( GameDataSingleton.GetInstance.HaveCharacter07 == (int)CharacterAvailableInGame.YES )
				{
					charactersBlackSprite[i].enabled 	= false;
					leftWheelBlackSprite[i].enabled 	= false;
					rightWheelBlackSprite[i].enabled 	= false;
				}
				else
				{
					charactersBlackSprite[i].enabled 	= true;
					leftWheelBlackSprite[i].enabled 	= true;
					rightWheelBlackSprite[i].enabled 	= true;
				}
				break;
			case 8:
				if( GameDataSingleton.GetInstance.HaveCharacter08 == (int)CharacterAvailableInGame.YES )
				{
					charactersBlackSprite[i].enabled 	= false;
					leftWheelBlackSprite[i].enabled 	= false;
					rightWheelBlackSprite[i].enabled 	= false;
				}
				else
				{
					charactersBlackSprite[i].enabled 	= true;
					leftWheelBlackSprite[i].enabled 	= true;
					rightWheelBlackSprite[i].enabled 	= true;
				}
				break;
			case 9:
				if( GameDataSingleton.GetInstance.HaveCharacter09 == (int)CharacterAvailableInGame.YES )
				{
					charactersBlackSprite[i].enabled 	= false;
					leftWheelBlackSprite[i].enabled 	= false;
					rightWheelBlackSprite[i].enabled 	= false;
				}
				else
				{
					charactersBlackSprite[i].enabled 	= true;
					leftWheelBlackSprite[i].enabled 	= true;
					rightWheelBlackSprite[i].enabled 	= true;
				}
				break;
			case 10:
				if( GameDataSingleton.GetInstance.HaveCharacter10 == (int)CharacterAvailableInGame.YES )
				{
					charactersBlackSprite[i].enabled 	= false;
					leftWheelBlackSprite[i].enabled 	= false;
					rightWheelBlackSprite[i].enabled 	= false;
				}
				else
				{
					charactersBlackSprite[i].enabled 	= true;
					leftWheelBlackSprite[i].enabled 	= true;
					rightWheelBlackSprite[i].enabled 	= true;
				}
				break;
			case 11:
				if( GameDataSingleton.GetInstance.HaveCharacter11 == (int)CharacterAvailableInGame.YES )
				{
					charactersBlackSprite[i].enabled 	= false;
					leftWheelBlackSprite[i].enabled 	= false;
					rightWheelBlackSprite[i].enabled 	= false;
					
					// Character 11 alone also has a halo black sprite, switched with its other
					// sprites.
					haloBlackSprite.enabled 			= false;
				}
				else
				{
					charactersBlackSprite[i].enabled 	= true;
					leftWheelBlackSprite[i].enabled 	= true;
					rightWheelBlackSprite[i].enabled 	= true;
					
					haloBlackSprite.enabled 			= true;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Grants characters 1 to 11 without touching coins. A number outside that range changes no
	/// flag, but the method still redraws the UI, plays the unlock clip and saves.
	/// </summary>
	public void UnlockCharacter(int characterNumber)
	{
		switch (characterNumber)
		{
		case 1:
			GameDataSingleton.GetInstance.HaveCharacter01 = (int)CharacterAvailableInGame.YES;
			break;
		case 2:
			GameDataSingleton.GetInstance.HaveCharacter02 = (int)CharacterAvailableInGame.YES;
			break;
		case 3:
			GameDataSingleton.GetInstance.HaveCharacter03 = (int)CharacterAvailableInGame.YES;
			break;
		case 4:
			GameDataSingleton.GetInstance.HaveCharacter04 = (int)CharacterAvailableInGame.YES;
			break;
		case 5:
			GameDataSingleton.GetInstance.HaveCharacter05 = (int)CharacterAvailableInGame.YES;
			break;
		case 6:
			GameDataSingleton.GetInstance.HaveCharacter06 = (int)CharacterAvailableInGame.YES;
			break;
		case 7:
			GameDataSingleton.GetInstance.HaveCharacter07 = (int)CharacterAvailableInGame.YES;
			break;
		case 8:
			GameDataSingleton.GetInstance.HaveCharacter08 = (int)CharacterAvailableInGame.YES;
			break;
		case 9:
			GameDataSingleton.GetInstance.HaveCharacter09 = (int)CharacterAvailableInGame.YES;
			break;
		case 10:
			GameDataSingleton.GetInstance.HaveCharacter10 = (int)CharacterAvailableInGame.YES;
			break;
		case 11:
			GameDataSingleton.GetInstance.HaveCharacter11 = (int)CharacterAvailableInGame.YES;
			break;
		}

		// All three redraws read the flags, so they must run after the switch that writes them.
		UpdateBlackSprites();

		CheckIfCharEnabled();

		// Check if unlocked all
		CheckIfDisableUnlockAll();

		GameDataSingleton.GetInstance.audioManager.Play( unlockCharacterAudio, Vector3.zero );

		GameDataSingleton.GetInstance.SaveData();
	}

	/// <summary>
	/// Reverses UnlockCharacter for the same range, without a clip. The unlock-all check afterwards
	/// re-enables that button, since not every character is owned any more, unless AllCharsUnlocked
	/// is still 1.
	/// </summary>
	public void RefundCharacter(int characterNumber)
	{
		Debug.Log ("Estamos haciendo un refund del character: " + characterNumber);

		switch (characterNumber)
		{
		case 1:
			GameDataSingleton.GetInstance.HaveCharacter01 = (int)CharacterAvailableInGame.NO;
			break;
		case 2:
			GameDataSingleton.GetInstance.HaveCharacter02 = (int)CharacterAvailableInGame.NO;
			break;
		case 3:
			GameDataSingleton.GetInstance.HaveCharacter03 = (int)CharacterAvailableInGame.NO;
			break;
		case 4:
			GameDataSingleton.GetInstance.HaveCharacter04 = (int)CharacterAvailableInGame.NO;
			break;
		case 5:
			GameDataSingleton.GetInstance.HaveCharacter05 = (int)CharacterAvailableInGame.NO;
			break;
		case 6:
			GameDataSingleton.GetInstance.HaveCharacter06 = (int)CharacterAvailableInGame.NO;
			break;
		case 7:
			GameDataSingleton.GetInstance.HaveCharacter07 = (int)CharacterAvailableInGame.NO;
			break;
		case 8:
			GameDataSingleton.GetInstance.HaveCharacter08 = (int)CharacterAvailableInGame.NO;
			break;
		case 9:
			GameDataSingleton.GetInstance.HaveCharacter09 = (int)CharacterAvailableInGame.NO;
			break;
		case 10:
			GameDataSingleton.GetInstance.HaveCharacter10 = (int)CharacterAvailableInGame.NO;
			break;
		case 11:
			GameDataSingleton.GetInstance.HaveCharacter11 = (int)CharacterAvailableInGame.NO;
			break;
		}

		UpdateBlackSprites();

		CheckIfCharEnabled();

		// Check if unlocked all
		CheckIfDisableUnlockAll();

		GameDataSingleton.GetInstance.SaveData();		
	}

	/// <summary>
	/// On iOS or Android this only sends a store request and leaves every flag unchanged; on other
	/// platforms it unlocks the focused character at once.
	/// </summary>
	public void TryPurchaseCharacterWithMoney()
	{
		if (AppEventHandler.isiOSorAndroid) {
			CharacterBuyRequest( GameDataSingleton.GetInstance.FocusedCharacter );
		} else {
			UnlockCharacter(GameDataSingleton.GetInstance.FocusedCharacter);
		}
	}

	private void CharacterBuyRequest(int characterNumber)
	{
		// Raised before the switch, so it is true even when the number has no product case.
		GameDataSingleton.GetInstance.PlayerBuying = true;

		switch (characterNumber)
		{
		case 1:
			Bridge.buyProduct (AppData.GetInstance.Character01);
			break;
		case 2:
			Bridge.buyProduct (AppData.GetInstance.Character02);
			break;
		case 3:
			Bridge.buyProduct (AppData.GetInstance.Character03);
			break;
		case 4:
			Bridge.buyProduct (AppData.GetInstance.Character04);
			break;
		case 5:
			Bridge.buyProduct (AppData.GetInstance.Character05);
			break;
		case 6:
			Bridge.buyProduct (AppData.GetInstance.Character06);
			break;
		case 7:
			Bridge.buyProduct (AppData.GetInstance.Character07);
			break;
		case 8:
			Bridge.buyProduct (AppData.GetInstance.Character08);
			break;
		case 9:
			Bridge.buyProduct (AppData.GetInstance.Character09);
			break;
		case 10:
			Bridge.buyProduct (AppData.GetInstance.Character10);
			break;
		case 11:
			Bridge.buyProduct (AppData.GetInstance.Character11);
			break;
		}
	}

	/// <summary>
	/// Same split as the single-character purchase: a store request on mobile, an immediate unlock
	/// elsewhere.
	/// </summary>
	public void TryToUnlockAllCharacters()
	{
		if (AppEventHandler.isiOSorAndroid) {
			GameDataSingleton.GetInstance.PlayerBuying = true;
			// PlayerBuying is raised before the request, as in CharacterBuyRequest.
			Bridge.buyProduct (AppData.GetInstance.UnlockAll);
		} else {
			UnlockAllCharacters ();
		}
	}

	/// <summary>
	/// Sets the all-unlocked flag and owns characters 1 to 11; character 0's flag is not touched.
	/// </summary>
	public void UnlockAllCharacters()
	{
		GameDataSingleton.GetInstance.AllCharsUnlocked 	= 1;

		GameDataSingleton.GetInstance.HaveCharacter01 	= 1;
		GameDataSingleton.GetInstance.HaveCharacter02 	= 1;
		GameDataSingleton.GetInstance.HaveCharacter03 	= 1;
		GameDataSingleton.GetInstance.HaveCharacter04 	= 1;
		GameDataSingleton.GetInstance.HaveCharacter05 	= 1;
		GameDataSingleton.GetInstance.HaveCharacter06 	= 1;
		GameDataSingleton.GetInstance.HaveCharacter07 	= 1;
		GameDataSingleton.GetInstance.HaveCharacter08 	= 1;
		GameDataSingleton.GetInstance.HaveCharacter09 	= 1;
		GameDataSingleton.GetInstance.HaveCharacter10 	= 1;
		GameDataSingleton.GetInstance.HaveCharacter11 	= 1;

		UpdateBlackSprites();

		CheckIfCharEnabled();

		// Only AllCharsUnlocked is consulted here, and it is now 1, so the unlock-all button ends
		// disabled.
		IsUnlockAllPurchased();

		GameDataSingleton.GetInstance.audioManager.Play( unlockCharacterAudio, Vector3.zero );

		GameDataSingleton.GetInstance.SaveData();
	}

	/// <summary>
	/// Clears the all-unlocked flag and the ownership of characters 1 to 11, including any of them
	/// bought one by one, then saves.
	/// </summary>
	public void RefundUnlockAllCharacters()
	{
		GameDataSingleton.GetInstance.AllCharsUnlocked 	= 0;

		GameDataSingleton.GetInstance.HaveCharacter01 	= 0;
		GameDataSingleton.GetInstance.HaveCharacter02 	= 0;
		GameDataSingleton.GetInstance.HaveCharacter03 	= 0;
		GameDataSingleton.GetInstance.HaveCharacter04 	= 0;
		GameDataSingleton.GetInstance.HaveCharacter05 	= 0;
		GameDataSingleton.GetInstance.HaveCharacter06 	= 0;
		GameDataSingleton.GetInstance.HaveCharacter07 	= 0;
		GameDataSingleton.GetInstance.HaveCharacter08 	= 0;
		GameDataSingleton.GetInstance.HaveCharacter09 	= 0;
		GameDataSingleton.GetInstance.HaveCharacter10 	= 0;
		GameDataSingleton.GetInstance.HaveCharacter11 	= 0;

		// AllCharsUnlocked is now 0, so this re-enables the unlock-all button.
		IsUnlockAllPurchased();

		GameDataSingleton.GetInstance.SaveData();
	}

	/// <summary>
	/// Decides from AllCharsUnlocked alone, whereas CheckIfDisableUnlockAll also counts characters
	/// owned one by one.
	/// </summary>
	private void IsUnlockAllPurchased()
	{
		if( GameDataSingleton.GetInstance.AllCharsUnlocked == 1 )
		{	
			DisableUnlockAllButton();
		}
		else
		{
			EnableUnlockAllButton();
		}
	}

	/// <summary>
	/// Colours the unlock-all button with disabledButtons and turns its component off.
	/// </summary>
	private void DisableUnlockAllButton()
	{
		unlockAllButton.defaultColor = disabledButtons;
		unlockAllButton.enabled = false;
	}

	/// <summary>
	/// Restores the hover colour as the resting colour and turns the component on.
	/// </summary>
	private void EnableUnlockAllButton()
	{
		unlockAllButton.defaultColor = unlockAllButton.hover;
		unlockAllButton.enabled = true;
	}

	/// <summary>
	/// The button is disabled once AllCharsUnlocked is 1, or once characters 1 to 11 are all owned
	/// separately; owning 1 to 10 but not 11 leaves it enabled. Character 0 does not count.
	/// </summary>
	private void CheckIfDisableUnlockAll()
	{
		if( (GameDataSingleton.GetInstance.AllCharsUnlocked == 1) ||
			(	GameDataSingleton.GetInstance.HaveCharacter01 == (int)CharacterAvailableInGame.YES &&
				GameDataSingleton.GetInstance.HaveCharacter02 == (int)CharacterAvailableInGame.YES &&
				GameDataSingleton.GetInstance.HaveCharacter03 == (int)CharacterAvailableInGame.YES &&
				GameDataSingleton.GetInstance.HaveCharacter04 == (int)CharacterAvailableInGame.YES &&
				GameDataSingleton.GetInstance.HaveCharacter05 == (int)CharacterAvailableInGame.YES &&
				GameDataSingleton.GetInstance.HaveCharacter06 == (int)CharacterAvailableInGame.YES &&
				GameDataSingleton.GetInstance.HaveCharacter07 == (int)CharacterAvailableInGame.YES &&
				GameDataSingleton.GetInstance.HaveCharacter08 == (int)CharacterAvailableInGame.YES &&
				GameDataSingleton.GetInstance.HaveCharacter09 == (int)CharacterAvailableInGame.YES &&
				GameDataSingleton.GetInstance.HaveCharacter10 == (int)CharacterAvailableInGame.YES &&
				GameDataSingleton.GetInstance.HaveCharacter11 == (int)CharacterAvailableInGame.YES ) )
		{	
			DisableUnlockAllButton();
		}
		else
		{
			EnableUnlockAllButton();
		}
	}

	/// <summary>
	/// A store request with PlayerBuying raised on mobile; a direct removal elsewhere.
	/// </summary>
	public void TryToRemoveAds()
	{
		if (AppEventHandler.isiOSorAndroid) {
			GameDataSingleton.GetInstance.PlayerBuying = true;
			Bridge.buyProduct (AppData.GetInstance.RemoveAds);
		} else {
			RemoveAds ();
		}
	}

	/// <summary>
	/// Records ads as removed, plays the unlock clip, disables the remove-ads button and saves.
	/// </summary>
	public void RemoveAds()
	{
		GameDataSingleton.GetInstance.AreAdsRemoved = 1;

		GameDataSingleton.GetInstance.audioManager.Play( unlockCharacterAudio, Vector3.zero );

		// Check if removed ads
		IsRemoveAdsPurchased();

		GameDataSingleton.GetInstance.SaveData();
	}

	/// <summary>
	/// Clears the flag and re-enables the button; no clip is played.
	/// </summary>
	public void RefundRemoveAds()
	{
		GameDataSingleton.GetInstance.AreAdsRemoved = 0;

		// Check if removed ads
		IsRemoveAdsPurchased();

		GameDataSingleton.GetInstance.SaveData();
	}

	/// <summary>
	/// A flag of 1 colours the remove-ads button with disabledButtons and disables it; any other
	/// value, 0 included, restores the hover colour and enables it.
	/// </summary>
	private void IsRemoveAdsPurchased()
	{
		if( GameDataSingleton.GetInstance.AreAdsRemoved == 1 )
		{	
			removeAdsButton.defaultColor = disabledButtons;
			removeAdsButton.enabled = false;
		}
		else
		{
			removeAdsButton.defaultColor = removeAdsButton.hover;
			removeAdsButton.enabled = true;
		}
	}
}
