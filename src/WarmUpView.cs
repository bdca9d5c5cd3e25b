/*
 * Warm-up screen that reacts to view changes only while it is one of ViewManager's gameViews. In
 * that case it applies the base show/hide rule. At the end of the frame it then asks ViewManager
 * to swap in the next queued warm-up view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WarmUpView : View
{
    [Header("Solo se muestra la primera vez que arranca el juego")]
    public bool onlyFirstTime;
    private ViewManager viewManager;
    bool firstTimeEnabled;

    /// <summary>
    /// Skips base.Awake so that the listener is added only once, here.
    /// </summary>
    protected override void Awake()
    {
        // subscribe to view changes
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(OnViewChanged), NotificationTypes.onviewchanged);

        viewManager = FindObjectOfType<ViewManager>();
        firstTimeEnabled = true;
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }


    protected override void OnViewChanged(Notification note)
    {
        // Calculate new warmup view
        // Check if has the wamrup view as the current view
        List<View> views = viewManager.gameViews;

        for (int i = 0; i < views.Count; i++)
        {
            if (this.ID == views[i].ID)
            {
                base.OnViewChanged(note);
                StartCoroutine(ChangeWarmUpView());
                break;
            }
        }
    }

    IEnumerator ChangeWarmUpView()
    {
        // Defers the gameViews change to the end of the frame rather than making it while the
        // notification is still being handled.
        yield return new WaitForEndOfFrame();
        viewManager.ChangeWarmUpView();
    }
}
