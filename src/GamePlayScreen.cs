/*
 * Gives static access to the GamePlayScreen on the object named "GameplayCamera" and to its
 * Camera, and caches both on first use. ChangeCameraRect moves the bottom edge of both this
 * camera's viewport and Camera.main's.
 */
using UnityEngine;

public class GamePlayScreen : MonoBehaviour
{
	public ScreenBounds screenBounds;
	private static GamePlayScreen instance = null;
	private Camera gameplayCamera;

	GamePlayScreen() {}

	public static GamePlayScreen GetInstance {
		get{
			if (instance == null) {
				// The lookup by object name runs once, and later calls return the cached
				// component.
				instance = GameObject.Find("GameplayCamera").GetComponent<GamePlayScreen>();
			}
			return instance;
		}
	}

	public static Camera GetGameplayCamera(){
		if(GetInstance.gameplayCamera == null){
			GetInstance.gameplayCamera = GetInstance.GetComponent<Camera>();
		}
		return GetInstance.gameplayCamera;
	}
	public static void GetBounds (){
        Debug.Log("bounds...");
	}

	public void ChangeCameraRect(Rect newCameraRect){
		// Only when both width and height are zero or less do both cameras return to the
		// full-screen viewport.
		if(newCameraRect.width <= 0 && newCameraRect.height <= 0)
		{
			GetGameplayCamera().rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
			Camera.main.rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
		}
		else
		{
			// The rect height becomes a fraction of screen height; for example, 100 px on a 1920
			// px screen gives y of about 0.052, raising the viewport bottom by that much.
			float cameraY = (newCameraRect.height / Screen.height);
			GetGameplayCamera().rect = new Rect(0.0f, cameraY, 1.0f, 1.0f);
			Camera.main.rect = new Rect(0.0f, cameraY, 1.0f, 1.0f);
		}
	}
}
