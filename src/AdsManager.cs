/*
 * Drives Tapdaq ads: it fills the menu and level cross-promo panels from native ads, paces
 * interstitial and video requests, and passes rewarded-video results to revive callbacks.
 * Cross-promo loads in a chain. The first CPLoaded call fetches the menu tile and, once its
 * texture arrives, requests the large image. The next CPLoaded call fills the level panel. For
 * full-screen ads, LoadAd waits, then RequestForAd starts a load, and ShowAd shows it and queues
 * the next load. Load state lives in the static fields of TapdaqEventListener, which this class
 * sets to LOADING when it starts a request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Tapdaq;
public class AdsManager : SingletonBase<AdsManager>
{
    /// <summary>
    /// Counts RequestForAd calls since the last reset. With displayAdAfterLvl at 1, every call
    /// reaches the limit and resets it to 0.
    /// </summary>
    private int localCount = 0;
    /// <summary>
    /// Counts started full-screen loads. Every third one (3, 6, 9) is a video and the rest are
    /// interstitials. ShowAd uses the same modulo, so the value must not change between a load and
    /// its show.
    /// </summary>
    private int adsCount = 0;
    public bool isIgnoreAds;

    public Image menuCPImage;

    public Image LevelCPLargeImg;
    public Image LevelCPIcon;

    public Text cpAppTitle;
    public Text cpAppDescription;

    public GameObject LevelCPGameobject;
    public GameObject menuCPGameobject;

    Sprite nativeAdSprite = null;
    TDNativeAd menuCPAd;
    TDNativeAd levelCPAd;
    bool isLevelCPLoaded = false;
    bool isMenuCPLoaded = false;
    int displayAdAfterLvl = 1;
    DateTime pauseTime = DateTime.Now;
    /// <summary>
    /// Seconds the app must be out of focus before ShowAd runs on return. It is reset to 20 on
    /// every focus change.
    /// </summary>
    int timeLimit = 20;

    public bool CanShowMenuCP;
    public string InterstitialTag = "fullscreen-ad";
    public string VideoTag = "video-ad";
    public string RewardedVideoTag = "rewarded-video";
    public string CPTag = "cross-promo";

    //---- Revive Start ----
    GameObject obj;
    /// <summary>
    /// Method names that ReviveSuccess sends to obj with SendMessage.
    /// </summary>
    string callbackSuccess = string.Empty, callbackFailure = string.Empty;
    bool isRevive;
    //---- Revive End ----

    // Use this for initialization
    void Start ()
    {
        // Keeps the object across scene loads, so counters, loaded flags and a pending revive
        // survive scene changes.
        DontDestroyOnLoad(this);

        AdManager.Init();
    }

    public void SdkLoaded()
    {
        LoadMenuCP();
    }

    void LoadMenuCP()
    {
        AdManager.LoadNativeAdvertForTag(CPTag, TDNativeAdType.MenuTile);
    }

    public void LoadLevelCP()
    {
        AdManager.LoadNativeAdvertForTag(CPTag, TDNativeAdType.LargeImage);
    }

    public void CPLoaded()
    {
        // The menu tile is loaded first, so this flag tells which native ad the current call
        // refers to.
        if (isMenuCPLoaded)
        {
            levelCPAd = AdManager.GetNativeAd(TDNativeAdType.LargeImage, CPTag);
            levelCPAd.LoadTexture((TDNativeAd obj) =>
            {
                if (levelCPAd != null)
                {


                    // Builds the sprite from the whole texture with a centred pivot.
                    nativeAdSprite = Sprite.Create(levelCPAd.texture, new Rect(0, 0, levelCPAd.texture.width, levelCPAd.texture.height), Vector2.one * .5f);
                    LevelCPLargeImg.sprite = nativeAdSprite;
                    cpAppTitle.text = levelCPAd.appName;
                    cpAppDescription.text = levelCPAd.description;
                    isLevelCPLoaded = true;
                }
            });
        }
        else
        {

            menuCPAd = AdManager.GetNativeAd(TDNativeAdType.MenuTile, CPTag);
            menuCPAd.LoadTexture((TDNativeAd obj) =>
            {
                if (menuCPAd != null)
                {
                    nativeAdSprite = Sprite.Create(menuCPAd.texture, new Rect(0, 0, menuCPAd.texture.width, menuCPAd.texture.height), Vector2.one * .5f);
                    menuCPImage.sprite = nativeAdSprite;
                    // The level panel reuses the menu tile texture as its icon.
                    LevelCPIcon.sprite = nativeAdSprite;
                    isMenuCPLoaded = true;
                    // The tile only appears if the current menu state allows it. The level ad is
                    // requested only after the menu ad is ready.
                    DisplayMenuCP(CanShowMenuCP);
                    LoadLevelCP();
                }
            });

        }
    }

    public void UpdateMenuCPState(MenusManager.GameStates _state)
    {
        if (_state == MenusManager.GameStates.MainMenu || _state == MenusManager.GameStates.VehicleSelecionMenu || _state == MenusManager.GameStates.LevelSelectionMenu)
        {
            CanShowMenuCP = true;
        }
        else
        {
            CanShowMenuCP = false;
        }

        DisplayMenuCP(CanShowMenuCP);
    }

    public void DisplayMenuCP(bool status)
    {
        // Calls made before the texture arrives leave the panel as it is.
        if (isMenuCPLoaded)
        {
            menuCPGameobject.SetActive(status);

        }
    }

    public void DisplayLevelCP(bool status)
    {
        if (isLevelCPLoaded)
        {
            LevelCPGameobject.SetActive(status);

        }
    }

    public void HideCP()
    {
        LevelCPGameobject.SetActive(false);
    }

    public void OnClickInstallNow()
    {
        LevelCPGameobject.SetActive(false);
        menuCPGameobject.SetActive(false);
        // Clearing both flags makes later Display calls do nothing until the ads load again.
        isLevelCPLoaded = false;
        isMenuCPLoaded = false;
        AdManager.SendNativeClick(levelCPAd);
    }

    public void LoadAd()
    {
        StartCoroutine(LoadAdwithDelay(0));
    }

    public void DisplayAd()
    {
        ShowAd();
    }

    IEnumerator LoadAdwithDelay(float delay = 0)
    {
        yield return new WaitForSeconds(.5f + delay);
        RequestForAd();
    }

    public void InterstitialFailedToLoad()
    {
        // Retries only if the state is still FAILED. The wait is 0.5 + 10 = 10.5 seconds.
        if (TapdaqEventListener.INTERSTITIAL_AD_STATE == TapdaqEventListener.INTERSTITIAL_STATES.FAILED)
        {
            StartCoroutine(LoadAdwithDelay(10));
        }
    }
    void RequestForAd()
    {
        localCount++;
        if (localCount == displayAdAfterLvl && isIgnoreAds == false)
        {
            // Skips the request while an ad is already loaded or loading, so no duplicate load
            // starts.
            if (TapdaqEventListener.INTERSTITIAL_AD_STATE != TapdaqEventListener.INTERSTITIAL_STATES.LOADED &&
                TapdaqEventListener.INTERSTITIAL_AD_STATE != TapdaqEventListener.INTERSTITIAL_STATES.LOADING)
            {
                adsCount++;
                if (adsCount % 3 == 0)
                {
                    AdManager.LoadVideoWithTag(VideoTag);  
                }
                else
                {
                    AdManager.LoadInterstitial(InterstitialTag);
                }
                TapdaqEventListener.INTERSTITIAL_AD_STATE = TapdaqEventListener.INTERSTITIAL_STATES.LOADING;
            }
            // Reset even when the load was skipped, so counting starts over.
            localCount = 0;
        }
    }

    void ShowAd()
    {
        
        if (TapdaqEventListener.INTERSTITIAL_AD_STATE == TapdaqEventListener.INTERSTITIAL_STATES.LOADED)
        {
            if(adsCount%3 == 0)
            {
                AdManager.ShowVideo(VideoTag);
            }
            else
            {
                AdManager.ShowInterstitial(InterstitialTag);
            }
            // Queues the next load right after a show.
            LoadAd();
        }
    }

    void RequestRewardedVideo()
    {
        if (TapdaqEventListener.REWARDED_VIDEO_STATE != TapdaqEventListener.REWARDED_VIDEO_STATES.LOADED &&
            TapdaqEventListener.REWARDED_VIDEO_STATE != TapdaqEventListener.REWARDED_VIDEO_STATES.LOADING)
        {
            AdManager.LoadRewardedVideoWithTag(RewardedVideoTag);
            TapdaqEventListener.REWARDED_VIDEO_STATE = TapdaqEventListener.REWARDED_VIDEO_STATES.LOADING;
        }
    }
    public void ShowRewardedVideo()
    {
        // Only a pending revive may show the rewarded video.
        if (!isRevive)
            return;

        if (TapdaqEventListener.REWARDED_VIDEO_STATE == TapdaqEventListener.REWARDED_VIDEO_STATES.LOADED)
        {
            AdManager.ShowRewardVideo(RewardedVideoTag);
        }
        else
        {
            // If the video is not ready, this only requests it. The revive stays pending until the
            // video is shown or fails.
            RequestRewardedVideo();
        }

    }
    public void RewardedVideoShown()
    {
        if (isRevive)
            ReviveSuccess(true);
    }
    public void RewardedVideoFailed()
    {
        if (isRevive)
            ReviveSuccess(false);
    }

    public void RequestRevive( GameObject _obj, string _callbackSuccess, string _callbackFailure)
    {
        obj = _obj;
        callbackSuccess = _callbackSuccess;
        callbackFailure = _callbackFailure;
        // Guards RewardedVideoShown and RewardedVideoFailed, so only a requested revive gets a
        // callback.
        isRevive = true;
        ShowRewardedVideo();
    }

    public void ReviveSuccess(bool status)
    {
        // Cleared before the message is sent, so a repeated result event does not call back twice.
        isRevive = false;
        if (status)
            obj.SendMessage(callbackSuccess);
        else
            obj.SendMessage(callbackFailure);
    }



    private void OnApplicationFocus(bool focusStatus)
    {

        timeLimit = 20;

        if (focusStatus)
        {
            // Example: focus is lost at 12:00:00 and regained at 12:00:25. That is 25 seconds,
            // more than 20, so ShowAd runs, and it shows only if an ad is LOADED.
            if ((DateTime.Now - pauseTime).TotalSeconds > timeLimit)
            {
                ShowAd();
            }
        }
        else
        {
            pauseTime = DateTime.Now;
        }
    }
}
