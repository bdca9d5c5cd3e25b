/*
 * Fork option that sends the flow to its NextView when the player can afford another character
 * with in-game currency. At least one of the twelve character flags must still be NO. The balance
 * must also cover the extra-character price taken from the scene's ShopView, and more than one
 * game must have been played.
 */
using UnityEngine;

public class BuyCharBannerFork : ViewForkOption
{
    int extraCharacterPrice;

    void OnEnable()
    {
        // Re-read on every enable, and it needs a ShopView in the scene.
        extraCharacterPrice = FindObjectOfType<ShopView>().charactersPrice[BoughtTypes.EXTRACHAR];
    }


    public override bool EvaluateFork()
    {
        // Check if there is any char to buy
        if (GameDataSingleton.GetInstance.HaveCharacter00 == (int)CharacterAvailableInGame.NO ||
            GameDataSingleton.GetInstance.HaveCharacter01 == (int)CharacterAvailableInGame.NO ||
            GameDataSingleton.GetInstance.HaveCharacter02 == (int)CharacterAvailableInGame.NO ||
            GameDataSingleton.GetInstance.HaveCharacter03 == (int)CharacterAvailableInGame.NO ||
            GameDataSingleton.GetInstance.HaveCharacter04 == (int)CharacterAvailableInGame.NO ||
            GameDataSingleton.GetInstance.HaveCharacter05 == (int)CharacterAvailableInGame.NO ||
            GameDataSingleton.GetInstance.HaveCharacter06 == (int)CharacterAvailableInGame.NO ||
            GameDataSingleton.GetInstance.HaveCharacter07 == (int)CharacterAvailableInGame.NO ||
            GameDataSingleton.GetInstance.HaveCharacter08 == (int)CharacterAvailableInGame.NO ||
            GameDataSingleton.GetInstance.HaveCharacter09 == (int)CharacterAvailableInGame.NO ||
            GameDataSingleton.GetInstance.HaveCharacter10 == (int)CharacterAvailableInGame.NO ||
            GameDataSingleton.GetInstance.HaveCharacter11 == (int)CharacterAvailableInGame.NO 
            )
        {
            // Example: with a price of 100, 120 coins and 2 games played, this returns true. With
            // 1 game played it returns false even though there are enough coins.
            if (GameDataSingleton.GetInstance.TotalCurrency >= extraCharacterPrice &&
                GameDataSingleton.GetInstance.TotalGamesPlayed > 1)
            {
                return true;
            }
        }

        return false;
    }
}
