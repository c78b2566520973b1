using UnityEngine;

/// <summary>
/// Sits on the close button of the instruction screen that GameManager opens until it was closed
/// once.
/// </summary>
public class InstructionListener : MonoBehaviour
{
    void OnClick()
    {
        switch (gameObject.name)
        {
            case "CloseButton":
                // Saved, so the screen is not shown again; time runs again and the screen goes.
                PlayerPrefs.SetInt("InstructionStatus", 1);
                Time.timeScale = 1f;
                Destroy(transform.root.gameObject);
                break;

            default:
                break;
        }
    }
}
