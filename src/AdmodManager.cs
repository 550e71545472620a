/*
 * Loads and shows Google Mobile Ads banner, interstitial and rewarded-video ads from one
 * persistent object reached through the static Instance property. Awake reads the no-ads purchase
 * flag, initializes the SDK, hooks the shared rewarded-video object's events and requests a
 * banner. Start then requests a rewarded video and an interstitial. The rewarded-video events keep
 * isLoadedVideo current for callers and pass reward and close notifications to MenuManager, which
 * credits chips and requests the next video.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;

public class AdmodManager : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(this);
		Instance = this;

        // Purchaser.ProcessPurchase writes 100 under this key when the no-ads product is bought;
        // any other stored value, including the default 0, leaves ads enabled.
        if (PlayerPrefs.GetInt(Contants.key_purchase_noads) == 100)
        {
            isNoAd = true;
        }

        string appId = androidAppid;

        // Initialize the Google Mobile Ads SDK.
        MobileAds.SetiOSAppPauseOnBackground(true);
		MobileAds.Initialize(appId);

		// RewardBasedVideoAd.Instance is one shared object, so the handlers below are attached
		// once here and serve every later load and show.
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;


        // Only the banner depends on this flag here; the interstitial requested in Start does not
        // check it.
        if (!isNoAd)
        {
            RequestBanner();
        }

    }

	// Use this for initialization
	void Start () {
        RequestRewardBasedVideo();

        RequestInterstitial();
    }

    // Update is called once per frame
    void Update () {

	}

    public static AdmodManager Instance { set; get; }

    public bool IsLoadedVideo
    {
        set
        {
            isLoadedVideo = value;
        }

        get
        {
            return isLoadedVideo;
        }
    }

    public void ClearAdmod()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }

    private InterstitialAd interstitial;

    /// <summary>
    /// Replaces the interstitial field with a new ad and starts loading it, and ShowInterstitial
    /// shows it only once the SDK reports it loaded. Unlike CreateAdRequest, this request also
    /// registers a test device.
    /// </summary>
    public void RequestInterstitial()
    {
        string adUnitId = androidUnitIds;

        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        interstitial.OnAdClosed += HandleOnAdClosedInterstitial;

        // Load an interstitial ad.
        AdRequest request = new AdRequest.Builder()
			.AddTestDevice("abc7818c515582d6c118799d64291743")
			.Build();

        interstitial.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public bool isInterstitialLoaded()
    {
        return interstitial.IsLoaded();
    }

    /// <summary>
    /// The next interstitial is requested before GameManager is notified, so a new ad is already
    /// loading when the game resumes.
    /// </summary>
    private void HandleOnAdClosedInterstitial(System.Object sender, EventArgs args)
    {
        RequestInterstitial();
        GameManager.Instance.closeAdInter();
    }

    public string androidAppid;
    public string androidbanner;
    public string androidUnitIds;
    public string androidVideo;

    private bool isLoadedVideo = false;

    public string iosAppid;
    public string iosBanner;
    public string iosUnitIds;
    public string iosVideo;

    private BannerView bannerView;

    //video reward
    private RewardBasedVideoAd rewardBasedVideo;
    
    private bool isNoAd = false;
    
    public void RequestBanner()
    {
        string adUnitId = androidbanner;

        // Clean up banner before reusing
        if (bannerView != null)
        {
            bannerView.Destroy();
        }

        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        // Load a banner ad.
        bannerView.LoadAd(this.CreateAdRequest());
    }

    private AdRequest CreateAdRequest()
    {
        AdRequest.Builder adBuilder = new AdRequest.Builder();

        return adBuilder.Build();
    }

	/// <summary>
	/// Clears isLoadedVideo before loading, so IsLoadedVideo reads false until
	/// HandleRewardBasedVideoLoaded fires. With no-ads bought it returns at once and the flag stays
	/// false, so MenuManager never offers the free-chip video.
	/// </summary>
	public void RequestRewardBasedVideo()
	{
        if (isNoAd) return;

        isLoadedVideo = false;
		
        string adUnitId = androidVideo;

		this.rewardBasedVideo.LoadAd(this.CreateAdRequest(), adUnitId);
	}

    public void ShowRewardBasedVideo()
    {
        if (isNoAd)
        {
            return;
        }

        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
        else
        {
            MonoBehaviour.print("Reward based video ad is not ready yet");
        }
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {

        this.isLoadedVideo = true;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        this.isLoadedVideo = false;
    }

    /// <summary>
    /// MenuManager credits chips on this event only if HandleRewardBasedVideoRewarded ran earlier
    /// for the same view.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MenuManager.Instance.onEventCloseVideoAd();
        this.isLoadedVideo = false;
    }

    /// <summary>
    /// Only marks the reward in MenuManager; the chips are added later, when the ad is closed.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        MenuManager.Instance.onEventRewardVideo();
        this.isLoadedVideo = false;
    }
}
