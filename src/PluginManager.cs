/*
 * Bridges the game to native ad, purchase, rating, share, analytics and permission plugins through
 * one persistent component. Each plugin wrapper is created lazily and given this GameObject's
 * name. The private string-taking handlers have no caller here; Unity delivers them as messages by
 * method name. Each handler parses a JSON message and re-raises it as a C# event. A small state
 * machine ties rewarded-ad requests, the ad-id 2722 fallback, the audio mute/restore and the
 * reward callbacks together, and a PlayerPrefs flag switches ads off for good once set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SimpleJSON;

/// <summary>
/// Singleton MonoBehaviour; the instance created first survives scene loads and any later copy
/// destroys itself in Awake.
/// </summary>
public class PluginManager : MonoBehaviour
{
    // IAP
    private bool m_isAdRemovedByIAP;
    /// <summary>
    /// PlayerPrefs key that holds 1 once ads have been removed; Awake reads it with a default of 0,
    /// so a missing key means ads are on.
    /// </summary>
    private const string keyForAdRemovedByIAP = "IsAdRemovedByIAP";

    /// <summary>
    /// Set only in Awake, so it stays null until a PluginManager component has woken.
    /// </summary>
    private static PluginManager m_instance;

    /// <summary>
    /// True for both Wi‑Fi/LAN and carrier data; only NotReachable counts as offline.
    /// </summary>
    public static bool netAvailable
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    /// <summary>
    /// Unity reports Wi‑Fi as ReachableViaLocalAreaNetwork, so this is false on carrier data.
    /// </summary>
    public static bool isWifi
    {
        get { return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork; }
    }

    /// <summary>
    /// Runs the singleton check first, so a duplicate is destroyed before it can start the banner
    /// coroutine or message the activity.
    /// </summary>
    void Awake()
    {
        if (m_instance)
        {
            Destroy(gameObject);
            return;
        }

        // The rename must happen before any plugin wrapper is created, because each wrapper is
        // handed gameObject.name and handler messages are then addressed to "[PluginManager]".
        name = "[PluginManager]";
        m_instance = this;
        DontDestroyOnLoad(gameObject);


        // Any stored value above 0 counts as removed; the field is read directly because the
        // property setter would also save and remove ads.
        m_isAdRemovedByIAP = PlayerPrefs.GetInt(keyForAdRemovedByIAP, 0) > 0;
        if (!IsAdRemovedByIAP)
        {
            StartCoroutine("CheckIfBannerCanShow");
        }
        // Also creates the ads wrapper early, so it exists before the native activity is told
        // Unity is ready.
        NotifyUnityIsReady();
    }

    // 通知 android unity is ready,防止android那边创建时机不对导致调用失败
    private void NotifyUnityIsReady()
    {
        // All failures, including running off Android where the Java class is absent, are caught
        // and only logged, so Awake always finishes.
        try
        {
            if (m_adsPlugin == null)
            {
                m_adsPlugin = new AdsManagerScript();
                m_adsPlugin.SetGameObjectName(gameObject.name);
            }

            AndroidJavaClass cls_LaunchActivity = new AndroidJavaClass("com.common.android.LaunchActivity");
            // Reads the static actInstance field of the launch activity and calls its unityIsReady
            // method.
            AndroidJavaObject obj_Activity = cls_LaunchActivity.GetStatic<AndroidJavaObject>("actInstance");
            obj_Activity.Call("unityIsReady");
        }
        catch (Exception)
        {
            Debug.Log("Something is wrong while atempt to notify unity is ready ");
        }
    }

    /// <summary>
    /// Polls every half second until the active scene's build index reaches showBannerSceneIdx,
    /// then shows ad id 2720. With the default index 1, a game sitting in scene 0 keeps waiting and
    /// shows nothing.
    /// </summary>
    private IEnumerator CheckIfBannerCanShow()
    {
        if (IsAdRemovedByIAP)
        {
            yield return null;
        }

        while (SceneManager.GetActiveScene().buildIndex < showBannerSceneIdx)
        {
            yield return new WaitForSeconds(0.5f);
        }
        // Ad id 2720 is also the first id RemoveAllAds removes.
        adsPlugin.ShowAd(2720);
    }
    /// <summary>
    /// One-way switch: only true is stored. Setting it persists 1, saves PlayerPrefs at once and
    /// removes all ads; setting false changes nothing.
    /// </summary>
    public bool IsAdRemovedByIAP
    {
        get { return m_isAdRemovedByIAP; }
        set
        {
            if (value)
            {
                m_isAdRemovedByIAP = value;
                PlayerPrefs.SetInt(keyForAdRemovedByIAP, 1);
                PlayerPrefs.Save();
                RemoveAllAds();
            }
            
        }
    }

    /// <summary>
    /// When no instance has woken yet, a new GameObject is built and AddComponent runs its Awake
    /// synchronously, so the returned component is already registered as m_instance.
    /// </summary>
    public static PluginManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject go = new GameObject("[PluginManager]");
                return go.AddComponent<PluginManager>();
            }
            return m_instance;
        }
    }
   

    /// **************************************
    /// moregame
    private MoreGameManagerScript m_moreGamePage;
    /// <summary>
    /// Created on first access and kept; unlike the other wrappers it is not given the GameObject
    /// name.
    /// </summary>
    public MoreGameManagerScript moreGame
    {
        get
        {
            if (m_moreGamePage == null)
            {
                m_moreGamePage = new MoreGameManagerScript();
            }
            return m_moreGamePage;
        }
    }

    /// <summary>
    /// Build index at which the banner may first appear; it is public, so the scene value set in
    /// the Inspector decides.
    /// </summary>
    public int showBannerSceneIdx = 1;

    /// **************************************
    /// newsblast
    private bool m_newsblastIsShow;
    private NewsBlastScript m_newsBlast;

    /// <summary>
    /// Reflects only the last native callback: true after NBViewDidShow, false after not-shown,
    /// cancel or OK.
    /// </summary>
    public bool newsblastIsShow
    {
        get { return m_newsblastIsShow; }
    }

    public NewsBlastScript newsBlast
    {
        get
        {
            if (m_newsBlast == null)
            {
                m_newsBlast = new NewsBlastScript();
                m_newsBlast.SetGameObjectNameForNB(gameObject.name);
            }
            return m_newsBlast;
        }
    }

    /// <summary>
    /// Message handlers from the native layer; like the other parameterless ones here they just
    /// flip the visibility flag.
    /// </summary>
    void NBViewDidShow()
    {
        m_newsblastIsShow = true;
    }

    void NBViewDidNotShow()
    {
        m_newsblastIsShow = false;
    }

    void NBViewDidClickCancel()
    {
        m_newsblastIsShow = false;
    }

    void viewDidClickOK()
    {
        m_newsblastIsShow = false;
    }

    /// **************************************
    /// rateAPP
    private bool m_isShowRate;
    private RateToolScript m_rateTool;
    public bool isShowRate
    {
        get { return m_isShowRate; }
    }

    public RateToolScript rateTool
    {
        get
        {
            if (m_rateTool == null)
            {
                m_rateTool = new RateToolScript();
                m_rateTool.SetGameObjectNameForRT(gameObject.name);
            }
            return m_rateTool;
        }
    }

    /// <summary>
    /// Goes through the static Instance rather than this, so it reaches the woken singleton's
    /// internal SDK wrapper.
    /// </summary>
    public void RateUs()
    {
        Instance.internalSDk.rateUs();
    }

    public bool HasRated()
    {
        return rateTool.HasRated();
    }

    /// <summary>
    /// The store product view callbacks drive isShowRate: true while the view is up, false once
    /// dismissed.
    /// </summary>
    void willShowStoreProductViewController()
    {
        m_isShowRate = true;
    }

    void dismissedStoreProductViewController()
    {
        m_isShowRate = false;
    }

    private InternalSDKManagerScript m_internalSDk;

    /// <summary>
    /// Shared by the rating, alert and fallback paths; all user-facing alerts in this class go
    /// through popAlertDialog here.
    /// </summary>
    public InternalSDKManagerScript internalSDk
    {
        get
        {
            if (m_internalSDk == null)
            {
                m_internalSDk = new InternalSDKManagerScript();
                m_internalSDk.setGameObjectNameForInternal(gameObject.name);
            }
            return m_internalSDk;
        }
    }

    /// **************************************
    /// ADS
    private AdsManagerScript m_adsPlugin;
    /// <summary>
    /// Same lazy wrapper NotifyUnityIsReady may already have created, so there is only ever one
    /// AdsManagerScript per manager.
    /// </summary>
    public AdsManagerScript adsPlugin
    {
        get
        {
            if (m_adsPlugin == null)
            {
                m_adsPlugin = new AdsManagerScript();
                m_adsPlugin.SetGameObjectName(gameObject.name);
            }
            return m_adsPlugin;
        }
    }

    public event Action<AdType> OnAdsLoadedHandler;
    public event Action<AdType> OnAdsFailedHandler;
    public event Action<AdType> OnAdsShowHandler;
    public event Action<AdType> OnAdsRemoveHandler;
    /// <summary>
    /// Reward arguments: reward type name, amount, and whether the ad was ended early.
    /// </summary>
    public event Action<string, int, bool> OnAdsRewardHandler;//string 方式类型 int 数量 bool 是否提前结束广告

    /// <summary>
    /// Reads the integer ad_type from the JSON and casts it to AdType; a handler exception is
    /// swallowed and logged so the native callback is not broken.
    /// </summary>
    private void OnAdsLoaded(string message)
    {
        Debug.Log("OnAdsLoaded: " + message);
        AdType typ = (AdType) JSON.Parse(message).AsObject["ad_type"].AsInt;

        try
        {
            if (OnAdsLoadedHandler != null)
            {
                OnAdsLoadedHandler(typ);
            }

        }
        catch
        {
            print("OnAdsLoadedHandler 处理有异常");
        }

    }

    /// <summary>
    /// Lifecycle of one reward request. None and Failed allow a new request; Rewarding means ad
    /// 2724 is playing; Crossing means ad 2722 is standing in for it.
    /// </summary>
    private enum RequestRewardAdStatus
    {
        RequestRewardAdStatusNone,
        RequestRewardAdStatusRewarding,
        RequestRewardAdStatusCrossing,
        RequestRewardAdStatusFailed
    }

    private RequestRewardAdStatus _requestingRewardAdStatus;

    /// <summary>
    /// Listener volume saved before a rewarded ad mutes audio, restored when that ad collapses or
    /// fails with a playback error.
    /// </summary>
    private float m_Vol;
    

    /// <summary>
    /// Returns true only if an ad actually started. Calls are throttled to one per second: the flag
    /// is cleared and RequestRewardBlock re-enables it one second later, so a quick second tap
    /// returns false.
    /// </summary>
    public bool ShowRewardAdOrShowCrossIfRewardNotReady()
    {
        if (!_isCanRequestingReward)
        {
            return false;
        }

        Invoke("RequestRewardBlock", 1);
        _isCanRequestingReward = false;
        
        // While a request is Rewarding or Crossing, further calls only log and return false until
        // a collapse, reward or failure resets the status.
        if (_requestingRewardAdStatus == RequestRewardAdStatus.RequestRewardAdStatusFailed ||
            _requestingRewardAdStatus == RequestRewardAdStatus.RequestRewardAdStatusNone)
        {
            // Ad 2724 is tried first; its success saves the volume and marks the request
            // Rewarding.
            if (adsPlugin.ShowAd(2724))//2724
            {
                m_Vol = AudioListener.volume;
                _requestingRewardAdStatus = RequestRewardAdStatus.RequestRewardAdStatusRewarding;
                print("RequestRewardAdStatusRewarding:" + _requestingRewardAdStatus);
                return true;
            }
            // If 2724 did not show, ad 2722 is tried; closing it later pays out a "RewardCross"
            // reward in OnAdsCollapsed.
            if (adsPlugin.ShowAd(2722))//2722
            {
                _requestingRewardAdStatus = RequestRewardAdStatus.RequestRewardAdStatusCrossing;
                print("RequestRewardAdStatusCrossing:" + _requestingRewardAdStatus);
                return true;
            }
            // Neither ad showed, so the user gets the connectivity alert and the status stays as
            // it was.
            internalSDk.popAlertDialog("Please check your internet & try later!");

        }
        else
        {
            print("多次调用ShowRewardAdOrShowCrossIfRewardNotReady");
        }
        return false;
    }

    void RequestRewardBlock()
    {
        _isCanRequestingReward = true;
    }
    private bool _isCanRequestingReward = true;

    /// <summary>
    /// Tracks per AdType whether it is on screen: set true on expand, false on collapse or a
    /// matched failure. Missing keys mean not shown.
    /// </summary>
    private Dictionary<AdType, Boolean> m_adsShowedKV = new Dictionary<AdType, Boolean>();

    /// <summary>
    /// True if any non-banner ad type is currently flagged as shown; an empty dictionary gives
    /// false.
    /// </summary>
    public bool CheckScreenAdIsShowed()
    {
        foreach (AdType item in m_adsShowedKV.Keys)
        {
            if (item != AdType.AdTypeBannerAds)
            {
                if (m_adsShowedKV[item] == true)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Guards the lookup with ContainsKey, so an ad type never reported returns false instead of
    /// throwing.
    /// </summary>
    public bool CheckAdIsShowed(AdType type)
    {
        if (m_adsShowedKV.ContainsKey(type) == true &&
            m_adsShowedKV[type] == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Two error strings get special handling before the generic handler fires. Other errors, or
    /// messages without error_msg, only raise OnAdsFailedHandler.
    /// </summary>
    private void OnAdsFailed(string message)
    {
        Debug.Log("OnAdsFailed: " + message);

        JSONClass result = JSON.Parse(message).AsObject;
        AdType typ = (AdType) result["ad_type"].AsInt;

        if (result.ContainKey("error_msg"))//error_msg
        {
            print("RequestRewardAdStatusCrossing_error_msg:" + _requestingRewardAdStatus);
            // A rewarded video that fails in playback restores the saved volume and falls back to
            // ad 2722. If that shows, the request becomes Crossing so its close still pays out.
            // Otherwise the alert is shown and the status stays Failed.
            if ((string)result["error_msg"] == "VIDEO_PLAYBACK_ERROR" && typ == AdType.AdTypeRewardedAds)
            {
                _requestingRewardAdStatus = RequestRewardAdStatus.RequestRewardAdStatusFailed;
                m_adsShowedKV[typ] = false;
                AudioListener.volume = m_Vol;
                if (adsPlugin.ShowAd(2722))
                {
                    _requestingRewardAdStatus = RequestRewardAdStatus.RequestRewardAdStatusCrossing;
                }
                else
                {
                    internalSDk.popAlertDialog("Please check your internet & try later!");
                }

            }
            else if ((string)result["error_msg"] == "INTERSTITIAL_SHOWING_ERROR" &&
                     typ == AdType.AdTypeInterstitialAds)
            {
                if (_requestingRewardAdStatus == RequestRewardAdStatus.RequestRewardAdStatusCrossing)
                {
                    internalSDk.popAlertDialog("Please check your internet & try later!");
                }
                _requestingRewardAdStatus = RequestRewardAdStatus.RequestRewardAdStatusFailed;
                m_adsShowedKV[typ] = false;
            }
        }

        try
        {
            if (OnAdsFailedHandler != null)
            {
                OnAdsFailedHandler(typ);
            }

        }
        catch
        {
            print("OnAdsFailedHandler 处理有异常");
        }

    }




    private void OnAdsCollapsed(string message)
    {
        Debug.Log("OnAdsCollapsed: " + message);

        AdType typ = (AdType)JSON.Parse(message).AsObject["ad_type"].AsInt;

        // A collapse always clears the shown flag, even for a type never marked shown.
        m_adsShowedKV[typ] = false;


        if (typ == AdType.AdTypeInterstitialAds)
        {
            // Example: reward call → 2724 not ready, 2722 shown → Crossing → this collapse sends
            // ("RewardCross", 1, false) → status None.
            if (_requestingRewardAdStatus == RequestRewardAdStatus.RequestRewardAdStatusCrossing)
            {
                try
                {
                    if (OnAdsRewardHandler != null)
                    {
                        OnAdsRewardHandler("RewardCross", 1, false);
                    }
                }
                catch
                {
                    print("OnAdsRewardHandler 处理中有异常");
                }
            }
            _requestingRewardAdStatus = RequestRewardAdStatus.RequestRewardAdStatusNone;
        }
        

        // Restores the volume saved on request or expand and ends the reward request.
        if (typ == AdType.AdTypeRewardedAds)
        {
            AudioListener.volume = m_Vol;
            _requestingRewardAdStatus = RequestRewardAdStatus.RequestRewardAdStatusNone;
        }

        try
        {
            if (OnAdsRemoveHandler != null)
            {
                OnAdsRemoveHandler(typ);
            }

        }
        catch
        {
            print("OnAdsRemoveHandler 处理有异常");
        }

    }

    /// <summary>
    /// Mutes audio for a rewarded ad only on its first expand; the shown-flag check keeps a
    /// repeated expand from overwriting m_Vol with 0.
    /// </summary>
    void OnAdsExpanded(string message)
    {
        AdType typ = (AdType)JSON.Parse(message).AsObject["ad_type"].AsInt;

        if (typ == AdType.AdTypeRewardedAds)
        {
            if (m_adsShowedKV.ContainsKey(typ) == false || m_adsShowedKV[typ] == false)
            {
                m_Vol = AudioListener.volume;
                AudioListener.volume = 0;
            }
        }
        // Set after the mute check, because that check reads the previous flag.
        m_adsShowedKV[typ] = true;

        try
        {
            if (OnAdsShowHandler != null)
            {
                OnAdsShowHandler(typ);
            }

        }
        catch
        {
            print("OnAdsShowHandler 处理有异常");
        }

    }

    void OnAdsClicked(string message)
    {
        print(JSON.Parse(message).AsObject["ad_type"].AsInt);
    }

    /// <summary>
    /// Any reward message ends the pending request, whatever its content.
    /// </summary>
    void OnRewarded(string message)
    {
        _requestingRewardAdStatus = RequestRewardAdStatus.RequestRewardAdStatusNone;

        JSONClass node = JSON.Parse(message).AsObject;

        string content = string.Empty;
        if (node.ContainKey("item_name"))
        {
            content += (string)node["item_name"] + "   ";
        }
        // Builds a log line such as "coins   5   0"; item_name is optional, amount and isskipped
        // are read either way.
        content += node["amount"].AsInt + "   ";
        content += node["isskipped"].AsInt;
        print(content);
        try
        {
            if (OnAdsRewardHandler != null)
            {
                // isskipped is turned into a bool by testing for a value above 0.
                OnAdsRewardHandler((string)node["item_name"], node["amount"].AsInt, node["isskipped"].AsInt > 0);
            }

        }
        catch
        {
            print("OnAdsRewardHandler 处理中有异常");
        }
    }
    
    /// <summary>
    /// Removes ad ids 2720, 2722, 2725 and 2724; called by the IsAdRemovedByIAP setter.
    /// </summary>
    public void RemoveAllAds()
    {
        adsPlugin.RemoveAd(2720);
        adsPlugin.RemoveAd(2722);
        adsPlugin.RemoveAd(2725);
        adsPlugin.RemoveAd(2724);

    }



    /// **************************************
    /// IAP
    public bool isIap
    {
        get { return m_isIap; }
    }
    /// <summary>
    /// Lazily built and bound to the GameObject name, like the other wrappers.
    /// </summary>
    private IAPScript m_iapPlugin;
    public IAPScript iapPlugin
    {
        get
        {
            if (m_iapPlugin == null)
            {
                m_iapPlugin = new IAPScript();
                m_iapPlugin.SetGameObjectNameForIAP(gameObject.name);
            }
            return m_iapPlugin;
        }
    }

    public event Action<string> OnPurchaseSuccessEvent;
    public event Action<string> OnPurchaseFailedEvent;
    public event Action<string> OnPurchaseCancelledEvent;

    /// <summary>
    /// The purchase and restore handlers pull product_id from the JSON and forward it to their
    /// event when one has a subscriber.
    /// </summary>
    private void OnPurchaseSuccess(string message)
    {
        string productId = (string)JSON.Parse(message).AsObject["product_id"];
        if (OnPurchaseSuccessEvent != null)
        {
            OnPurchaseSuccessEvent(productId);
        }
    }

    private void OnPurchaseFailed(string message)
    {
        string productId = (string)JSON.Parse(message).AsObject["product_id"];
        if (OnPurchaseFailedEvent != null)
        {
            OnPurchaseFailedEvent(productId);
        }
    }

    private void OnPurchaseCancelled(string message)
    {
        string productId = (string)JSON.Parse(message).AsObject["product_id"];
        if (OnPurchaseCancelledEvent != null)
        {
            OnPurchaseCancelledEvent(productId);
        }
    }

    public event Action<string> OnRestoreFailedEvent;
    public event Action<string[]> OnRestoreQuerySuccessEvent;//如果是无数据回传的值为null
    public event Action<string> OnRestoreSuccessEvent;
    public event Action<string> OnRestoreCancelledEvent;
    public event Action OnNoRestoreEvent;

    private void OnRestoreFailed(string message)
    {
        string productId = (string)JSON.Parse(message).AsObject["product_id"];
        if (OnRestoreFailedEvent != null)
        {
            OnRestoreFailedEvent(productId);
        }
    }

    /// <summary>
    /// An empty message means nothing was found: subscribers get null and a no-purchases alert.
    /// Otherwise the success alert appears before product_ids is read into a string array.
    /// </summary>
    private void OnRestoreQuerySuccess(string message)
    {
        if (string.IsNullOrEmpty(message))
        {
            if (OnRestoreQuerySuccessEvent != null)
            {
                OnRestoreQuerySuccessEvent(null);
            }
            internalSDk.popAlertDialog("We could not find any previous purchases. No purchases were restored.");
        }
        else
        {
            internalSDk.popAlertDialog("Restore successfully!");
            // Each array entry is cast to string in order; an empty product_ids array yields a
            // zero-length array, not null.
            JSONArray result = JSON.Parse(message).AsObject["product_ids"].AsArray;
            string[] ProductIds = new string[result.Count];
            for (var i = 0; i < result.Count; i++)
            {
                ProductIds[i] = (string)result[i];
            }
            if (OnRestoreQuerySuccessEvent != null)
            {
                OnRestoreQuerySuccessEvent(ProductIds);
            }
        }


    }

    private void OnRestoreSuccess(string message)
    {
        internalSDk.popAlertDialog("Restore successfully!");
        string productId = (string)JSON.Parse(message).AsObject["product_id"];
        if (OnRestoreSuccessEvent != null)
        {
            OnRestoreSuccessEvent(productId);
        }
    }

    private void OnRestoreCancelled(string message)
    {
        string productId = (string)JSON.Parse(message).AsObject["product_id"];
        if (OnRestoreCancelledEvent != null)
        {
            OnRestoreCancelledEvent(productId);
        }
    }

    private void OnNoRestore(string message)
    {
        internalSDk.popAlertDialog("No purchases were restored.");
        if (OnNoRestoreEvent != null)
        {
            OnNoRestoreEvent();
        }
    }
    



    public event Action OnStartIapEvent;
    public event Action OnEndIapEvent;
    public event Action OnProductsNotReadyEvent;

    private bool m_isIap;
    /// <summary>
    /// Cancelling a pending StopIap keeps isIap true when a new request starts within a second of
    /// the previous one ending.
    /// </summary>
    private void OnProductRequestBegin(string message)
    {
        if (OnStartIapEvent != null)
        {
            OnStartIapEvent();
        }
        CancelInvoke("StopIap");
        m_isIap = true;
    }
    private void OnProductRequestEnd(string message)
    {
        if (OnEndIapEvent != null)
        {
            OnEndIapEvent();
        }
        // isIap stays true for one second after the request ends, then StopIap clears it.
        Invoke("StopIap", 1);
        
    }

    void StopIap()
    {
        m_isIap = false;
    }

    void OnProductsNotReady(string message)
    {
        if (OnProductsNotReadyEvent != null)
        {
            OnProductsNotReadyEvent();
        }
    }
    

    

    /// **************************************
    /// -------------Custom Share-------------
    /// **************************************

    public event Action OnImageSaveSuccessed;
    public event Action OnImageSaveFailed;
    public event Action OnShareDidSuccessed;
    public event Action OnShareDidFailed;

    private ShareControllerScript m_sharePlugin;
    public ShareControllerScript sharePlugin
    {
        get
        {
            if (m_sharePlugin == null)
            {
                m_sharePlugin = new ShareControllerScript();
                m_sharePlugin.SetGameObjectNameForShare(gameObject.name);
            }
            return m_sharePlugin;
        }
    }
    /// <summary>
    /// The share and image-save handlers ignore the message and only raise their parameterless
    /// events.
    /// </summary>
    private void OnShareSuccessed(string message)
    {
        if (OnShareDidSuccessed != null)
        {
            OnShareDidSuccessed();
        }
    }

    private void OnShareFailed(string message)
    {
        if (OnShareDidFailed != null)
        {
            OnShareDidFailed();
        }
    }

    private void OnSaveImageSuccessed(string message)
    {
        if (OnImageSaveSuccessed != null)
        {
            OnImageSaveSuccessed();
        }
    }

    private void OnSaveImageFailed(string message)
    {
        if (OnImageSaveFailed != null)
        {
            OnImageSaveFailed();
        }
    }

    /// **************************************
    // Analytics
    private AnalyticsSDKScript m_analyticsPlugin;
    /// <summary>
    /// Created lazily and, unlike the other wrappers, never told the GameObject name.
    /// </summary>
    public AnalyticsSDKScript analyticsPlugin
    {
        get
        {
            if (m_analyticsPlugin == null)
            {
                m_analyticsPlugin = new AnalyticsSDKScript();
            }
            return m_analyticsPlugin;
        }
    }

    /// **************************************
    /// 权限与读写相关
    /// --------------runtime permissions----------------
    /// **************************************

    public System.Action<bool> OnPermissionAction;
    /// <summary>
    /// Passed the GameObject name so the grant and deny results come back as onPermissionGranted /
    /// onPermissionDenied messages.
    /// </summary>
    private RuntimePermissionScript m_permissiom;
    public RuntimePermissionScript permissiom
    {
        get
        {
            if (m_permissiom == null)
            {
                m_permissiom = new RuntimePermissionScript();
                m_permissiom.setGameObjectName(gameObject.name);
            }
            return m_permissiom;
        }
    }

    public void RequestPermission()
    {
        // Request code 100 and the flag value are passed through unchanged; the result handlers
        // ignore the returned code.
        permissiom.requestRuntimePermissions(100, 8388608L);

    }

    /// <summary>
    /// Both results go through the single OnPermissionAction delegate, true for granted and false
    /// for denied.
    /// </summary>
    void onPermissionGranted(string requestCode)
    {
        if (OnPermissionAction != null)
        {
            OnPermissionAction(true);
        }
    }

    void onPermissionDenied(string requestCode)
    {
        if (OnPermissionAction != null)
        {
            OnPermissionAction(false);
        }
    }

    /// <summary>
    /// Calls quitGame on the object returned by AndroidHelper.getObj().
    /// </summary>
    public void QuitGame()
    {
        AndroidHelper.getObj().Call("quitGame");
    }


}
