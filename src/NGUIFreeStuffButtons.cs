/*
 * Opens a link when the device has network access. It opens the app URI if a native bridge has
 * reported the package installed, and the web address otherwise. OnDestroy removes the bridge
 * handler so a destroyed object stops receiving the event.
 */
using UnityEngine;

public class NGUIFreeStuffButtons : MonoBehaviour {

	public string AndroidWebToOpen = string.Empty;
	public string IosWebToOpen = string.Empty;
	public string AndroidUriToOpen = string.Empty;
	public string IosUriToOpen = string.Empty;
	public string SchemeiOSToTest= string.Empty;
	public string SchemeAndroidToTest= string.Empty;
	bool isAppInstalled;
	
	void Start () {
		// The install listener is added only when an Android scheme is set, the platform that
		// OpenURL serves; otherwise isAppInstalled stays false.
		if (SchemeAndroidToTest != string.Empty)
		{
			AlleTro.Bridge.addEventListener("PACKAGE_INSTALLED");
			AlleTro.Bridge.OnPackageInstalled += checkPackageInstalled;
		}
	}

	void OnDestroy () {
		AlleTro.Bridge.OnPackageInstalled -= checkPackageInstalled;
	}

	public void OpenURL(){
		if(Application.internetReachability != NetworkReachability.NotReachable){
			Debug.Log("isAppInstalled: " + isAppInstalled);
			if(isAppInstalled){
				Application.OpenURL(AndroidUriToOpen);
			}else{
				Application.OpenURL(AndroidWebToOpen);
			}
		}
	}

	private void checkPackageInstalled(string packageId, bool result) {
		// Stores the latest result for whatever package id the bridge reports, without comparing
		// that id to the scheme.
		isAppInstalled = result;
	}
}
