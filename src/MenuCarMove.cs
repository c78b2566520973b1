/*
 * Moves its object forward along its own z axis at a steady 5 units per second, independent of
 * frame rate.
 */
using UnityEngine;

public class MenuCarMove : MonoBehaviour 
{
    void Start()
    {
    
    }

    void Update () 
    {
        
        transform.Translate(Vector3.forward * 5 * Time.deltaTime);    
    }
}
