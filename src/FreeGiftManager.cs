/*
 * Decides whether a free gift may be given by comparing the seconds since the stored
 * LastFreeGiftTime with the wait set for the current FreeGiftIndex. Awake registers this component
 * on GameDataSingleton so other code can reach it.
 */
using UnityEngine;
using System;
using System.Timers;

public class FreeGiftManager : MonoBehaviour {

	public int[] timeBetweenNextGift;

	void Awake(){
		GameDataSingleton.GetInstance.freeGiftManager = this;
	}

	public bool CanGiveAFreeGift(){
		var time_now = DateTime.Now.Ticks;
		long time_then;
		// If the stored string does not parse, time_then stays 0, so the elapsed time is counted
		// from tick zero and exceeds any wait.
		long.TryParse (GameDataSingleton.GetInstance.LastFreeGiftTime, out time_then); 

		var timeNow = new TimeSpan(time_now);
		var timeThen = new TimeSpan(time_then);
		var tSpan = timeNow.Subtract(timeThen);
		var elapsedSeconds = ((int) tSpan.TotalSeconds);
		// The clamp writes a valid index back into the saved data, for example 7 with three waits
		// becomes 2.
		GameDataSingleton.GetInstance.FreeGiftIndex = Mathf.Clamp (GameDataSingleton.GetInstance.FreeGiftIndex, 0, timeBetweenNextGift.Length - 1);
		// Index 0 always grants a gift. Example: a wait of 3600 and 3601 seconds elapsed gives
		// true, and the current ticks become the new LastFreeGiftTime.
		if (elapsedSeconds > timeBetweenNextGift [GameDataSingleton.GetInstance.FreeGiftIndex] || GameDataSingleton.GetInstance.FreeGiftIndex == 0) {
			GameDataSingleton.GetInstance.LastFreeGiftTime = time_now.ToString ();
			return true;
		} else {
			GameDataSingleton.GetInstance.SaveData ();
			return false;
		}
	}

}
