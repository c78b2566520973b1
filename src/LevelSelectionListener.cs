/*
 * Handles the level buttons, Back and Next on the level-selection screen, and each button's
 * GameObject name decides what it does. Start makes sure a CurrentLevel is saved, defaulting to 1,
 * and moves the shared highlighter onto that level's button; past level 3 it also scrolls the
 * panel to the button. A click on a numbered button is accepted only if that level is unlocked. It
 * then saves the choice, moves the highlighter, sets Constants.selectedLevel and starts loading.
 * InitializeMission and InitializeMenu both remove the selection screen before creating the next
 * prefab.
 */
using UnityEngine;

public class LevelSelectionListener : MonoBehaviour
{
    /// <summary>
    /// A shared marker found by the selectedlevel tag; every button instance holds the same
    /// transform and moves it onto itself.
    /// </summary>
    private Transform levelHighLighter;
    bool zoomIn = true;
    


    void Start()
    {
      
        // Every button runs this Start, so each one rewrites selectedLevel with the same saved
        // value.
        Constants.selectedLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
        // 0 is the GetInt default and means nothing was saved yet; storing 1 keeps later reads in
        // agreement.
        if (Constants.selectedLevel == 0)
        {
            Constants.selectedLevel = 1;
            PlayerPrefs.SetInt("CurrentLevel", 1);
        }

        levelHighLighter = GameObject.FindGameObjectWithTag("selectedlevel").transform;

        // Only the button whose name is the saved level number, for example "7" when CurrentLevel
        // is 7, pulls the highlighter onto itself.
        if (gameObject.name == PlayerPrefs.GetInt("CurrentLevel", 0).ToString())
        {
            levelHighLighter.position = transform.position;
        }


        // Levels 1 to 3 count as already in view, so only a higher saved level scrolls the list.
        if (gameObject.name == ("" + PlayerPrefs.GetInt("CurrentLevel", 0)) && PlayerPrefs.GetInt("CurrentLevel", 0) > 3)
        {
            UIPanel theCorrespondingScrollViewPanel = NGUITools.FindInParents<UIPanel>(gameObject);
            UIScrollView theCorrespondingScrollView = theCorrespondingScrollViewPanel.GetComponent<UIScrollView>();
            // Negating the button's position in panel space gives the panel offset that brings the
            // button to the panel origin; a button at local x 900 gives a target x of -900.
            Vector3 pos = -theCorrespondingScrollViewPanel.cachedTransform.InverseTransformPoint(transform.position);
            // Any axis the scroll view cannot move keeps the panel's current coordinate, so the
            // spring moves only along the axes that scroll.
            if (!theCorrespondingScrollView.canMoveHorizontally) pos.x = theCorrespondingScrollViewPanel.cachedTransform.localPosition.x;
            if (!theCorrespondingScrollView.canMoveVertically) pos.y = theCorrespondingScrollViewPanel.cachedTransform.localPosition.y;
            // SpringPanel animates the panel toward pos with strength 6 instead of jumping there.
            SpringPanel.Begin(theCorrespondingScrollViewPanel.cachedGameObject, pos, 6f);
        }

    }

    void FixedUpdate()
    {

    }

    void OnClick()
    {
        switch (gameObject.name)
        {
            // Every numbered case follows one rule: level N opens when UnlockedLevels + 2 > N,
            // that is, when N is at most UnlockedLevels + 1. With the default 0, level 1 passes (2
            // > 1) and level 2 fails (2 > 2 is false).
            case "1":
                {
                    // Level 1 passes for any UnlockedLevels of -1 or more, so it is always
                    // available with the default value.
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 1)
                    {
                        // Saving it lets LevelManager mark this entry the next time the screen
                        // opens, and lets Start restore the highlight.
                        PlayerPrefs.SetInt("CurrentLevel", 1);
                        levelHighLighter.position = transform.position;
                        // Parsing the object's own name yields the same number as the case label,
                        // here 1.
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }
                }
                break;
            case "2":
                {
                    // Level 2 needs UnlockedLevels of at least 1, since 1 + 2 = 3 > 2.
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 2)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 2);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();
                    }

                }
                break;
            case "3":
                {
                    // Level 3 needs UnlockedLevels of at least 2, since 2 + 2 = 4 > 3.
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 3)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 3);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "4":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 4)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 4);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "5":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 5)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 5);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }


                }
                break;
            case "6":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 6)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 6);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "7":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 7)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 7);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "8":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 8)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 8);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "9":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 9)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 9);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "10":
                {
                    // With UnlockedLevels 8, the sum 8 + 2 = 10 is not greater than 10 and the
                    // click does nothing; a value of 9 opens level 10.
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 10)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 10);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "11":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 11)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 11);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "12":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 12)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 12);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "13":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 13)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 13);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "14":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 14)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 14);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "15":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 15)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 15);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "16":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 16)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 16);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "17":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 17)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 17);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "18":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 18)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 18);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }

                }
                break;
            case "19":
                {
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 19)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 19);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }


                }
                break;
            case "20":
                {

                    // Level 20 needs UnlockedLevels of 19, the highest value LevelManager leaves
                    // in place, because it lowers anything above 19.
                    if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 20)
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 20);
                        levelHighLighter.position = transform.position;
                        Constants.selectedLevel = int.Parse(gameObject.name);
                        InitializeMission();

                    }


                }
                break;

            // Back discards the selection screen and recreates the main menu without touching
            // saved progress.
            case "BackButton":
                InitializeMenu();
                break;

            // Next loads the level already held in CurrentLevel and selectedLevel, as set by Start
            // or by the last accepted numbered click.
            case "NextButton":
                InitializeMission();
                break;
            // Objects with any other name ignore clicks.
            default:
                break;

        }
    }
    /// <summary>
    /// Needs an object tagged LevelSelection. scenetoload is set before the Loading prefab is
    /// created because Loading's Start reads it to pick the scene, here build index 1.
    /// </summary>
    void InitializeMission()
    {
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        // Asks Unity to release assets that are no longer referenced before the next scene starts
        // loading.
        Resources.UnloadUnusedAssets();
        Constants.scenetoload = 1;
        Instantiate(Resources.Load("Menu/Loading"));
    }

    /// <summary>
    /// Unlike InitializeMission, this unloads nothing and loads no scene; it swaps one menu prefab
    /// for another.
    /// </summary>
    void InitializeMenu()
    {
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        Instantiate(Resources.Load("Menu/MainMenu"));

    }


}
