/*
 * Drives cross-promotion banners built with Unity UI, picking behaviour from the GameObject's
 * name. Start wires the Button to OnClick and shows the matching sprite from Constants, hiding the
 * banner when that sprite is missing. A click opens Constants.CrossPromotionGameUrl, logs an
 * analytics event and asks the AdsManager object to load promotion ads again.
 */
using UnityEngine;

public class MyCrossPromotion : MonoBehaviour
{
    UnityEngine.UI.Button thisButton;
    

    void Start()
    {
        // The lambda reads gameObject.name when the click happens, and OnClick switches on that
        // name.
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
            OnClick(gameObject.name);
        });

        if (gameObject.name == "MenuAds")
        {
            if (Constants.MenuAdsSprite != null)
            {
                GetComponent<UnityEngine.UI.Image>().sprite = Constants.MenuAdsSprite;
            }
            else
            {
                // Without a sprite, the banner hides its whole parent, while QuitMenuAd below only
                // disables its Image so the quit menu around it stays visible.
                transform.parent.gameObject.SetActive(false);
            }
        }
        else if(gameObject.name == "SubMenuBanner")
        {
            if (Constants.SubmenuSprite != null)
            {
                GetComponent<UnityEngine.UI.Image>().sprite = Constants.SubmenuSprite;
            }
            else
            {
                transform.parent.gameObject.SetActive(false);

            }
        }
        else if(gameObject.name == "QuitMenuAd")
        {
            if (Constants.QuitAdsSprite != null)
            {
                GetComponent<UnityEngine.UI.Image>().sprite = Constants.QuitAdsSprite;
            }
            else
            {
                GetComponent<UnityEngine.UI.Image>().enabled = false;

            }
        }
        else
        {
            // Any other name also hides the parent.
            transform.parent.gameObject.SetActive(false);
        }

    }       
                
    void Update()
    {

    }

    /// <summary>
    /// Sets the sprite without the null check or parent handling that Start performs, so a parent
    /// hidden in Start stays hidden.
    /// </summary>
    public void SetMenuAdsImage()
    {
        GetComponent<UnityEngine.UI.Image>().sprite = Constants.MenuAdsSprite;
    }

    void OnClick(string name)
    {
        switch (name)
        {
            // Each banner logs its own event name: MenuIconClicked, SubmenuIconClicked or
            // QuickAdClicked.
            case "MenuAds":
                {
                    Application.OpenURL(Constants.CrossPromotionGameUrl);
                    Analytics.Flurry.Instance.LogEvent("MenuIconClicked");
                    
                    // Needs an object tagged AdsManager that carries an AdsManager component.
                    GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().LoadMyCrossPromotionAds();
                } break;
            case "SubMenuBanner":
                {
                    Application.OpenURL(Constants.CrossPromotionGameUrl);

                    Analytics.Flurry.Instance.LogEvent("SubmenuIconClicked");

                    GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().LoadMyCrossPromotionAds();

                }
                break;
            case "QuitMenuAd":
                {
                    Application.OpenURL(Constants.CrossPromotionGameUrl);

                    Analytics.Flurry.Instance.LogEvent("QuickAdClicked");

                    GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().LoadMyCrossPromotionAds();

                }
                break;
            case "NextButton":
            
                break;
          
            default:
                break;
        }
    }

    void EnableMenuAds()
    { 
        
    }

    
}
