using UnityEngine;

/// <summary>
/// Lets views and input scripts switch screens through static calls.
/// </summary>
[RequireComponent(typeof(ViewManager))]
public class ButtonsController : MonoBehaviour
{
    /// <summary>
    /// Static and assigned in Awake. The static calls reach only the most recently awakened
    /// ViewManager and fail before any Awake has run.
    /// </summary>
    static ViewManager viewManager;

    void Awake()
    {
        viewManager = GetComponent<ViewManager>();
    }

    public void ActivateView(ViewManager.ViewNames name)
    {
        viewManager.ActivateView(name);
    }

    public static void SActiveView(ViewManager.ViewNames name)
    {
        viewManager.ActivateView(name);
    }

    /// <summary>
    /// For now, this is a tweak just for shop and mainmenu banner team and character
    /// </summary>
    public void ActivateLastView()
    {
        viewManager.ActivateLastView();
    }

    public static void SActivateLastView()
    {
        viewManager.ActivateLastView();
    }
}
