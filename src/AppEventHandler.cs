using UnityEngine;

/// <summary>
/// Start-up component of the scene: initialises the ads, applies the saved sound choice and
/// handles the native bridge's results (sign-in and store purchases).
/// </summary>
public class AppEventHandler : MonoBehaviour
{
	/// <summary>
	/// True on a device build; money purchases then go to the store instead of unlocking at once.
	/// </summary>
	public static bool isiOSorAndroid
	{
		get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
	}

	void Awake()
	{
		AlleTro.Bridge.OnGameCenterAuthenticated += OnGameCenterAuthenticated;
		AlleTro.Bridge.OnPurchaseResult += OnPurchaseResult;
	}

	/// <summary>
	/// In Start, so that the AudioManager has registered itself in its Awake.
	/// </summary>
	void Start()
	{
		// Saved sound choice, switched as DropDownView switches it. First, so that an ad shown at
		// launch finds the mute state it pauses or leaves alone.
		if (GameDataSingleton.GetInstance.IsAudioEnabled == 0)
			GameDataSingleton.GetInstance.audioManager.SwitchOnOffMusic(true, true);
		else
			GameDataSingleton.GetInstance.audioManager.PlayMusic(true);

		// The store is loaded at launch, so prices and restore are available in the shop and menu.
		AlleTro.Bridge.loadStore();

		AdsManager.GetInstance.InitializeAds();
	}

	void OnDestroy()
	{
		AlleTro.Bridge.OnGameCenterAuthenticated -= OnGameCenterAuthenticated;
		AlleTro.Bridge.OnPurchaseResult -= OnPurchaseResult;
	}

	void OnGameCenterAuthenticated(bool authenticated)
	{
		GameDataSingleton.GetInstance.GameCenterAuth = authenticated;

		if (!authenticated)
		{
			GameDataSingleton.GetInstance.PlayerConnectionAttemps++;
			return;
		}

		// Asked for from the leaderboard button before signing in.
		if (GameDataSingleton.GetInstance.ShouldShowLeaderboard)
		{
			GameDataSingleton.GetInstance.ShouldShowLeaderboard = false;
			AlleTro.Bridge.showLeaderboard(AppData.GetInstance.leaderboardId);
		}
	}

	void OnPurchaseResult(string productId, AlleTro.Bridge.PurchaseResult result)
	{
		GameDataSingleton.GetInstance.PlayerBuying = false;

		if (result == AlleTro.Bridge.PurchaseResult.NotPaid)
			return;

		bool paid = result == AlleTro.Bridge.PurchaseResult.Paid;
		ShopView shopView = GameDataSingleton.GetInstance.shopView;
		AppData appData = AppData.GetInstance;

		if (productId == appData.UnlockAll)
		{
			if (paid) shopView.UnlockAllCharacters(); else shopView.RefundUnlockAllCharacters();
		}
		else if (productId == appData.RemoveAds)
		{
			if (paid) shopView.RemoveAds(); else shopView.RefundRemoveAds();
		}
		else
		{
			int character = CharacterOfProduct(productId, appData);
			if (character > 0)
			{
				if (paid) shopView.UnlockCharacter(character); else shopView.RefundCharacter(character);
			}
		}
	}

	/// <summary>
	/// Character number (1 to 11) of a character product id, 0 for any other id.
	/// </summary>
	static int CharacterOfProduct(string productId, AppData appData)
	{
		string[] ids = { appData.Character01, appData.Character02, appData.Character03, appData.Character04,
			appData.Character05, appData.Character06, appData.Character07, appData.Character08,
			appData.Character09, appData.Character10, appData.Character11 };
		for (int i = 0; i < ids.Length; i++)
		{
			if (ids[i] == productId)
				return i + 1;
		}
		return 0;
	}
}
