using UnityEngine;

/// <summary>
/// Optional redirects, attached to the view being left, that can swap the view that was requested.
/// </summary>
[RequireComponent( typeof(View))]
public class ViewForkManager : MonoBehaviour
{
    public ViewForkOption[] differentForkOption;

    /// <summary>
    /// Evaluate the view forl any different views
    /// Change the new view in case it is necesary
    /// </summary>
    /// <param name="newViewName"></param>
    public void EvaluateForkOptions( ref ViewManager.ViewNames newViewName)
    {
        // Evaluate each option
        for (int i = 0; i < differentForkOption.Length; i++)
        {
            // Change the new viw
            if (differentForkOption[i].EvaluateFork())
            {
                newViewName = differentForkOption[i].NextView;
                break;
            }
        }
    }
}
