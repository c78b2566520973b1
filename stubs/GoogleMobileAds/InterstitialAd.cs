// Stand-in for the Google Mobile Ads plug-in: there is no ad network here, so every request for an
// interstitial ad fails, with the game's own AdFailedToLoadEventArgs.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad network to serve " + adUnitId });
        }
    }
}
