/*
 * A MonoBehaviour whose Start and Update bodies are empty.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{

	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}
}
