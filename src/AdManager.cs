/*
 * Loads a top banner and an interstitial through the Google Mobile Ads plugin as soon as the
 * component starts. Both requests are built the same way: two test devices are added and
 * child-directed treatment is set. The interstitial is shown only after it has loaded. When the
 * player closes it, the close handler destroys that ad and requests a new one, so an ad stays
 * queued for the next show.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Marker attribute whose constructor takes a type and keeps nothing, so it adds no data to what it
/// tags.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}

public class AdManager : MonoBehaviour
{
    private static AdManager myAdmanager;
    public BannerView bannerView;
    private InterstitialAd interstitial;

    public static AdManager MyAdmanager
    {
        get { return AdManager.myAdmanager; }
        set { AdManager.myAdmanager = value; }
    }

    // Use this for initialization
    void Start()
    {
        this.RequestBanner();
        this.RequestInterstitial();
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void RequestBanner()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

        // Create a 320x50 banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR").TagForChildDirectedTreatment(true).AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    public void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR").TagForChildDirectedTreatment(true).AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        interstitial.LoadAd(request);

        // The handler is attached to each new InterstitialAd instance, so every reloaded ad still
        // triggers the destroy-and-reload cycle when it closes.
        this.interstitial.OnAdClosed += HandleOnAdClosed;
    }

    public void ShowInterstialAd()
    {
        // A show request made before loading finishes is dropped, not queued.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
            print("Intertial Ad");
        }
    }

    public void DestroyAd()
    {
        this.interstitial.Destroy();
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
    }

    //called if the add is closed
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        // An interstitial is shown once, so the closed one is released before a fresh one is
        // requested for the next show.
        this.interstitial.Destroy();
        RequestInterstitial();
    }


    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
    }
}
