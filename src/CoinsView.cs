/*
 * Each time the view is enabled, fills totalCoins with the saved TotalCurrency after the base
 * View's own OnEnable runs.
 */
using UnityEngine;

public class CoinsView : View {

	[Header("Propiedades de Coins View")]
	public UILabel totalCoins;

	public override void OnEnable ()
	{
		base.OnEnable ();
		totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();
	}

	public override void OnDisable ()
	{
		base.OnDisable ();
	}
}
