/*
 * Base for screens that show or hide themselves on the onviewchanged notification, whose integer
 * payload is a ViewNames value. A view stays active when the new name is its own or is listed in
 * compatibleViews; otherwise it is deactivated. Active toggles the GameObject together with its
 * flag.
 */
using UnityEngine;

public class View : MonoBehaviour
{
    [Header("Propiedades de View")]
    public ViewManager.ViewNames viewName;
    public bool inGame;
    bool active;
    int id;
    [Tooltip("Views con las que es compatible esta view. Si se activa una view que está en esta lista, esta view no se desactivará.")]
    [Space(20)]
    public ViewManager.ViewNames[] compatibleViews;
    [Header("La vista que se cargara por defecto al cerrar esta")]
    public ViewManager.ViewNames nextDefaultView;

    protected virtual void Awake()
    {
        // subscribe to view changes
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(OnViewChanged), NotificationTypes.onviewchanged);
    }

    protected virtual void Start()
    {

    }

    protected virtual void OnViewChanged(Notification note)
    {
        IntNotification viewNote = note as IntNotification;

        // If it is a compatible view, continue active
        for (int i = 0; i < compatibleViews.Length; i++)
        {
            // Compatibility is checked first, so a match here keeps this view shown even when
            // another view is the one being activated.
            if ((int)compatibleViews[i] == viewNote.varInt)
            {
                Active = true;
                return;
            }
        }


        if (viewNote.varInt == (int)viewName)
        {
            Active = true;
        }
        else
        {
            Active = false;
        }

    }

    public bool Active
    {
        get
        {
            return active;
        }
        set
        {
            active = value;
            // Deactivating the GameObject also fires OnDisable, which subclasses override.
            this.gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// ViewManager sets this to the view's index in gameViews, and WarmUpView compares IDs to find
    /// itself in that list.
    /// </summary>
    public int ID
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public virtual void OnDisable()
    {
    }


    public virtual void OnEnable()
    {
    }

}
