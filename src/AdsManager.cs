/*
 * Wraps the Tapdaq SDK as one asset that the game loads and calls to show banners, interstitials,
 * videos and rewarded videos. InitializeAds attaches the SDK callbacks and starts the SDK on
 * mobile. When the SDK reports its config loaded, FetchAds requests each kind of ad, and later
 * availability and close events drive banner layout, a one-time video, audio pausing and
 * reloading. Each Show method first checks its has* switch on the asset, and all but the rewarded
 * one also check GameDataSingleton's AreAdsRemoved flag.
 */
using UnityEngine;
using Random = UnityEngine.Random;

[CreateAssetMenu(fileName = "AdsManager", menuName = "Managers/AdsManager", order = 1)]
public class AdsManager : ScriptableObject
{
    [System.Serializable]
    public class HeyzapID
    {
        public string name;
        public string id;
        public bool isEnabled;
    }

    [Header("HeyZap IDs")]
    public HeyzapID[] hzIds;

    // It only pops up one ad
    // Makes reviewers happy
    // Makes publisher not too greedy
    private bool firstAdShowed;

    #region Banner
        [Space(20)]
        public bool hasBanner;
        public bool resizeViewport;
        public Tapdaq.TDBannerPosition position;
        /// <summary>
        /// Set when ShowBanner displays the banner and cleared by HideBanner and InitializeAds, so
        /// a second ShowBanner does nothing while a banner is already up.
        /// </summary>
        bool isBannerOnScreen;
    #endregion

    #region Interstitial
        [Space(20)]
        public bool hasIntertitial;
    #endregion

    #region Video
        [Space(20)]
        public bool hasVideo;
    #endregion

    #region Incentivize
        [Space(20)]
        public bool hasIncentivize;
    #endregion

    // SINGLETON
    static AdsManager instance = null;

    private AdsManager()
    {
    }

    /// <summary>
    /// On first use it loads the asset named AdsManager from a Resources folder and caches it. If
    /// no such asset exists, a blank instance is created instead; its has* switches are all false,
    /// so every Show method returns at once.
    /// </summary>
    public static AdsManager GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load("AdsManager") as AdsManager;
                if (instance == null)
                {
                    instance = ScriptableObject.CreateInstance<AdsManager>();
                }
            }
            return instance;
        }
    }

    public void InitializeAds()
    {
		if (AppEventHandler.isiOSorAndroid)
		{
			// Handlers are attached before Init; FetchAds runs from OnTapdaqConfigLoaded, not from
			// here.
			Tapdaq.TDCallbacks.AdAvailable += OnAdAvailable;
			Tapdaq.TDCallbacks.AdNotAvailable += OnAdNotAvailable;
			Tapdaq.TDCallbacks.AdWillDisplay += OnAdDidDisplay;
			Tapdaq.TDCallbacks.AdClosed += OnAdClosed;
			Tapdaq.TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;
			Tapdaq.TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
            Tapdaq.AdManager.Init();
		}

		// Reset on every platform, including ones where the SDK is not started.
		this.isBannerOnScreen = false;
	}

	public void FetchAds()
	{
        // These fixed tags are the ones OnAdClosed reloads, and "video" is the tag OnAdAvailable
        // watches for.
        Tapdaq.AdManager.LoadInterstitial("bootup");
        Tapdaq.AdManager.LoadVideo("video");
        Tapdaq.AdManager.LoadRewardedVideo("rewarded");
		Tapdaq.AdManager.RequestBanner(Tapdaq.TDMBannerSize.Standard);
	}

	public void ShowBanner(string tag = "default")
	{
        if (!hasBanner)
            return;
        
        // Check if Ads are removed before playing it
		if (GameDataSingleton.GetInstance.AreAdsRemoved == 0 && !this.isBannerOnScreen && Tapdaq.AdManager.IsBannerReady())
		{
			Tapdaq.AdManager.ShowBanner (this.position);
			this.isBannerOnScreen = true;
        }
	}

    public void HideBanner()
    {
        Tapdaq.AdManager.HideBanner();
        this.isBannerOnScreen = false;
        // Passes an empty Rect in place of the 320 by 50 one that NeedViewportResize gives.
        if (this.resizeViewport)
            GamePlayScreen.GetInstance.ChangeCameraRect(new Rect());
    }

	/// <summary>
	/// Runs on banner availability: marks it loaded, and reserves a 320×50 area when resizing is on.
	/// </summary>
	public void NeedViewportResize()
	{
		GameDataSingleton.GetInstance.IsBannerLoaded = 1;
        if (this.resizeViewport)
        {
            Rect rect = new Rect(0, 0, 320, 50);

            // FINAL CALL
            GamePlayScreen.GetInstance.ChangeCameraRect(rect);
        }
			
	}

	public void ShowIncentivize(string tag)
	{
        if (!hasIncentivize)
            return;

		// Unlike the other Show methods, this one does not consult AreAdsRemoved. When nothing is
		// ready it starts a load for the same tag and asks the player to retry, so a later call
		// can succeed.
		if (Tapdaq.AdManager.IsRewardedVideoReady(tag))
		{
			Debug.Log ("SHOWING REWARDED");
			Tapdaq.AdManager.ShowRewardVideo (tag);
		}
		else
		{
            Tapdaq.AdManager.LoadRewardedVideo(tag);
			Debug.Log ("Rewarded NOT READY");
            AlleTro.Message.Create("No videos available", "We are currently out of videos to show you. Please try again later");
		}
	}

	public void ShowInterstitial(string tag = "default")
	{
        if (!hasIntertitial)
            return;
        
		// Check if Ads are removed before playing it
		if (GameDataSingleton.GetInstance.AreAdsRemoved == 0)
		{
			if (Tapdaq.AdManager.IsInterstitialReady(tag))
			{
				Debug.Log ("SHOWING Interstitial");
				Tapdaq.AdManager.ShowInterstitial (tag);
			}
			else
			{
				Debug.Log ("Interstitial NOT READY");
			}
		}

	}

	public void ShowVideo(string tag = "default")
	{
        if (!hasVideo)
            return;
        
		// Check if Ads are removed before playing it
		if (GameDataSingleton.GetInstance.AreAdsRemoved == 0)
		{
			if (Tapdaq.AdManager.IsVideoReady(tag))
			{
				Debug.Log ("SHOWING Video");
				Tapdaq.AdManager.ShowVideo (tag);
			}
			else
			{
                // A miss here queues a load for the requested tag, while ShowInterstitial only
                // logs on a miss.
                Tapdaq.AdManager.LoadVideo(tag);
				Debug.Log ("Video NOT READY");
			}
		}

	}


	private void OnTapdaqConfigLoaded ()
	{
        FetchAds();
	}

	private void OnAdAvailable(Tapdaq.TDAdEvent e)
	{
        // Banner availability always goes to NeedViewportResize. The first time a video tagged
        // "video" becomes available, it is passed to ShowVideo, which still applies hasVideo and
        // the ads-removed check. firstAdShowed is set either way, so with ads removed that first
        // chance is spent without an ad, and later video loads are not shown automatically.
        if (e.IsBannerEvent())
        {
            this.NeedViewportResize();
        }
        else if (e.IsVideoEvent() && e.tag == "video" && !this.firstAdShowed)
        {
            ShowVideo("video");
            this.firstAdShowed = true;
        }
    }

	private void OnAdNotAvailable(Tapdaq.TDAdEvent e)
	{
        Debug.Log("We are currently out of " + e.adType + " to show you. Please try again later.");
    }

	/// <summary>
	/// Hooked to AdWillDisplay, so audio pauses before a full-screen ad appears, but only when the
	/// player has not muted sound. OnAdClosed uses the same test to unpause, so a muted game never
	/// has AudioListener.pause changed here.
	/// </summary>
	private void OnAdDidDisplay(Tapdaq.TDAdEvent e)
	{
        if (e.IsInterstitialEvent() || e.IsVideoEvent() || e.IsRewardedVideoEvent())
        {
            if (!GameDataSingleton.GetInstance.audioManager.AudioMute)
                AudioListener.pause = true;
        }
	}

	private void OnAdClosed(Tapdaq.TDAdEvent e)
	{
		// Each closed kind is reloaded under its fixed FetchAds tag, not under the tag that was
		// shown.
		if (e.IsInterstitialEvent())
            Tapdaq.AdManager.LoadInterstitial("bootup");

		if (e.IsVideoEvent())
            Tapdaq.AdManager.LoadVideo("video");

		if (e.IsRewardedVideoEvent())
            Tapdaq.AdManager.LoadRewardedVideo("rewarded");
		
		if (e.IsInterstitialEvent() || e.IsVideoEvent() || e.IsRewardedVideoEvent())
		{
            if (!GameDataSingleton.GetInstance.audioManager.AudioMute)
                AudioListener.pause = false;
        }
	}

	private void OnRewardVideoValidated(Tapdaq.TDVideoReward videoReward)
    {
        // RewardValid is only logged; the ongrantfreecoins notification is posted on each
        // callback, whatever RewardValid holds.
        Debug.Log("The user earned " + videoReward.RewardAmount + " of " + videoReward.RewardName + "   tag=" + videoReward.Tag + " IsRewardValid " +
            videoReward.RewardValid + " CustomJson: " + videoReward.RewardJson);
        
        NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.ongrantfreecoins));
    }

}
