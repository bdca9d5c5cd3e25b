using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Owns the list of screens and is the only place that switches the current screen.
/// </summary>
[RequireComponent(typeof(ButtonsController))]
public class ViewManager : MonoBehaviour
{
    /// <summary>
    /// WARM UP IS ALWAYS THE FIRST VIEW IN THIS ENUM
    /// </summary>
    public enum ViewNames
    {
        warmup,
        mainmenu,
        gameplay,
        shop,
        score,
        dropdown,
        crosspromo,
        surprisebox,
        scorebanner,
        beforesurprisebox,
        beforeshop,
        noads,
        coins,
        bottomButtons,
        total,
    };

    [Tooltip("La primera view que se activará si no hay warmup views")]
    public ViewNames firstView;

    [Tooltip("GameObjet que contiene todas las views")]
    public GameObject rootFolder;

    [HideInInspector]
    public List<View> warmupViews;

    [HideInInspector]
    public List<View> gameViews;

    /// <summary>
    /// Static, so CurrentView and LastView are shared across all instances.
    /// </summary>
    static View currentView;
    static View lastView;
    IntNotification OnViewChanged;

    void Awake()
    {
        OnViewChanged = new IntNotification(NotificationTypes.onviewchanged, 0);
    }

    void Start()
    {
        // get all the views and assign indexes
        ConfigureViews();
        // get warm up views
        GetWarmUpViews();
        // if there are warmup views, activate those first
        if (warmupViews.Count > 0)
        {
            // The first warmup is moved into gameViews so ActivateView can find it. The rest wait
            // in the queue.
            gameViews.Add(warmupViews[0]);
            warmupViews.RemoveAt(0);
            // Active warm up views
            ActivateView(ViewNames.warmup);
        }
        else
        {
            ActivateView(firstView);
        }
    }

    void ConfigureViews()
    {
        // put all views in a list
        foreach (Transform child in rootFolder.transform)
        {
            View view = child.GetComponent<View>();
            // Only children marked inGame are managed. Their list position becomes their ID.
            if(view && view.inGame)
            {
                gameViews.Add(view);
            }
        }
        // give indexes to runtime views
        for(int i = 0; i < gameViews.Count; i++)
        {
            if(gameViews[i].inGame)
            {
                gameViews[i].ID = i;
                // Every view starts hidden until the first ActivateView.
                gameViews[i].Active = false;
            }
        }
    }

    void GetWarmUpViews()
    {
        // find. remove, and put in another list all warmup views
        for(int i = 0; i < gameViews.Count; i++)
        {
            if(gameViews[i].viewName == ViewNames.warmup)
            {
                // Check if this warmup only appears the first time
                if (gameViews[i].GetComponent<WarmUpView>().onlyFirstTime &&
                    GameDataSingleton.GetInstance.TotalGamesPlayed > 0)
                {
                    gameViews[i].Active = false;
                }
                else
                {
                    // Add to warm up views
                    warmupViews.Add(gameViews[i]);
                }

                // Remove from game view (warmup)
                gameViews.RemoveAt(i);
                // Steps back after RemoveAt so the element that shifted into slot i is not
                // skipped.
                i--;
            }
        }
    }

    // Activate the view
    public void ActivateView(ViewManager.ViewNames name)
    {
        bool viewInList = false;
        int viewIndex = 0;

        // Forks run only once a view is current, so the very first activation is never redirected.
        if (currentView != null)
        {
            // Check if there is any fork view
            CheckIfNextViewNeedsFork(ref name);
        }

        // loop through: find view and index
        for(int i = 0; i < gameViews.Count; i++)
        {
            if(gameViews[i].viewName == name)
            {
                viewInList = true;
                viewIndex = i;
                break;
            }
        }

        if (viewInList == false)
        {
            // If the view that we want to active is not in the list of views, just keep the same active
            // (the first view of the list when none is active yet)
            if (currentView == null)
                currentView = gameViews[viewIndex];
            currentView.Active = true;
        }
        else
        {
            // deactivate current view: first check if it is null
            if (currentView != null)
            {
                currentView.Active = false;
            }
            // set last and current views
            lastView = currentView;
            currentView = gameViews[viewIndex];

            currentView.Active = true;
        }

        // notify changes of views
        OnViewChanged.varInt = (int)currentView.viewName;
        NotificationCenter.defaultCenter.postNotification(OnViewChanged);
    }

    /// <summary>
    /// Replaces the warmup that just showed with the next queued one, which lets
    /// ActivateView(warmup) walk through them in order.
    /// </summary>
    public void ChangeWarmUpView()
    {
        if (currentView != null)
        {
            // Remove the warmup view if that is the case
            if (currentView.viewName == ViewNames.warmup)
            {
                gameViews.Remove(currentView);
            }
        }

        // if there are warmup views, activate those first
        if (warmupViews.Count > 0)
        {
            gameViews.Add(warmupViews[0]);
            warmupViews.RemoveAt(0);
        }
    }

    void CheckIfNextViewNeedsFork(ref ViewNames newViewName)
    {
        // If there are more options
        ViewForkManager viewFork = currentView.GetComponent<ViewForkManager>();

        if (viewFork != null)
        {
            // Get the new value to view
            viewFork.EvaluateForkOptions(ref newViewName);
        }
        // Otherwise, there are just a way to reach certain view
        
    }

    public static View LastView
    {
        get { return lastView; }
    }

    public static View CurrentView
    {
        get { return currentView; }
    }

    public void ActivateLastView()
    {
        // lastView is set only after a second view has been activated.
        ActivateView(lastView.viewName);
    }
}
