using UnityEngine;

/// <summary>
/// Fits every camera's viewport to the device safe area.
/// </summary>
public class CamController : MonoBehaviour
{
    void Start ()
    {
        Rect rect = Screen.safeArea;
        Debug.Log("SAFE AREA" + rect);
        ChangeCamerasRect(rect);
    }

    private void ChangeCamerasRect ( Rect rect)
    {
        // Find all the cameras of the current scene
        Camera[] cams = Camera.allCameras;
        // Create a new camera rect from the safe area
        Rect viewportRect = new Rect(rect.x / Screen.width, rect.y / Screen.height, rect.width / Screen.width, rect.height / Screen.height);
        // Change the viewport of the cameras
        for (int i = 0; i < cams.Length; i++)
        {
            // Only cameras that exist at Start are adjusted. Cameras created later keep their own
            // rect.
            cams[i].rect = viewportRect;
            // No Neccesary, just to check in the consola each one
            Debug.Log("Camera " + i + " " + cams[i].rect);
        }
    }
}
