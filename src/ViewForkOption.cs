/*
 * A ViewForkManager checks these in order; the first that returns true redirects to its NextView.
 */
using UnityEngine;

public abstract class ViewForkOption : MonoBehaviour
{
    public ViewManager.ViewNames NextView;
    public abstract bool EvaluateFork();
}
