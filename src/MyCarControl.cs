/*
 * Reacts to the player car's triggers and collisions and to it standing still. Sea swaps the
 * wheels for alternates plus a splash. Checkpoints count Constants.TotalCheckPoints down, and
 * Finish ends the level only at 0. Hurdles end the game through delayed calls, and Respawn levels
 * the car's roll after respawnWait slow seconds.
 */
using UnityEngine;
public class MyCarControl : MonoBehaviour
{
	public AudioSource CheckPointSound;
	public AudioSource Collision;

    public GameObject wheel_L, wheel_R, wheel_RL, wheel_RR,L,R,RL,RR,WaterSplash;
   
    void Start(){
			wheel_L.SetActive(true);
			wheel_R.SetActive(true);
			wheel_RL.SetActive(true);
			wheel_RR.SetActive(true);
			WaterSplash.SetActive(false);
			R.SetActive(false);
			L.SetActive(false);
			RL.SetActive(false);
			RR.SetActive(false);
				
			
	}
	
	public float respawnCounter;
	public float respawnWait=3;
		void Update() 
	{
		Respawn();
	}
		void OnTriggerStay(Collider collider)
	{
	}	
	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == "Sea") 
		{
				
			wheel_L.SetActive(false);
			wheel_R.SetActive(false);
			wheel_RL.SetActive(false);
			wheel_RR.SetActive(false);
			R.SetActive(true);
			WaterSplash.SetActive(true);
			L.SetActive(true);
			RL.SetActive(true);
			RR.SetActive(true);

		}
		if(collider.gameObject.tag =="Checkpoint")
		{
			CheckPointSound.Play();
			Destroy(collider.gameObject);
			Constants.TotalCheckPoints --;
			// The object tagged GameManager must exist to receive UpdateCheckpointLabel.
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("UpdateCheckpointLabel");
		}

		// Reaching Finish with checkpoints left does nothing, so the car can come back after
		// collecting them.
		if(collider.gameObject.tag =="Finish" && Constants.TotalCheckPoints == 0)
		{

			GameObject.FindGameObjectWithTag("GameManager").gameObject.SendMessage("HideEveryThing");
			Invoke("ParkingComplete",1);
		}
	}		
	
	void OnTriggerExit(Collider collider)
	{

		if (collider.tag == "Sea") 
		{
			wheel_L.SetActive(true);
			wheel_R.SetActive(true);
			wheel_RL.SetActive(true);
			wheel_RR.SetActive(true);
			R.SetActive(false);
			WaterSplash.SetActive(false);
			L.SetActive(false);
			RL.SetActive(false);
			RR.SetActive(false);
			
		}
        
    }

	void OnCollisionEnter(Collision collision)
	{

		// The isGameOver check stops repeated hits from replaying the sound; it becomes true on the
		// first hit, so GameOver is scheduled once.
		if (collision.gameObject.tag == "Hurdles" && !Constants.isGameOver)
		{
			Constants.isGameOver = true;
			Collision.Play();
			// Reason 1 makes RatingManager hide the TimeOut object on the fail menu.
			Constants.gameOverReason = 1;
			GameObject.FindGameObjectWithTag("GameManager").gameObject.SendMessage("HideEveryThing");
			// Sound plays now, GameOver freezes the car 0.5 s later, and LoadFailMenu runs 2 s
			// after that, so the fail menu appears 2.5 s after the hit.
			Invoke("GameOver",0.5f);
		}
	}

	void ParkingComplete()
	{
		GetComponent<Rigidbody> ().isKinematic = true;
        Instantiate(Resources.Load("Menu/LevelClearMenu"));
        Constants.isParkingComplete = true;
        
    }


	void GameOver()
    {
        GetComponent<Rigidbody>().isKinematic = true;
		Constants.isGameOver = true;
		Invoke("LoadFailMenu",2);
        
    }

	void LoadFailMenu()
	{
        Instantiate(Resources.Load("Menu/LevelFailMenu"));
	}

	void Respawn()
	{

		// Any frame at 2 units per second or faster resets the timer, so the slow spell must be
		// continuous.
		if (GetComponent<Rigidbody>().velocity.magnitude < 2)
        {
			respawnCounter+=Time.deltaTime;
			if(respawnCounter>=respawnWait)
			{
				respawnCounter =0;
				// Clears only roll and keeps pitch and yaw; with respawnWait 3, three slow seconds
				// set z to 0.
				transform.localEulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, 0);
			}
        }
		else
		{
			respawnCounter =0;
		}
	}

	


    
}
