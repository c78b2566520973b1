/*
 * Opens the unlocked level entries from saved progress. UnlockedLevels is first capped at 19, so
 * lockArray needs at least UnlockedLevels + 1 entries.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public GameObject[] lockArray;


    void Start()
    {
        if (PlayerPrefs.GetInt("UnlockedLevels", 0) > 19)
        {
            PlayerPrefs.SetInt("UnlockedLevels", 19);
        }
        for (int iLevel = 0; iLevel <= PlayerPrefs.GetInt("UnlockedLevels", 0); iLevel++)
        {
            
                // With UnlockedLevels 2 and CurrentLevel 3, entries 0 to 2 lose child 0 and entry
                // 2 shows child 7.
                lockArray[iLevel].transform.GetChild(0).gameObject.SetActive(false);

                if (iLevel + 1 == PlayerPrefs.GetInt("CurrentLevel", 0))
                {
                    lockArray[iLevel].transform.GetChild(7).gameObject.SetActive(true);
                }

        }

    }



    void Update()
    { 

    }


  

  
}
