/*
 * Drives a two-tap surprise-box screen. The first tap or Space press hides the tap prompt, shows
 * the congratulation labels and fires the box animation. Once AnimHasFinished has been called, a
 * second tap resets the labels and flags and switches to the score view. Taps made while the
 * animation is still running are ignored.
 */
using UnityEngine;

public class SurpriseBoxInput : MonoBehaviour
{
    public Animator giftBoxanimator;
    public UILabel continueLabel;
    public UILabel tapLabel;
    public UILabel congratzLabel_00;
    public UILabel congratzLabel_01;
    private bool isTapped;
    private bool isAnimFinished;

    void Awake()
    {
        isTapped = false;
        isAnimFinished = false;
        continueLabel.enabled = false;
        tapLabel.enabled = true;
    }

    void Update()
    {
        if (!isTapped)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
            {
                isTapped = true;
                tapLabel.enabled = false;
                congratzLabel_00.enabled = true;
                congratzLabel_01.enabled = true;
                giftBoxanimator.SetTrigger("ActiveAnim");
            }
        }
        // The actual animation has finished
        else if (isAnimFinished)
        {
            // Waiting for touch input to return
            if ((Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)))
            {
                DisableView();
            }
        }
    }

    /// <summary>
    /// Called from outside this class; until it runs, the second tap does nothing.
    /// </summary>
    public void AnimHasFinished()
    {
        continueLabel.enabled = true;
        isAnimFinished = true;
    }

    /// <summary>
    /// Restores the label and flag state set in Awake so the screen starts over on its next visit,
    /// then asks ButtonsController for the score view.
    /// </summary>
    public void DisableView()
    {
        giftBoxanimator.SetTrigger("DisableAnim");
        congratzLabel_00.enabled = false;
        congratzLabel_01.enabled = false;
        isTapped = false;
        isAnimFinished = false;
        continueLabel.enabled = false;
        tapLabel.enabled = true;

        // Activate score view
        ButtonsController.SActiveView(ViewManager.ViewNames.score);
    }
}
