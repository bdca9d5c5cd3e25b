/// <summary>
/// Character indexes (into ShopView.charactersPrice) that the in-app banners refer to.
/// </summary>
public static class BoughtTypes
{
	/// <summary>
	/// The extra character: the one the first surprise box grants (SurpriseBoxView.freeCharIndex
	/// must hold the same index) and the one the buy-character banner prices.
	/// </summary>
	public const int EXTRACHAR = 1;
}

/// <summary>
/// Values of the HaveCharacterNN flags in GameDataSingleton.
/// </summary>
public enum CharacterAvailableInGame
{
	NO = 0,
	YES = 1
}
