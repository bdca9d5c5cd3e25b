/*
 * Adds nothing to the base View's enable and disable behaviour.
 */
using UnityEngine;

public class NoAdsView : View 
{
	#region Lifecycle

	public override void OnEnable()
	{
		base.OnEnable();
	}

	public override void OnDisable()
	{
		base.OnDisable();
	}
	
	#endregion
}
