using UnityEngine;

/// <summary>
/// Banner whose scale intro is replayed each time the banner is enabled.
/// </summary>
public class SurpriseBoxBannerView : View
{
    /// <summary>
    /// Tween the banner in the intro
    /// </summary>
    [Space(15)]
    public TweenScale initAnim;

    protected override void Start()
    {
        base.Start();
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // Play the init scale anim of the banner
        initAnim.PlayForward();
        
    }

    public override void OnDisable()
    {
        base.OnDisable();

        // Reset the scale anim to orig state
        initAnim.ResetToBeginning();


    }



}
