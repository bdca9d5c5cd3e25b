/// <summary>
/// Inspector data of GamePlayScreen.screenBounds; no script reads a member of it.
/// </summary>
[System.Serializable]
public class ScreenBounds
{
}
