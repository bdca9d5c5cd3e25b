/*
 * Draws four debug buttons each frame that call the ads manager singleton to show an interstitial,
 * show a rewarded ad, show a banner, or hide the banner.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AdsGUI : MonoBehaviour
{

	void OnGUI()
	{
		if(GUI.Button(new Rect(50,50, 100, 100), "Int"))
		{
			AdsManager.GetInstance.ShowInterstitial("bootup");
		}

		if(GUI.Button(new Rect(150,50,100,100), "Inct"))
		{
			AdsManager.GetInstance.ShowIncentivize("rewarded");
		}

		if(GUI.Button(new Rect(50,150,100,100), "BN_ON"))
		{
			AdsManager.GetInstance.ShowBanner("default");
		}

		if(GUI.Button(new Rect(150,150,100,100), "BN_OFF"))
		{
			AdsManager.GetInstance.HideBanner();
		}		
	}
}
