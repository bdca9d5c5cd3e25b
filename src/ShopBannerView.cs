/*
 * Replays the initAnim scale tween on each enable by playing it forward, and rewinds it to the
 * start on disable.
 */
using UnityEngine;

public class ShopBannerView : View
{
    [Space(15)]
    public TweenScale   initAnim;

	protected override void Start () 
    {
        base.Start();
	}

    public override void OnEnable()
    {
        base.OnEnable();

        initAnim.PlayForward();
    }

    public override void OnDisable()
    {
        base.OnDisable();

        initAnim.ResetToBeginning();
    }
}
