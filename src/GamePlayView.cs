/*
 * Gameplay screen that finds the scene's CoreLogic in Awake and drives it from its own lifecycle.
 * Every disable turns the logic off. Every enable resets the life sprites and turns the logic on,
 * except the first enable, which turns it off instead.
 */
using UnityEngine;

public class GamePlayView : View 
{
	#region Component Editor Properties

	public UI2DSprite[] lifeSprites;

	#endregion

	#region Properties Properties

	private CoreLogic gamePlayLogic;

	#endregion

	#region Private Fields

	private bool firstTimeActivate;
		
	#endregion

	#region Lifecycle Methods
	
	protected override void Awake ()
	{
		base.Awake();

		gamePlayLogic = FindObjectOfType<CoreLogic>();
		firstTimeActivate = true;
	}

	protected override void Start ()
	{
		base.Start();
		
		if(gamePlayLogic == null)
		{
			Debug.LogWarning("There is no GamePlayLogic component attached here...");
		}
	}
	
	

	public override void OnDisable()
	{
		base.OnDisable();
	
		if(gamePlayLogic != null)
		{
			gamePlayLogic.DisableLogic();
		}
	}
	
	public override void OnEnable()
	{
		base.OnEnable();

		for(int i=0;i<lifeSprites.Length;i++)
		{
			lifeSprites[i].transform.ResetTransform();
			// Each life sprite is reset, placed at local (3,-4,0) and shown again.
			lifeSprites[i].transform.localPosition = new Vector3(3,-4,0);
			lifeSprites[i].enabled = true;
		}

		if(gamePlayLogic != null)
		{
			// The first enable keeps the logic off, so play runs only on later activations.
			if(firstTimeActivate)
			{
				gamePlayLogic.DisableLogic();
				firstTimeActivate = false;
			}
			else
			{
				gamePlayLogic.EnableLogic();
			}
		}
	}

	#endregion
}
