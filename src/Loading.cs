/*
 * Shows the progress of loading the scene whose build index is in Constants.scenetoload. The
 * coroutine assigns async before its first yield, so Update can read progress from the first
 * frame.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    public Transform loadingIconCircle;
    public UISprite loadingBar;
    public UILabel loadingProgress;
    AsyncOperation async;

    void Start()
    {

        StartCoroutine("LoadLevel");
    }


    void Update()
    {
        loadingIconCircle.Rotate(0, 0, -1);
        loadingBar.fillAmount = async.progress;
        // N0 drops decimals, so progress 0.45 shows as "45%".
        loadingProgress.text = string.Format("{0:N0}%", async.progress * 100);
    }




    IEnumerator LoadLevel()
    {
        async = Application.LoadLevelAsync(Constants.scenetoload);
        yield return async;

    }





}
