// Stand-in for the Tapdaq ad SDK (not available here). Ads are not rebuilt: Init reports its config
// loaded, a load makes that tag's ad ready at once and reports it available, and a show prints the
// ad, then reports it displayed and closed (a rewarded video also validated). Showing uses up the
// ad; a loaded banner stays loaded and is shown and hidden.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
	public enum TDBannerPosition { Top }

	public enum TDMBannerSize { Standard }

	public class TDAdEvent
	{
		public string adType;
		public string tag;

		public TDAdEvent(string adType, string tag) { this.adType = adType; this.tag = tag; }

		public bool IsBannerEvent() { return adType == "BANNER"; }
		public bool IsInterstitialEvent() { return adType == "INTERSTITIAL"; }
		public bool IsVideoEvent() { return adType == "VIDEO"; }
		public bool IsRewardedVideoEvent() { return adType == "REWARD_AD"; }
	}

	public class TDVideoReward
	{
		public string Tag { get; set; }
		public string RewardName { get; set; }
		public int RewardAmount { get; set; }
		public bool RewardValid { get; set; }
		public string RewardJson { get; set; }
	}

	public static class TDCallbacks
	{
		public static event Action TapdaqConfigLoaded;
		public static event Action<TDAdEvent> AdAvailable;
		// Every load succeeds here, so nothing is ever reported unavailable.
#pragma warning disable CS0067
		public static event Action<TDAdEvent> AdNotAvailable;
#pragma warning restore CS0067
		public static event Action<TDAdEvent> AdWillDisplay;
		public static event Action<TDAdEvent> AdClosed;
		public static event Action<TDVideoReward> RewardVideoValidated;

		internal static void RaiseConfigLoaded() { Raise(() => TapdaqConfigLoaded?.Invoke()); }
		internal static void RaiseAvailable(TDAdEvent e) { Raise(() => AdAvailable?.Invoke(e)); }
		internal static void RaiseWillDisplay(TDAdEvent e) { Raise(() => AdWillDisplay?.Invoke(e)); }
		internal static void RaiseClosed(TDAdEvent e) { Raise(() => AdClosed?.Invoke(e)); }
		internal static void RaiseRewardValidated(TDVideoReward r) { Raise(() => RewardVideoValidated?.Invoke(r)); }

		static readonly Queue<Action> pending = new Queue<Action>();
		static bool delivering;

		// Callbacks arrive one after another, as the SDK's do: one raised inside a callback waits
		// until that callback has returned.
		static void Raise(Action callback)
		{
			pending.Enqueue(callback);
			if (delivering)
				return;
			delivering = true;
			try
			{
				while (pending.Count > 0)
					pending.Dequeue()();
			}
			finally
			{
				delivering = false;
			}
		}
	}

	public static class AdManager
	{
		const string Banner = "BANNER", Interstitial = "INTERSTITIAL", Video = "VIDEO", Rewarded = "REWARD_AD";

		// Ready ads by "type/tag".
		static readonly HashSet<string> ready = new HashSet<string>();
		static bool bannerShown;

		public static void Init() { TDCallbacks.RaiseConfigLoaded(); }

		public static void LoadInterstitial(string tag) { Load(Interstitial, tag); }
		public static void LoadVideo(string tag) { Load(Video, tag); }
		public static void LoadRewardedVideo(string tag) { Load(Rewarded, tag); }
		public static void RequestBanner(TDMBannerSize size) { Load(Banner, "default"); }

		public static bool IsInterstitialReady(string tag) { return ready.Contains(Interstitial + "/" + tag); }
		public static bool IsVideoReady(string tag) { return ready.Contains(Video + "/" + tag); }
		public static bool IsRewardedVideoReady(string tag) { return ready.Contains(Rewarded + "/" + tag); }
		public static bool IsBannerReady() { return ready.Contains(Banner + "/default"); }

		public static void ShowInterstitial(string tag) { Show(Interstitial, tag, "interstitial"); }
		public static void ShowVideo(string tag) { Show(Video, tag, "video"); }
		public static void ShowRewardVideo(string tag) { Show(Rewarded, tag, "rewarded video"); }

		public static void ShowBanner(TDBannerPosition position)
		{
			bannerShown = true;
			Host.Print("ad: banner shown");
			TDCallbacks.RaiseWillDisplay(new TDAdEvent(Banner, "default"));
		}

		public static void HideBanner()
		{
			if (!bannerShown)
				return;
			bannerShown = false;
			Host.Print("ad: banner hidden");
		}

		static void Load(string type, string tag)
		{
			ready.Add(type + "/" + tag);
			TDCallbacks.RaiseAvailable(new TDAdEvent(type, tag));
		}

		static void Show(string type, string tag, string label)
		{
			// Showing uses the ad up: the next show of this tag needs a new load.
			ready.Remove(type + "/" + tag);
			TDAdEvent e = new TDAdEvent(type, tag);
			Host.Print("ad: " + label + " " + tag);
			TDCallbacks.RaiseWillDisplay(e);
			if (type == Rewarded)
				TDCallbacks.RaiseRewardValidated(new TDVideoReward { Tag = tag, RewardName = "reward", RewardAmount = 1, RewardValid = true, RewardJson = "{}" });
			TDCallbacks.RaiseClosed(e);
		}
	}
}
