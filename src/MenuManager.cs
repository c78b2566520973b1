/*
 * Keeps a road going endlessly in the menu by recycling five road pieces in a ring. When this
 * object's trigger meets a collider whose parent is named RoadN, the next piece is moved 3024
 * units further along negative z than RoadN, with Road05 wrapping to Road01. A random traffic
 * patch is then spawned at that piece's new position.
 */
using UnityEngine;
using System;

public class MenuManager : MonoBehaviour
{
	public GameObject[] trafficPatch;

    public Transform road01;
    public Transform road02;
    public Transform road03;
    public Transform road04;
    public Transform road05;

    GameObject go;

    void Update()
    {
    
    }

    void OnTriggerEnter(Collider collider)
    {
        // The collider must have a parent. For example, with Road01 at z = 0, Road02 jumps to z =
        // -3024.
        if (collider.transform.parent.name == "Road01")
        {
            
			road02.position = new Vector3(road02.position.x,road02.position.y,road01.position.z - 3024);
			InstantiateTrafficPatch();
            go.transform.position = road02.position;
        }
        if (collider.transform.parent.name == "Road02")
        {
            road03.position = new Vector3(road03.position.x, road03.position.y, road02.position.z - 3024);
            InstantiateTrafficPatch();
            go.transform.position = road03.position;
        }

        if (collider.transform.parent.name == "Road03")
        {
            road04.position = new Vector3(road04.position.x, road04.position.y, road03.position.z - 3024);
            InstantiateTrafficPatch();
            go.transform.position = road04.position;
        }
        if (collider.transform.parent.name == "Road04")
        {
            road05.position = new Vector3(road05.position.x, road05.position.y, road04.position.z - 3024);
            InstantiateTrafficPatch();
            go.transform.position = road05.position;
        }
        if (collider.transform.parent.name == "Road05")
        {
            road01.position = new Vector3(road01.position.x, road01.position.y, road05.position.z - 3024);
            InstantiateTrafficPatch();
            go.transform.position = road01.position;
        }
		
	}
	
	void InstantiateTrafficPatch()
    {
		// Random.Range with int arguments excludes the upper bound, so indices 0 to 13 are picked
		// and trafficPatch needs at least 14 entries; each call overwrites go.
		go=(GameObject)Instantiate (trafficPatch [UnityEngine.Random.Range(0,14)]);
       
	}
}
