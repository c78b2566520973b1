/*
 * On a result menu, saves the stars per level, and on the fail menu first hides the outcome that
 * did not happen. Reason 0 hides Accident and reason 1, set by hitting hurdles, hides TimeOut; a
 * tagged object is found only while active.
 */
using UnityEngine;

public class RatingManager : MonoBehaviour
{


    public GameObject[] stars;
    private float finishTimePercentage;

    void Start()
    {
        int m_selectedLevel = PlayerPrefs.GetInt("CurrentLevel", 0) - 1;


        if (gameObject.name.Contains("LevelClearMenu"))
        {

        }
        else
        {
            if (Constants.gameOverReason == 0)
            {
                GameObject.FindGameObjectWithTag("Accident").SetActive(false);
            }
            else if (Constants.gameOverReason == 1)
            {
                GameObject.FindGameObjectWithTag("TimeOut").SetActive(false);
            }
        }


        MyPlayerPrefs.SaveIntArray("starsPerLevel", Constants.starsPerLevel);



    }

}
