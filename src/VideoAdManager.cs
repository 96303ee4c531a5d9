/*
 * Plays a video ad through Unity Ads when one is ready, otherwise through Vungle, and reports its
 * start and end through callbacks from the caller. PlayVideoAd stores those callbacks in fields
 * that the play methods and the Vungle viewed event read later. Init must run first to register
 * the Vungle handlers and start both ad networks.
 */
using UnityEngine;
using UnityEngine.Advertisements; //Unity ads

public class VideoAdManager : MonoBehaviour
{
    public delegate void OnVungleCachedAdAvailableDelegate();
    public OnVungleCachedAdAvailableDelegate OnVungleCachedAdAvailableFunc;
    public delegate void BeforeVideoAdViewedDelegate();
    public BeforeVideoAdViewedDelegate BeforeVideoAdViewedFunc;
    public delegate void AfterVideoAdViewedDelegate();
    public AfterVideoAdViewedDelegate AfterVideoAdViewedFunc;
    private static VideoAdManager _instance;

    /// <summary>
    /// Guards Init so the ad networks are initialised and the Vungle handlers subscribed only once;
    /// a second subscription would fire each callback twice.
    /// </summary>
    private bool isInit = false;

    public string vungleAndroidAppId;
    public string vungleIosAppId;

    public string unityAdsAndroidAdId;
    public string unityAdsIosAdId;

    void Awake()
    {
        if (_instance == null)
        {
            //If I am the first instance, make me the Singleton
            _instance = this;
            DontDestroyOnLoad(this);
        }
    }

    public void Init()
    {
        if (!isInit)
        {
            isInit = true;
            Vungle.init(vungleAndroidAppId, vungleIosAppId, string.Empty);
            Debug.Log("INITTTT VUNGLE");

            // Register to receive callback events
            Vungle.onCachedAdAvailableEvent += OnVungleCachedAdAvailable;
            Vungle.onAdViewedEvent += OnVungleAdViewed;

            string adId = string.Empty;
#if UNITY_IOS
            adId = unityAdsIosAdId;
#else
            adId = unityAdsAndroidAdId;
#endif

            Advertisement.Initialize(adId, false);
        }
    }

    public static VideoAdManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<VideoAdManager>();
                if (_instance != null)
                    DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public bool IsVungleAdAvailable()
    {
        return Vungle.isAdvertAvailable();
    }

    void PlayVungleAd(string userId)
    {
        bool incentivized = false;
        string vungleUserId = string.Empty;
        int orientation = 6;

        Vungle.playAd(incentivized, vungleUserId, orientation);
        if (BeforeVideoAdViewedFunc != null)
        {
            BeforeVideoAdViewedFunc();
        }
    }

    void OnVungleCachedAdAvailable()
    {
        if (OnVungleCachedAdAvailableFunc != null)
        {
            OnVungleCachedAdAvailableFunc();
        }
    }

    /// <summary>
    /// Relays every viewed event from Vungle to AfterVideoAdViewedFunc without consulting watched
    /// or length.
    /// </summary>
    void OnVungleAdViewed(double watched, double length)
    {
        if (AfterVideoAdViewedFunc != null)
        {
            AfterVideoAdViewedFunc();
        }
    }

    public bool IsUnityAdAvailable()
    {
        return Advertisement.IsReady("defaultVideoAndPictureZone");
    }

    /// <summary>
    /// Calls BeforeVideoAdViewedFunc before the ad is shown. AfterVideoAdViewedFunc runs only when
    /// Unity Ads reports the result Finished, so a skipped or failed ad gets no after-callback.
    /// </summary>
    void PlayUnityAd(string userId)
    {
        ShowOptions options = new ShowOptions
        {
            pause = false,
            resultCallback = result =>
            {
                if (result.ToString() == ShowResult.Finished.ToString() && AfterVideoAdViewedFunc != null)
                {
                    AfterVideoAdViewedFunc();
                }
            }
        };


        if (BeforeVideoAdViewedFunc != null)
        {
            BeforeVideoAdViewedFunc();
        }
        Advertisement.Show("defaultVideoAndPictureZone", options);
    }

    /// <summary>
    /// Overwrites the stored callbacks, so a call made while an ad is still running replaces the
    /// callbacks that ad will fire. Unity Ads wins when both are ready; if neither is, nothing
    /// plays and neither callback runs.
    /// </summary>
    public void PlayVideoAd(string userId, BeforeVideoAdViewedDelegate BeforeVideoAdViewedFunc, AfterVideoAdViewedDelegate AfterVideoAdViewedFunc)
    {
        this.BeforeVideoAdViewedFunc = BeforeVideoAdViewedFunc;
        this.AfterVideoAdViewedFunc = AfterVideoAdViewedFunc;

        Debug.Log("vungle: " + IsVungleAdAvailable() + " unity:" + IsUnityAdAvailable());

        if (IsUnityAdAvailable())
        {
            PlayUnityAd(userId);
        }
        else if (IsVungleAdAvailable())
        {
            PlayVungleAd(userId);
        }
    }
}
