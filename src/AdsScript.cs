using UnityEngine;
using System;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton that loads and shows interstitial and rewarded video ads. It survives scene loads, and
/// an open interstitial pauses the game through Time.timeScale.
/// </summary>
public class AdsScript : MonoBehaviour
{
    /// <summary>
    /// Only the first instance sets this. Later copies destroy themselves in Start.
    /// </summary>
    public static AdsScript instance;

    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    private int call = 1;

    private void Start()
    {
        // to never be deleted
        if (instance == null)
        {
            instance = this;
            // Keeps the loaded ads and their event handlers alive when scenes change.
            DontDestroyOnLoad(this.gameObject);

            // Initialize the Google Mobile Ads SDK.
            string appId = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
            MobileAds.Initialize(appId);

            // Both requests come after the SDK is initialized on the line above.
            RequestInterstitial();
            RequestRewardedVideo();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Each call destroys the current interstitial and builds a new one. It runs again after every
    /// close or failed load, so a new load is always pending.
    /// </summary>
    private void RequestInterstitial()
    {
        // Clean up interstitial ad before creating a new one.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        // A failed load leads straight to a new request from the handler.
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += HandleOnAdLeftApplication;

        // Load an interstitial ad.
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Called from Start, after a video closes and when none is loaded to show. The handlers are
    /// taken off before they are added, so the shared SDK instance holds each one once.
    /// </summary>
    private void RequestRewardedVideo()
    {
        if (interstitial != null)
        {
            rewardBasedVideo = null;
        }

        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

        // Get singleton reward based video ad reference.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);

        if (LogTextScript.instance)
        {
            LogTextScript.instance.ChangeText("RequestRewardedVideo");
        }
    }

    /// <summary>
    /// Shows a loaded interstitial once the stored counter plus one reaches call. The pref is only
    /// ever written as 0 or call, so with call at 1 every call qualifies.
    /// </summary>
    public void ShowAds()
    {
        if (!PlayerPrefs.HasKey("adsCall"))
        {
            // Define the value for this pref
            PlayerPrefs.SetInt("adsCall", 0);
        }

        int i = PlayerPrefs.GetInt("adsCall");
        i++; // We increment the value

        // May print the ads moment
        if (interstitial.IsLoaded() && i >= call)
        {
            // The overlay stays up until the replacement interstitial, requested on close, loads
            // or fails.
            ChangeLoadingStatus(true);
            interstitial.Show();
        }

        // We save a new tracker for the next ad
        if (i >= call)
        {
            // we reset the value to rull again
            i = 0;
        }

        PlayerPrefs.SetInt("adsCall", call);
    }

    /// <summary>
    /// Without a loaded rewarded video, requests one for the next call.
    /// </summary>
    public void ShowAdsVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            // Hidden again when the video opens, starts or fails to load.
            ChangeLoadingStatus(true);
            rewardBasedVideo.Show();
        }
        else
        {
            RequestRewardedVideo();
        }
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        ChangeLoadingStatus();
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        ChangeLoadingStatus();
        // Restores normal time in case a paused interstitial failed.
        Time.timeScale = 1;
        RequestInterstitial();
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        // Freezes gameplay while the interstitial covers the screen. Close or a failed load sets
        // it back to 1.
        Time.timeScale = 0;
        if (LogTextScript.instance)
        {
            LogTextScript.instance.ChangeText("HandleAdOpened event received");
        }
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        if (LogTextScript.instance)
        {
            LogTextScript.instance.ChangeText("HandleAdClosed event received");
        }
        Time.timeScale = 1;
        // Loads the next interstitial so one is ready for the following ShowAds.
        RequestInterstitial();
    }

    public void HandleOnAdLeftApplication(object sender, EventArgs args)
    {
        if (LogTextScript.instance)
        {
            LogTextScript.instance.ChangeText("HandleAdLeftApplication event received");
        }
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        if (LogTextScript.instance)
        {
            LogTextScript.instance.ChangeText("HandleRewardBasedVideoLoaded event received");
        }
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        ChangeLoadingStatus();
        if (LogTextScript.instance)
        {
            LogTextScript.instance.ChangeText(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
             + args.Message);
        }
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        ChangeLoadingStatus();
        if (LogTextScript.instance)
        {
            LogTextScript.instance.ChangeText("HandleRewardBasedVideoOpened event received");
        }
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        ChangeLoadingStatus();
        if (LogTextScript.instance)
        {
            LogTextScript.instance.ChangeText("HandleRewardBasedVideoStarted event received");
        }
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        if (LogTextScript.instance)
        {
            LogTextScript.instance.ChangeText("HandleRewardBasedVideoClosed event received");
        }
        // Loads the next rewarded video so one is ready for the following ShowAdsVideo.
        RequestRewardedVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (LogTextScript.instance)
        {
            LogTextScript.instance.ChangeText("HandleRewardBasedVideoRewarded event received");
        }

        // Without a TargetHealthScript in the scene, the reward unlocks nothing.
        if (TargetHealthScript.instance)
        {
            TargetHealthScript.instance.UnlockCastle();
        }
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        if (LogTextScript.instance)
        {
            LogTextScript.instance.ChangeText("HandleRewardBasedVideoLeftApplication event received");
        }
    }

    /// <summary>
    /// show true displays the loading overlay, false hides it. It never does either in the two
    /// named scenes.
    /// </summary>
    private void ChangeLoadingStatus(bool show = false)
    {
        if (LoadingScript.instance)
        {
            if (SceneManager.GetActiveScene().name != "Entrance RBO" && SceneManager.GetActiveScene().name != "Language Selector")
            {
                if (show)
                {
                    LoadingScript.instance.ShowLoading();
                }
                else
                {
                    LoadingScript.instance.HideLoading(this.ToString());
                }
            }
        }
    }
}
