/*
 * OpenShop opens this app's Play Store page through the bridge, using Application.identifier.
 * getAppInfo queries the iTunes lookup for the same bundle id and stores results[0].trackId in the
 * static appID. Any failure is logged only in debug builds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PMNiceJson;
using System;

public class RateUsManager : MonoBehaviour {

	public static void OpenShop ()
	{
		LabCave.Bridge.openUrl ("https://play.google.com/store/apps/details?id=" + Application.identifier);
	}
	/// <summary>
	/// appID stays 0 until getAppInfo parses a trackId.
	/// </summary>
	static int appID = 0;

	void Start () {
	}

	IEnumerator getAppInfo(){
		WWW www = new WWW ( "http://itunes.apple.com/lookup?bundleId=" + Application.identifier);
		yield return www;
		try
		{
			// A missing "results" key, an empty results array or bad JSON all end in the catch,
			// and appID keeps its previous value.
			bool hasResults = JsonNode.ParseJsonString (www.text).ContainsKey ("results");
			Debug.Log ("Json: " + www.text + " " + hasResults);
			var lookup = JsonNode.ParseJsonString (www.text);
			Debug.Log ("trackID: " + lookup ["results"][0]["trackId"].ToJsonPrettyPrintString());
			appID = (int) lookup ["results"][0]["trackId"];
			Debug.Log (appID);
		} catch ( Exception ex ) {
			if(Debug.isDebugBuild)
				Debug.LogWarning("Failed on UIRateUS. Reason: " + ex.Message);
		}
	}

}
