/*
 * A View whose Start only defers to the base View.
 */
using UnityEngine;

public class CrossPromoView : View {


	protected override void Start ()
	{
		base.Start ();
	}
}
