/*
 * Main menu view that opens a quit dialog when Escape is released, quits on "Yes", and shares a
 * randomly chosen entry from mediaMessage.
 */
using UnityEngine;

public class MainMenuView : View 
{
	#region Component Editor Properties

	public string[] mediaMessage;

	#endregion
	
	#region Lifecycle Methods

	public override void OnEnable()
	{
		base.OnEnable();
	}
	
	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			AlleTro.Dialog dialog = AlleTro.Dialog.Create("Quit","Are you sure you want to quit app?","Yes","No");
			dialog.OnComplete += OnQuitDialogComplete;
		}
	}

	private void OnQuitDialogComplete(bool result)
	{
		if(result)
		{
			Application.Quit();
		}
	}

	#endregion

	#region Utils & Helpers 

	public void ShareMedia()
	{
		// The integer Random.Range excludes its maximum, so three messages give an index of 0, 1
		// or 2.
		AlleTro.Bridge.startShareIntent(string.Empty, mediaMessage[Random.Range(0,mediaMessage.Length)]);
	}

	#endregion
}
