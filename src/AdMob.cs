/*
 * Loads and shows two full-screen Google Mobile Ads interstitials, a plain one and a video one,
 * and each is requested again whenever it is closed. Start fills in the ad unit IDs and requests
 * both ads. The show methods check IsLoaded before calling Show. The video path first looks up the
 * shared stage record and returns without showing anything when ad removal was bought. When the
 * video is not loaded, it requests a new one and falls back to the plain interstitial.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMob : MonoBehaviour
{
    private string adUnitId;

    private string adUnitID_Inter;
    private string adUnitID_Video;

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private InterstitialAd interstitial_video;

    private void Start()
    {
        // The IDs must be set before the requests below, because each request passes its ID into
        // the InterstitialAd constructor.
        adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        adUnitID_Inter = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        adUnitID_Video = "YOUR_VIDEO_AD_UNIT_ID";

        // CALL ANY ADS HERE
        RequestInterstitialAd();
        RequestInterstitialAd_Video();
    }

    public void DestroyAd()
    {
    }

    public void ShowInterstitialAd()
    {
        print("ShowInterstitialAd ()");

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            print("interstitial - show");
        }
        else
        {
            print("interstitial - not ready");
        }
    }

    // handles closing event to reshow ad when player closes.
    private void RequestInterstitialAd()
    {
        // A new InterstitialAd is built on every request, and the closed handler is attached to
        // that new instance, so the close-then-reload cycle carries on for each ad shown.
        interstitial = new InterstitialAd(adUnitID_Inter);

        interstitial.AdClosed += HandleInterstitialClosed;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed ()");

        // Requesting again on close keeps an ad loading for the next ShowInterstitialAd call,
        // since a shown interstitial is not reused.
        RequestInterstitialAd();
    }



    public void ShowInterstitialVideo()
    {
        // check if FULL version
        GameObject stageInfo = GameObject.Find("LoadStageInfo");
        StageInfo stageInfoScript = null;

        if (stageInfo == null)
        {
            print("**** NO LoadStageInfo GAME OBJECT FOUND!");
        }
        else
        {
            stageInfoScript = stageInfo.GetComponent<StageInfo>();

            if (stageInfoScript == null)
            {
                print("**** stageInfoScript NOT FOUND!");
            }
        }


        if(stageInfoScript.didRemoveAds())
        {
            // DO NOT SHOW ANY ADS, full version purchased
            print("~~ FULL VERSION ~~");
            return;
        }



        print("ShowInterstitialVideo ()");

        // IsLoaded is false while a request is still in flight, so a call made right after Start
        // or right after a close takes the fallback branch.
        if (interstitial_video.IsLoaded())
        {
            interstitial_video.Show();
            print("interstitial_video - show");
        }
        else
        {
            print("interstitial_video - not ready");

            // The new video request starts here, and the plain interstitial then shows only if it
            // is already loaded, so this call may show nothing while both load.
            RequestInterstitialAd_Video();
            ShowInterstitialAd();
        }
    }

    //  handles closing event to reshow ad when player closes.
    private void RequestInterstitialAd_Video()
    {
        interstitial_video = new InterstitialAd(adUnitID_Video);

        interstitial_video.AdClosed += HandleInterstitialClosed_Video;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial_video.LoadAd(request);
    }

    public void HandleInterstitialClosed_Video(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed_Video ()");

        RequestInterstitialAd_Video();
    }
}
