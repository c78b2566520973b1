/*
 * Sets up one gameplay scene: during Awake it instantiates a car prefab and a level prefab chosen
 * from saved preferences, and during Start it resets the shared static Constants state, moves the
 * tagged player to a spawn pose for the current level, counts checkpoints and finds the HUD
 * objects. The tag searches in Start rely on Awake having already created the car and level. Start
 * then applies the saved audio setting, may show the instruction menu with time frozen, and asks
 * AdsManager to load ads. Every frame the checkpoint total is written to the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour 
{

	/// <summary>
	/// Found by tag in Start and rewritten every frame by UpdateCheckpointLabel.
	/// </summary>
	UILabel CheckPointLabel;

	Transform gate;


	Transform player;

	float totalDistance;
	GameObject obj;

	/// <summary>
	/// HUD root that HideEveryThing and ShowEveryThing switch on and off.
	/// </summary>
	GameObject hudMenu;

	/// <summary>
	/// Creates the car and level here, before any Start runs, so the tag searches in Start can find
	/// what these prefabs add to the scene.
	/// </summary>
	void Awake ()
	{
		InitializeCar ();
		InitializeLevel ();
	}
	
	void Start ()
	{
		// Constants is static and outlives the scene, so flags and inputs left over from a
		// previous run are reset here before play begins.
		Constants.isParkingComplete  = false;
		Constants.isGameOver  = false;
		Constants.isGamePause = false;

		Constants.steeringInput = 0;
		Constants.reverseInput = 0;
		Constants.brakeInput = 0;
		// All inputs are zeroed except gearInput, which starts at 1.
		Constants.gearInput = 1;
		Constants.accelInput = 0;

		Constants.GamePlayTime = 30;
		Constants.startingFuel = 50f;

		Constants.fuelWarning = false;

        Constants.BulletsLeft = 3;

		// Runs after the resets and before the checkpoint count, and looks up the Player tag
		// itself.
		SetCarPosition ();

		// Counted once here, so checkpoints created later are not included unless other code
		// changes TotalCheckPoints.
		Constants.TotalCheckPoints = GameObject.FindGameObjectsWithTag ("Checkpoint").Length;

		CheckPointLabel = GameObject.FindGameObjectWithTag("CheckPointLabel").GetComponent<UILabel>();
		player = GameObject.FindGameObjectWithTag ("Player").transform;

		hudMenu = GameObject.FindGameObjectWithTag ("HudMenu").gameObject;

		// The listener volume is global and survives scene loads, so it is reset first and then
		// muted only when MusicStatus is 1.
		AudioListener.volume = 1f;

		if (PlayerPrefs.GetInt ("MusicStatus", 0) == 1) {
			AudioListener.volume = 0f;
		}

		// Runs after the HUD lookup and audio setup, so those are done even when the instructions
		// then freeze time.
		CheckForInstructions ();

		// Ads are requested last, after any instruction menu has been created.
		LoadAds ();
	
	}
	
	void Update ()
	{

		UpdateCheckpointLabel ();

	}

	/// <summary>
	/// Random.Range with integers excludes its upper bound, so 1 to 4 is added to the saved car
	/// index: CurrentCar 0 loads one of Car01 to Car04, and CurrentCar 2 loads one of Car03 to
	/// Car06.
	/// </summary>
	void InitializeCar ()
	{
		//initialize car
		Instantiate (Resources.Load ("Cars/Car0" + (PlayerPrefs.GetInt ("CurrentCar", 0) + Random.Range (1, 5))));
	}

	/// <summary>
	/// The level index is appended after a literal 0, so CurrentLevel 3 loads Levels/Level03 and
	/// CurrentLevel 12 loads Levels/Level012.
	/// </summary>
	void InitializeLevel ()
	{
		//initialize level
		Instantiate (Resources.Load ("Levels/Level0" + PlayerPrefs.GetInt ("CurrentLevel", 0)));
	}

		void SetCarPosition ()
		{
			// No default is given, so a missing key reads as 0; 0 and any value outside 1 to 20
			// match no case and leave the car where its prefab placed it.
			switch (PlayerPrefs.GetInt ("CurrentLevel")) {
			case 1:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (38f, 1.3f, 192.87f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 0f, 0f);
				break;
			case 2:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (19f, 0.75f, 389.3f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 147f, 0f);
				break;
			case 3:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (61.1f, 0.75f, 406.5f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 146f, 0f);
				break;
			case 4:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (107.7f, 0.75f, 214.3f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, -93f, 0f);
				break;

			case 5:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (-54.92f, 7.5f, 50.5f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 90f, 0f);
				break;

			case 6:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (396.1f, 0.75f, -130f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, -78.9f, 0f);
				break;

			case 7:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (162.12f, 0.75f, 426f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 178f, 0f);
				break;

			case 8:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (44.8f, 1.1f, -40.3f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 90f, 0f);
				break;

			case 9:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (57.7f, 0.8f, 378.58f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 90f, 0f);
				break;

			case 10:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (803.75f, 0.75f, 450f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, -180f, 0f);
				break;

			case 11:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (667.45f, 1.39f, -444f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, -85.35f, 0f);
				break;

			case 12:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (576.5f, 1.3f, -304.5f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, -120f, 0f);
				break;
			case 13:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (500.54f, 1.08f, 76f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 0f, 0f);
				break;
			case 14:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (136.6f, 1.08f, 200f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 0f, 0f);
				break;
			case 15:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (632.8f, 1.08f, 458.9f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 117f, 0f);
				break;
			case 16:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (-19.28f, 0.75f, 113.7f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 90f, 0f);
				break;
			case 17:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (44.8f, 1.1f, -40.3f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 90f, 0f);
				break;
			case 18:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (500f, 1f, -447.515f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, -90f, 0f);
				break;
			case 19:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (350.75f, 0.75f, -13.12f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 0f, 0f);
				break;
			case 20:
				GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position = new Vector3 (136.6f, 1.08f, 200f);
				GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0f, 0f, 0f);
				break;

			}
		}

	void CheckForRateUs ()
	{
		// The prompt appears only while RateUsStatus is 0 and on even levels; for example, level 4
		// shows it and level 5 does not.
		if (PlayerPrefs.GetInt ("RateUsStatus", 0) == 0) {

			if (PlayerPrefs.GetInt ("CurrentLevel", 0) % 2 == 0) {
				Instantiate (Resources.Load ("Menu/RateUsMenu"));
			}
		}
	}

	void LoadAds ()
	{
		AdsManager.LoadAllAds ();
	}

	//update checkpoint label
	public void UpdateCheckpointLabel ()
	{
		// Concatenating with string.Empty converts the integer, so 7 checkpoints display as "7".
		CheckPointLabel.text = string.Empty + Constants.TotalCheckPoints;
	}

	//hide menus and buttons
	void HideEveryThing ()
	{
		// The activeSelf checks make hiding and showing do nothing when the HUD is already in that
		// state.
		if (hudMenu.activeSelf) {
			hudMenu.SetActive (false);
		}

	}

	//show menus and buttons
	void ShowEveryThing ()
	{
		if (!hudMenu.activeSelf) {
			hudMenu.SetActive (true);
		}
	}



	//check for instructions
	void CheckForInstructions ()
	{
		// Shows the instructions only while InstructionStatus is 0, which is also its value when
		// the key was never saved.
		if (PlayerPrefs.GetInt ("InstructionStatus", 0) == 0) {
			Instantiate (Resources.Load ("Menu/Instruction"));

			// Freezes gameplay under the instructions. The time scale stays 0, even across scene
			// loads, until InstructionListener restores it.
			Time.timeScale = 0f;
		}
	}

}
