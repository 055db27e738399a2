// Stand-in for the Google Mobile Ads plugin: no network; each ad loads at once and says what
// happens to it in one printed line. Not the plugin itself.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder TagForChildDirectedTreatment(bool childDirected) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class BannerView
    {
        readonly AdPosition position;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.position = position; }
        public void LoadAd(AdRequest request) { Console.WriteLine("ad: banner loaded at the " + position); }
        public void Hide() { Console.WriteLine("ad: banner hidden"); }
        public void Destroy() { Console.WriteLine("ad: banner destroyed"); }
    }

    public class InterstitialAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = true; Console.WriteLine("ad: interstitial loaded"); }
        public bool IsLoaded() { return loaded; }

        /// <summary>The ad is shown and closed at once.</summary>
        public void Show()
        {
            Console.WriteLine("ad: interstitial shown");
            loaded = false;
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy() { loaded = false; Console.WriteLine("ad: interstitial destroyed"); }
    }
}
