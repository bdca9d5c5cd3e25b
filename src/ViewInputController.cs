using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Closes its view either on a tap that hits nothing or on the Escape/back key, depending on
/// useBackButton.
/// </summary>
[RequireComponent( typeof(View))]
public class ViewInputController : MonoBehaviour
{
    public AudioClip audioClip;
     
    /// <summary>
    /// Choose to:
    /// Execute anytouch of the screen to deactivate the view and go to default flow scene
    /// Assign a specific view (or banner) to activate
    /// </summary>
    public bool useDefaultView;
    public ViewManager.ViewNames nextView;
    public bool useBackButton;
    ViewManager.ViewNames viewDefaultFlow;
    Ray ray;

    void Start()
    {
        // Read in Start, so changing nextDefaultView afterwards has no effect here.
        viewDefaultFlow = GetComponent<View>().nextDefaultView;
    }

    void Update ()
    {
        if (!useBackButton)
        {
            if (Input.GetMouseButtonDown(0))
            {
                ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
                // For now, any touch change the view, dont do nothing on the button
                if (!Physics.Raycast(ray.origin, ray.direction * 10))
                {
                    ChangeView();
                }

            }
        }

        if (useBackButton)
        {
            // Checked on key release, so holding the key triggers only once.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                ChangeView();
            }
        }
    }

    void ChangeView()
    {
        GameDataSingleton.GetInstance.audioManager.Play(audioClip, Vector3.zero, false);
        if (useDefaultView)
        {
            ButtonsController.SActiveView(viewDefaultFlow);
        }
        else
        {
            ButtonsController.SActiveView(nextView);
        }
    }
}
