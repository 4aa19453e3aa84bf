// Google Mobile Ads (AdMob) interstitials: GoogleMobileAds.Api InterstitialAd, AdRequest, AdFailedToLoadEventArgs.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // Loads at once and always succeeds, raising AdLoaded inside this call. The real SDK
            // loads over the network, answers later, and can raise AdFailedToLoad instead.
            Console.WriteLine("AdMob: interstitial " + adUnitId + " loaded");
            loaded = true;
            if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Destroy()
        {
            loaded = false;
        }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            AdScreen.Show("AdMob interstitial", watched =>
            {
                if (AdClosing != null) AdClosing(this, EventArgs.Empty);
                if (AdClosed != null) AdClosed(this, EventArgs.Empty);
            });
            if (AdOpened != null) AdOpened(this, EventArgs.Empty);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
