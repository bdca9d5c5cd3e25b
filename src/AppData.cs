/*
 * Holds app-wide leaderboard, achievement and purchase identifiers in a ScriptableObject asset,
 * reached through the lazy GetInstance property. The first read loads the asset named "AppData"
 * from a Resources folder. If no such asset is found, it creates an in-memory instance that holds
 * only the field defaults. It then runs InitData once, and every later read returns the cached
 * object.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AppData", menuName = "Managers/AppData", order = 1)]
public class AppData : ScriptableObject
{

    /// <summary>
    /// Shared cached object; stays null until GetInstance is first read.
    /// </summary>
    static AppData instance = null;
    [HideInInspector]
    public string leaderboardId;

    public string gameName = "Candy Bounce";

    /// <summary>
    /// KEEP IN MIND INDEXES TO READ ٩(⁎❛ᴗ❛⁎)۶
    /// This enumerate order must be the same 
    /// as the GPGSIds resources file setups!
    /// </summary>
    [Header("Leaderboad & Achivements")]
    public string iOSLeaderboardId = "com.calmerogames.candybounce.highscore";
    public string androidLeaderboardId = "YOUR_ANDROID_LEADERBOARD_ID";
    public string[] androidAchievements =
    {
        "achievement_candy_bounce_newbie",
        "achievement_candy_bounce_novice" ,
        "achievement_candy_bounce_jumper" ,
        "achievement_candy_bounce_master" ,
        "achievement_candy_bounce_hero"
    };
    /// <summary>
    /// Holds five values, as many as androidAchievements has entries.
    /// </summary>
    public int[] androidScoreAchievements =
    {
        25, 50, 100, 150, 200,
    };

    // Purchases
    [Header("Purchases")]
    public string RemoveAds = "com.calmerogames.candybounce.noads";
    public string UnlockAll = "com.calmerogames.candybounce.unlockall";
    public string Character01 = "com.calmerogames.candybounce.character01";
    public string Character02 = "com.calmerogames.candybounce.character02";
    public string Character03 = "com.calmerogames.candybounce.character03";
    public string Character04 = "com.calmerogames.candybounce.character04";
    public string Character05 = "com.calmerogames.candybounce.character05";
    public string Character06 = "com.calmerogames.candybounce.character06";
    public string Character07 = "com.calmerogames.candybounce.character07";
    public string Character08 = "com.calmerogames.candybounce.character08";
    public string Character09 = "com.calmerogames.candybounce.character09";
    public string Character10 = "com.calmerogames.candybounce.character10";
    public string Character11 = "com.calmerogames.candybounce.character11";

    /// <summary>
    /// Private, so instances come only from Resources.Load or CreateInstance, as in GetInstance.
    /// </summary>
    AppData()
    {

    }

    public static AppData GetInstance
    {
        get
        {
            if (instance == null)
            {
                // The as-cast yields null when the asset is missing or is not an AppData, which
                // sends control to the fallback below.
                instance =Resources.Load("AppData") as AppData;
                if (instance == null)
                {
                    // The fallback means callers never get null. This object is not saved as an
                    // asset.
                    instance = ScriptableObject.CreateInstance<AppData>();
                }
                instance.InitData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Runs once, right after the instance is obtained, so later edits to androidLeaderboardId do
    /// not reach leaderboardId.
    /// </summary>
    void InitData()
    {
        leaderboardId = string.Empty;
        leaderboardId = androidLeaderboardId;
    }
}
