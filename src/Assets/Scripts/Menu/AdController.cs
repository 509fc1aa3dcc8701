/*
 * Runs the ad SDK from one object that persists across scenes. Awake stores the instance and reads
 * the persisted no-ads flag, and Start initialises the SDK. After that, SDK callbacks drive
 * loading and showing. When the config loads, interstitial, video and banner ads are requested
 * only while noAds is 0, but the rewarded video is always requested. Showing a video mutes
 * AudioListener, and the close or reward callback restores the volume unless sound is off.
 */
using UnityEngine;

public class AdController : MonoBehaviour {
    
    public enum RewardedPlacementType
    {
        HEART = 0,
        COUNT
    };


    static AdController adController = null;

    /// <summary>
    /// 0 means ads are shown and 1 means no-ads was bought; it is read from PlayerPrefs in Awake
    /// and written by BoughtNoAds.
    /// </summary>
    public static int noAds = 0;

    private static RewardedPlacementType rewardedType;

    void Awake()
    {
        // The object survives scene loads, so the SDK subscriptions made in OnEnable stay live
        // after the menu scene changes.
        DontDestroyOnLoad(gameObject);

        adController = this;

        noAds = PlayerPrefs.GetInt("noAds", 0);
    }

    public static AdController Instance()
    {
        return adController;
    }

    void Start()
    {
        Tapdaq.AdManager.Init();
    }

    private void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so a disabled controller gets no
        // SDK events.
        Tapdaq.TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
        Tapdaq.TDCallbacks.AdAvailable += OnAdAvailable;
        Tapdaq.TDCallbacks.AdClosed += OnAdClosed;
        Tapdaq.TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;
    }

    private void OnDisable()
    {
        Tapdaq.TDCallbacks.TapdaqConfigLoaded -= OnTapdaqConfigLoaded;
        Tapdaq.TDCallbacks.AdAvailable -= OnAdAvailable;
        Tapdaq.TDCallbacks.AdClosed -= OnAdClosed;
        Tapdaq.TDCallbacks.RewardVideoValidated -= OnRewardVideoValidated;
    }

    private void OnTapdaqConfigLoaded()
    {
        if (noAds == 0)
        {
            Tapdaq.AdManager.LoadInterstitial("bootup");
            Tapdaq.AdManager.LoadVideo("video");
            Tapdaq.AdManager.RequestBanner(Tapdaq.TDMBannerSize.Standard);
        }
        Tapdaq.AdManager.LoadRewardedVideo("rewarded");
    }

    private void OnAdAvailable(Tapdaq.TDAdEvent e)
    {
        // The bootup interstitial is shown as soon as it becomes available, unless no-ads was
        // bought.
        if (e.adType == "INTERSTITIAL" && e.tag == "bootup")
        {
            if (noAds == 0)
            {
                Tapdaq.AdManager.ShowInterstitial("bootup");    
            }
        }

        if (e.adType == "BANNER")
        {
            // A banner that arrives while another menu is open stays loaded but hidden.
            if (GameController.curMenuType == MenuType.MAIN)
            {
                Tapdaq.AdManager.ShowBanner(Tapdaq.TDBannerPosition.Bottom);
            }
        }
    }

    private void OnAdClosed(Tapdaq.TDAdEvent e)
    {
        if (e.IsVideoEvent())
        {
            // immediately reload video
            Tapdaq.AdManager.LoadVideo("video");
        }


        // Volume was set to 0 when the ad started; it is restored only if the player has not
        // turned sound off.
        if (GameData.soundOff == 0)
        {
            AudioListener.volume = 1;
        }
    }

    private void OnRewardVideoValidated(Tapdaq.TDVideoReward videoReward)
    {
        if (GameData.soundOff == 0)
        {
            AudioListener.volume = 1;
        }
        // The rewarded video is reloaded at once so the next offer can have an ad ready.
        Tapdaq.AdManager.LoadRewardedVideo("rewarded");
        
        GameData.playerHealth = 5;

    }

    /// <summary>
    /// This instance wrapper lets a UI event on this component reach the static ShowVideo.
    /// </summary>
    public void ShowAVideo()
    {
        ShowVideo();
    }

    public static void ShowVideo()
    {
        if (noAds == 0)
        {
            // If the video is not ready, a load is requested and nothing is shown on this call.
            if (Tapdaq.AdManager.IsVideoReady("video"))
            {
                Tapdaq.AdManager.ShowVideo("video");
                AudioListener.volume = 0;
            }
            else
            {
                Tapdaq.AdManager.LoadVideo("video");
            }
        }        
    }

    public static bool IsRewardedLoaded()
    {
        
        // This only starts a load, so the check below reports readiness at the time of the call.
        if (!Tapdaq.AdManager.IsRewardedVideoReady("rewarded"))
        {
            Tapdaq.AdManager.LoadRewardedVideo("rewarded");
        }
        
        return Tapdaq.AdManager.IsRewardedVideoReady("rewarded");
    }

    public void ShowARewardedVideo()
    {
        ShowRewardedVideo(RewardedPlacementType.HEART);
    }

    public static bool ShowRewardedVideo(RewardedPlacementType type)
    {
        if (Tapdaq.AdManager.IsRewardedVideoReady("rewarded"))
        {
            Tapdaq.AdManager.ShowRewardVideo("rewarded");
            AudioListener.volume = 0;

            rewardedType = type;
        }
        else
        {
            Tapdaq.AdManager.LoadRewardedVideo("rewarded");
        }

        // The return value is readiness after the show or load request, not whether an ad was
        // shown.
        return Tapdaq.AdManager.IsRewardedVideoReady("rewarded");
    }


    public void BoughtNoAds()
    {
        noAds = 1;
        Debug.Log("\nBought NoAds\n");
        PlayerPrefs.SetInt("noAds", 1);
        PlayerPrefs.Save();

        Tapdaq.AdManager.HideBanner();
    }

    public void ShowBannerAd()
    {
        if (noAds == 1) {
            return;
        }

        // A banner that is not ready is requested instead; when it arrives, OnAdAvailable shows it
        // only on the main menu.
        if (Tapdaq.AdManager.IsBannerReady())
        {
            Tapdaq.AdManager.ShowBanner(Tapdaq.TDBannerPosition.Bottom);
        }
        else
        {
            Tapdaq.AdManager.RequestBanner(Tapdaq.TDMBannerSize.Standard);
        }
    }

    public void HideBannerAd()
    {
        Tapdaq.AdManager.HideBanner();
    }
}
