/*
 * A ScriptableObject singleton that sends scores and achievements through LabCave.Bridge only
 * while GameCenterAuth is true. GetInstance loads the "ChallengesManager" asset from Resources on
 * first use and creates a blank instance if the asset is not found. UnlockAchievement maps an
 * index from 0 to 4 to a helper. That helper sends the androidAchievements entry at the same index
 * once, records the matching AchievementNN flag, and the data is then saved.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ChallengesManager", menuName = "Managers/ChallengesManager", order = 1)]
public class ChallengesManager : ScriptableObject
{

	private static ChallengesManager instance = null;

	/// <summary>
	/// The private constructor blocks `new`, so instances come only from the Resources asset or
	/// from CreateInstance.
	/// </summary>
	private ChallengesManager() {}

    public static ChallengesManager GetInstance
    {
		get{
			if(instance == null){
				// The `as` cast yields null if the asset is missing or of another type, which
				// leads to the CreateInstance fallback.
				instance = Resources.Load("ChallengesManager") as ChallengesManager;
				if(instance == null)
					instance = ScriptableObject.CreateInstance<ChallengesManager>();
			}
			return instance;
			}
    }

    /// <summary>
    /// This method is static and does not touch the singleton; when not authenticated, nothing is
    /// reported.
    /// </summary>
    public static void UpdateLeaderBoard(int score)
    {
        if(GameDataSingleton.GetInstance.GameCenterAuth == true){
                LabCave.Bridge.reportScore(score, AppData.GetInstance.leaderboardId);
        }
    }

	public void UnlockAchievement(int achievementNumber)
    {
		if(GameDataSingleton.GetInstance.GameCenterAuth == false)
			return;
		
		// Numbers outside 0 to 4 match no case, so nothing unlocks, but SaveData below still runs.
		switch(achievementNumber)
		{
			case (0):{
				UnlockAchievement00();
			}break;
			case (1):{
				UnlockAchievement01();
			}break;
			case (2):{
				UnlockAchievement02();
			}break;
			case (3):{
				UnlockAchievement03();
			}break;
			case (4):{
				UnlockAchievement04();
			}break;
		}
		
		GameDataSingleton.GetInstance.SaveData ();
    }

	
	
	private void UnlockAchievement00()
	{
		// Once the flag is true, later calls send nothing, so each achievement is reported at most
		// once per saved profile.
		if(GameDataSingleton.GetInstance.Achievement00 == false)
		{
			if(GameDataSingleton.GetInstance.GameCenterAuth == true)
			{
				// The helpers read androidAchievements at indices 0 to 4, so the array needs at
				// least five entries.
				LabCave.Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[0]); 
				GameDataSingleton.GetInstance.Achievement00 = true;
			}
		}
	}
	
	private void UnlockAchievement01()
	{
		if(GameDataSingleton.GetInstance.Achievement01 == false)
		{
			if(GameDataSingleton.GetInstance.GameCenterAuth == true)
			{
                LabCave.Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[1]); 
				GameDataSingleton.GetInstance.Achievement01 = true;
			}
		}
	}
	
	private void UnlockAchievement02()
	{
		if(GameDataSingleton.GetInstance.Achievement02 == false)
		{
			if(GameDataSingleton.GetInstance.GameCenterAuth == true)
			{
                LabCave.Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[2]); 
				GameDataSingleton.GetInstance.Achievement02 = true;
			}
		}
	}
	
	private void UnlockAchievement03()
	{
		if(GameDataSingleton.GetInstance.Achievement03 == false)
		{
			if(GameDataSingleton.GetInstance.GameCenterAuth == true)
			{
				LabCave.Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[3]);
				GameDataSingleton.GetInstance.Achievement03 = true;
			}
		}
	}
	
	private void UnlockAchievement04()
	{
		if(GameDataSingleton.GetInstance.Achievement04 == false)
		{
			if(GameDataSingleton.GetInstance.GameCenterAuth == true)
			{
                LabCave.Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[4]); 
				GameDataSingleton.GetInstance.Achievement04 = true;
			}
		}
	}
}
