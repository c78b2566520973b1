/*
 * Handles the quit dialog's Unity UI buttons. Quit closes the application, which has no effect in
 * the editor, and Cancel destroys the dialog's whole root hierarchy.
 */
using UnityEngine;
using Chartboost;



public class QuitButtonListener : MonoBehaviour
{

    void Start()
    {
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
            OnClick(gameObject.name);
        });


    }


    void Update()
    {

    }


  


    void OnClick(string name)
    {
        switch (name)
        {
            case "Quit":
                Application.Quit();
                break;

            case "Cancel":
                Destroy(transform.root.gameObject);
                break;

            default:
                break;
        }
    }



}
