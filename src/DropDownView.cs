/*
 * Settings drop-down view. Awake shows the Android drop-down and hides the iOS one, each enable
 * refreshes the sound icons from the audio manager's mute state, and each disable resets both
 * drop-downs. The button handlers toggle and save the stored audio flag, restore purchases once
 * the bridge reports a connected, loaded store, open the store page for rating, share a message,
 * and show the leaderboard, or ask the player to log in first when not authenticated.
 */
using UnityEngine;

public class DropDownView : View
{
	#region Component Properties
	[Header("Propiedades de DropDownView")]

	public UI2DSprite soundOnSprite_Android;
	public UI2DSprite soundOffSprite_Android;
	public UI2DSprite soundOnSprite_iOS;
	public UI2DSprite soundOffSprite_iOS;
	public DropDown dropDownAndroid;
	public DropDown dropDownIOS;

	#endregion

	#region ViewLifeCycle Methods

	protected override void Awake()
	{
		base.Awake();

		// Only the Android drop-down starts active; the iOS one is hidden on every platform here.
		dropDownAndroid.gameObject.SetActive(true);
		dropDownIOS.gameObject.SetActive(false);
	}

	public override void OnDisable()
	{
		base.OnDisable();

		// Both drop-downs are reset, whether or not they are active.
		dropDownAndroid.Reset();
		dropDownIOS.Reset();
	}

	public override void OnEnable()
	{
		base.OnEnable();

		// The icons are read again on every enable, so they follow the audio manager's current
		// mute state.
		SwitchAudioSprites();
	}

	#endregion

	#region BASIC Actions

	public void SwitchAudio()
	{
		// IsAudioEnabled works as a 0/1 flag: 0 becomes 1, and any other value takes the else
		// branch and becomes 0.
		if(GameDataSingleton.GetInstance.IsAudioEnabled == 0)
		{
			GameDataSingleton.GetInstance.audioManager.SwitchOnOffMusic(false, true);
			GameDataSingleton.GetInstance.IsAudioEnabled = 1;
		}
		else
		{
			GameDataSingleton.GetInstance.audioManager.SwitchOnOffMusic(true, true);
			GameDataSingleton.GetInstance.IsAudioEnabled = 0;
		}
		// The flag is saved right after the toggle. SwitchAudioSprites then reads the audio
		// manager's AudioMute, not this flag.
		GameDataSingleton.GetInstance.SaveData();

		SwitchAudioSprites();
	}

	public void RestorePurchases()
	{
		Debug.Log("PUR -> Enter restore purchases");
		Debug.Log("PUR -> isconnected"+AlleTro.Bridge.IsConnected);
		Debug.Log("PUR -> isstoreloaded"+AlleTro.Bridge.IsStoreLoaded);
		// The restore runs only on a mobile platform with a connected bridge and a loaded store;
		// otherwise only the logs are written.
		if(AppEventHandler.isiOSorAndroid && AlleTro.Bridge.IsConnected && AlleTro.Bridge.IsStoreLoaded)
		{
			Debug.Log("PUR -> Restoring purchases");
			AlleTro.Bridge.restorePurchases();
		}
	}

	public void RateUs()
	{
		if(AppEventHandler.isiOSorAndroid)
		{
			RateUsManager.OpenShop();
		}
	}
  
    public void Share()
    {
        AlleTro.Bridge.startShareIntent("Share", "Can you beat me? http://download.example/game");
    }

	public void ShowLeaderBoards()
	{
		if(GameDataSingleton.GetInstance.GameCenterAuth)
		{
			AlleTro.Bridge.showLeaderboard(AppData.GetInstance.leaderboardId);
		}
		else
		{
			// The answer arrives later through OnDialogComplete.
			AlleTro.Dialog dialog = AlleTro.Dialog.Create("Leaderboard","You are not logged in Google Play to see the leaderboards. Do you want to login now?","Yes","No");
			dialog.OnComplete += OnDialogComplete;
		}
	}

	private void OnDialogComplete(bool result)
	{
		if(result)
		{
			// On "Yes" the connection attempt count is cleared and ShouldShowLeaderboard is set
			// before the login is started again.
			GameDataSingleton.GetInstance.PlayerConnectionAttemps = 0;
			GameDataSingleton.GetInstance.ShouldShowLeaderboard = true;
			AlleTro.Bridge.initGameCenterManager();
		}
	}

	#endregion

	#region SPRITES Switching

	private void SwitchAudioSprites()
	{
		// Only the Android pair is switched, and its on and off sprites are always shown opposite
		// each other.
		if(GameDataSingleton.GetInstance.audioManager.AudioMute)
		{
			soundOnSprite_Android.gameObject.SetActive(false);
			soundOffSprite_Android.gameObject.SetActive(true);
		}
		else
		{
			soundOnSprite_Android.gameObject.SetActive(true);
			soundOffSprite_Android.gameObject.SetActive(false);
		}
	}

	#endregion
}
