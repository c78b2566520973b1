using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Sits on the scene object tagged AdsManager: requests the interstitial ad and rotates the game's
/// own cross-promotion through the promoted games that the scene sets.
/// </summary>
public class AdsManager : MonoBehaviour
{
    [System.Serializable]
    public class PromotedGame
    {
        public string url;
        public Sprite menuAdsSprite;
        public Sprite submenuSprite;
        public Sprite quitAdsSprite;
    }

    const string interstitialAdUnitId = "interstitial";

    public PromotedGame[] promotedGames;

    // Static, so the rotation goes on across scene loads.
    static int nextPromotedGame;

    /// <summary>
    /// Loads a promoted game before any menu starts, so that MyCrossPromotion finds its sprite.
    /// </summary>
    void Awake()
    {
        LoadMyCrossPromotionAds();
    }

    public static void LoadAllAds()
    {
        InterstitialAd interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.OnAdFailedToLoad += (sender, args) => Debug.Log("Interstitial ad failed to load: " + args.Message);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Loads the next promoted game, wrapping round to the first after the last.
    /// </summary>
    public void LoadMyCrossPromotionAds()
    {
        PromotedGame game = promotedGames[nextPromotedGame % promotedGames.Length];
        nextPromotedGame++;
        Constants.MenuAdsSprite = game.menuAdsSprite;
        Constants.SubmenuSprite = game.submenuSprite;
        Constants.QuitAdsSprite = game.quitAdsSprite;
        Constants.CrossPromotionGameUrl = game.url;
    }
}
