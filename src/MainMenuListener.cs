/*
 * Runs the main-menu buttons, with the GameObject's name choosing the behaviour. The music button
 * mirrors a saved MusicStatus flag, where 1 means muted, into AudioListener.volume and its sprites
 * at startup, and toggles both on click. Play swaps the main menu, and any quit menu, for the
 * level-selection screen, and two buttons open store links.
 */
using UnityEngine;
using Chartboost;

public class MainMenuListener : MonoBehaviour
{
   
    


    void Awake()
    {


        if (gameObject.name == "MusicButton")
        {
            // Volume is reset to full first, so a mute left over from earlier does not persist
            // while MusicStatus is 0.
            AudioListener.volume = 1;

            if (PlayerPrefs.GetInt("MusicStatus", 0) == 1)
            {
                CheckForSound();
            }

        }
     
    }

    void Update()
    {
    }

    void OnClick()
    {
        switch (gameObject.name)
        {
            case "PlayButton":
                // An object tagged MainMenu must exist here, while the QuitMenu object is
                // destroyed only if one is found.
                Destroy(GameObject.FindGameObjectWithTag("MainMenu").gameObject);
                if (GameObject.FindGameObjectWithTag("QuitMenu") != null)
                {
                    Destroy(GameObject.FindGameObjectWithTag("QuitMenu").gameObject);
                }
                Instantiate(Resources.Load("Menu/LevelSelection"));
                break;

            case "RateUsButton":

                Application.OpenURL("market://details?id=com.example.traffic.carracing");

                break;

            case "MoreAppsButton":
                Application.OpenURL("market://search?q=pub:Example+Studio");
                break;

            case "MusicButton":
                ChangeSoundStatus();
                break;

            default:
                break;


        }
    }


    /// <summary>
    /// Applies only the muted look and volume and leaves MusicStatus unchanged, because Awake calls
    /// this when the saved value is already 1.
    /// </summary>
    void CheckForSound()
    {
        AudioListener.volume = 0;
        gameObject.GetComponentInChildren<UISprite>().spriteName = "musicoff";
        gameObject.GetComponent<UIButton>().normalSprite = "musicoff";
        gameObject.GetComponent<UIButton>().hoverSprite = "musicoff";
        gameObject.GetComponent<UIButton>().pressedSprite = "musicoff";


    }

    /// <summary>
    /// Reads the saved flag, applies the opposite state and saves it: 1 becomes 0 with sound on,
    /// and 0 becomes 1 with sound off.
    /// </summary>
    void ChangeSoundStatus()
    {
        if (PlayerPrefs.GetInt("MusicStatus", 0) == 1)
        {
            AudioListener.volume = 1;
            gameObject.GetComponentInChildren<UISprite>().spriteName = "musicon";
            gameObject.GetComponent<UIButton>().normalSprite = "musicon";
            gameObject.GetComponent<UIButton>().hoverSprite = "musicon";
            gameObject.GetComponent<UIButton>().pressedSprite = "musicon";

            PlayerPrefs.SetInt("MusicStatus", 0);
        }
        else
        {
            AudioListener.volume = 0;
            gameObject.GetComponentInChildren<UISprite>().spriteName = "musicoff";
            gameObject.GetComponent<UIButton>().normalSprite = "musicoff";
            gameObject.GetComponent<UIButton>().hoverSprite = "musicoff";
            gameObject.GetComponent<UIButton>().pressedSprite = "musicoff";
            PlayerPrefs.SetInt("MusicStatus", 1);
        }
    }
}
