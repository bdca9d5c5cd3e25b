/*
 * Lasting fields travel to and from PlayerPrefs only through SyncPrefs, which loads when the first
 * GetInstance call creates the object and saves when SaveData is called. Fields outside that list,
 * and the component references, start at their defaults on each launch. Callers change the public
 * fields directly, and nothing is stored until SaveData runs.
 */
using UnityEngine;

/// <summary>
/// Game-wide data. The lasting values are read from PlayerPrefs by the first GetInstance and
/// written back by SaveData; session values and component references start fresh every launch.
/// Ownership and option flags are 0/1 ints, as PlayerPrefs stores them.
/// </summary>
public class GameDataSingleton
{
	private static GameDataSingleton instance = null;

	#region Lasting data
	public int TotalCurrency;
	public int LastGameCurrency;
	public int BestScore;
	public int LastScore;
	public int TotalGamesPlayed;
	public int SelectedCharacter;
	/// <summary>
	/// Starts at 1 so a fresh install has sound on. AppEventHandler.Start treats 0 as muted.
	/// </summary>
	public int IsAudioEnabled = 1;
	public int AreAdsRemoved;
	public int AllCharsUnlocked;
	public int IsRateUsDone;
	public int IsRateUsCancelled;
	public int CanRecieveFreeCoins;
	public int GamesPlayedAfterFreeCoins;
	public int CanSeeNewVideo;
	public int GamesPlayedAfterVideo;
	public int FreeGiftIndex;
	public string LastFreeGiftTime = string.Empty;

	// The first car is owned from the start; nothing else grants it.
	public int HaveCharacter00 = (int)CharacterAvailableInGame.YES;
	public int HaveCharacter01, HaveCharacter02, HaveCharacter03, HaveCharacter04, HaveCharacter05, HaveCharacter06;
	public int HaveCharacter07, HaveCharacter08, HaveCharacter09, HaveCharacter10, HaveCharacter11;

	public int Char01InGamePurchased, Char02InGamePurchased, Char03InGamePurchased, Char04InGamePurchased;
	public int Char05InGamePurchased, Char06InGamePurchased, Char07InGamePurchased, Char08InGamePurchased;
	public int Char09InGamePurchased, Char10InGamePurchased, Char11InGamePurchased;

	/// <summary>
	/// Kept as bools in memory. Bool stores them as 0/1 ints.
	/// </summary>
	public bool Achievement00, Achievement01, Achievement02, Achievement03, Achievement04;
	#endregion

	#region Session data
	/// <summary>
	/// None of these are in SyncPrefs, so each launch starts them at zero, false or null.
	/// </summary>
	public int GamesPlayedSession;
	public int FocusedCharacter;
	public int CurrentScore;
	public int IsBannerLoaded;
	public int PlayerConnectionAttemps;
	public bool PlayerBuying;
	public bool GameCenterAuth;
	public bool ShouldShowLeaderboard;

	public AudioManager audioManager;
	public FreeGiftManager freeGiftManager;
	public ShopView shopView;
	#endregion

	/// <summary>
	/// Private, so the only way to get the object is GetInstance, which always loads it first.
	/// </summary>
	private GameDataSingleton() {}

	public static GameDataSingleton GetInstance
	{
		get
		{
			// The prefs are read once, on the first access. Later accesses return the same object
			// without reading PlayerPrefs again.
			if (instance == null)
			{
				instance = new GameDataSingleton();
				instance.LoadData();
			}
			return instance;
		}
	}

	public void SaveData()
	{
		// Copies every lasting field into PlayerPrefs. PlayerPrefs.Save then writes them to
		// storage right away rather than at quit.
		SyncPrefs(true);
		PlayerPrefs.Save();
	}

	void LoadData()
	{
		SyncPrefs(false);
	}

	/// <summary>
	/// One list of the lasting values for both directions, so that every value read back is also
	/// written. A key never saved keeps the field's default.
	/// </summary>
	void SyncPrefs(bool save)
	{
		// Each key is read or written on its own, so the order of these calls does not matter. A
		// value added here is loaded and saved with no further change.
		Int(save, "TotalCurrency", ref TotalCurrency);
		Int(save, "LastGameCurrency", ref LastGameCurrency);
		Int(save, "BestScore", ref BestScore);
		Int(save, "LastScore", ref LastScore);
		Int(save, "TotalGamesPlayed", ref TotalGamesPlayed);
		Int(save, "SelectedCharacter", ref SelectedCharacter);
		Int(save, "IsAudioEnabled", ref IsAudioEnabled);
		Int(save, "AreAdsRemoved", ref AreAdsRemoved);
		Int(save, "AllCharsUnlocked", ref AllCharsUnlocked);
		Int(save, "IsRateUsDone", ref IsRateUsDone);
		Int(save, "IsRateUsCancelled", ref IsRateUsCancelled);
		Int(save, "CanRecieveFreeCoins", ref CanRecieveFreeCoins);
		Int(save, "GamesPlayedAfterFreeCoins", ref GamesPlayedAfterFreeCoins);
		Int(save, "CanSeeNewVideo", ref CanSeeNewVideo);
		Int(save, "GamesPlayedAfterVideo", ref GamesPlayedAfterVideo);
		Int(save, "FreeGiftIndex", ref FreeGiftIndex);

		// Handled inline because Int and Bool only cover ints.
		if (save)
			PlayerPrefs.SetString("LastFreeGiftTime", LastFreeGiftTime);
		else
			LastFreeGiftTime = PlayerPrefs.GetString("LastFreeGiftTime", LastFreeGiftTime);

		Int(save, "HaveCharacter00", ref HaveCharacter00);
		Int(save, "HaveCharacter01", ref HaveCharacter01);
		Int(save, "HaveCharacter02", ref HaveCharacter02);
		Int(save, "HaveCharacter03", ref HaveCharacter03);
		Int(save, "HaveCharacter04", ref HaveCharacter04);
		Int(save, "HaveCharacter05", ref HaveCharacter05);
		Int(save, "HaveCharacter06", ref HaveCharacter06);
		Int(save, "HaveCharacter07", ref HaveCharacter07);
		Int(save, "HaveCharacter08", ref HaveCharacter08);
		Int(save, "HaveCharacter09", ref HaveCharacter09);
		Int(save, "HaveCharacter10", ref HaveCharacter10);
		Int(save, "HaveCharacter11", ref HaveCharacter11);

		Int(save, "Char01InGamePurchased", ref Char01InGamePurchased);
		Int(save, "Char02InGamePurchased", ref Char02InGamePurchased);
		Int(save, "Char03InGamePurchased", ref Char03InGamePurchased);
		Int(save, "Char04InGamePurchased", ref Char04InGamePurchased);
		Int(save, "Char05InGamePurchased", ref Char05InGamePurchased);
		Int(save, "Char06InGamePurchased", ref Char06InGamePurchased);
		Int(save, "Char07InGamePurchased", ref Char07InGamePurchased);
		Int(save, "Char08InGamePurchased", ref Char08InGamePurchased);
		Int(save, "Char09InGamePurchased", ref Char09InGamePurchased);
		Int(save, "Char10InGamePurchased", ref Char10InGamePurchased);
		Int(save, "Char11InGamePurchased", ref Char11InGamePurchased);

		Bool(save, "Achievement00", ref Achievement00);
		Bool(save, "Achievement01", ref Achievement01);
		Bool(save, "Achievement02", ref Achievement02);
		Bool(save, "Achievement03", ref Achievement03);
		Bool(save, "Achievement04", ref Achievement04);
	}

	/// <summary>
	/// On load, the field's current value is the fallback passed to GetInt. For example, with no
	/// saved "IsAudioEnabled" key, 1 is returned and kept, while a saved 0 replaces it.
	/// </summary>
	static void Int(bool save, string key, ref int value)
	{
		if (save)
			PlayerPrefs.SetInt(key, value);
		else
			value = PlayerPrefs.GetInt(key, value);
	}

	static void Bool(bool save, string key, ref bool value)
	{
		// The bool goes through Int as 0/1. On load, only a stored 1 reads back as true, so a
		// stored 2 gives false. On save, stored comes back unchanged and value keeps its state.
		int stored = value ? 1 : 0;
		Int(save, key, ref stored);
		value = stored == 1;
	}
}
