/*
 * Turns on-screen button presses into the shared driving inputs in Constants that the car reads,
 * and off Android it also feeds them from keyboard axes. One copy of the component sits on each
 * button, and the GameObject's name picks its role. "Accel" ramps accelInput; "Brake" drives
 * brakeInput, the brake lights and sometimes reverseInput; "GearButton" flips gearInput on click.
 * OnPress stores the held state, and Update reads it every frame after first sampling the player's
 * forward speed, which the brake logic uses to tell a moving car from a stopped one.
 */
using UnityEngine;

public class InputControls : MonoBehaviour
{

    bool isMobile;
    /// <summary>
    /// Set by OnPress and read every frame; it stays true from press-down until the matching
    /// release.
    /// </summary>
    bool isButtonPress;
    Rigidbody target;
    /// <summary>
    /// Forward speed in the car's own space, so it goes negative when the car rolls backwards.
    /// </summary>
    float currentSpeed;
    Light leftBrakeLight;
    Light rightBrakeLight;
    /// <summary>
    /// Remembers what the lights were last set to, so CheckForBrakeLight runs only when the state
    /// actually changes.
    /// </summary>
    bool brakeLightStatus;
    public GameObject Fire;
    bool isGearFunctionality;


    void Start()
    {


        brakeLightStatus = false;

        // Needs an object tagged Player with a Rigidbody; the brake lights are the first two Light
        // components found under it, so the car must carry at least two.
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
        leftBrakeLight = target.GetComponentsInChildren<Light>()[0];
        rightBrakeLight = target.GetComponentsInChildren<Light>()[1];



        // Start always sets this true and nothing else in this class changes it, so the Brake
        // button goes through BrakeWithGear.
        isGearFunctionality = true;

        // Replaces any Inspector value with the prefab loaded from Resources; the cast gives null
        // if no such GameObject asset exists.
        Fire = Resources.Load("CarBullet") as GameObject;
    }

    void Update()
    {
        // InverseTransformDirection converts world velocity into the car's local axes, and z is
        // the forward component.
        currentSpeed = target.transform.InverseTransformDirection(target.velocity).z;

        ForMobileInput();
    }



    /// <summary>
    /// NGUI sends true on press and false on release, so the button counts as held between the two
    /// messages.
    /// </summary>
    void OnPress(bool press)
    {
        isButtonPress = press;

    }

    void OnClick()
    {
        if (gameObject.name == "GearButton")
        {
            // Toggles between forward (1) and reverse (-1); any other stored value, such as 0,
            // becomes 1 on the first click.
            if (Constants.gearInput == 1)
            {
                Constants.gearInput = -1;
                ChangeGearButtonTextures();
            }
            else
            {
                Constants.gearInput = 1;
                ChangeGearButtonTextures();

            }
        }
    }


    void ForMobileInput()
    {

        if (gameObject.name == "Accel")
        {
            if (isButtonPress)
            {
                Debug.LogError("Button Pressed");
                // At 30 per second the value climbs from 0 to 1 in about 1/30 s.
                Constants.accelInput = Mathf.MoveTowards(Constants.accelInput, 1.0f, Time.deltaTime * 30.0f);
            }
            else
            {
                // On release it decays at only 1 per second, so a full throttle takes one second
                // to fall back to 0.
                Constants.accelInput = Mathf.MoveTowards(Constants.accelInput, 0.0f, Time.deltaTime);
            }
        }


        if (gameObject.name == "Brake")
        {


            if (isGearFunctionality)
            {
                BrakeWithGear();
            }
            else
            {
                BrakeWithOutGear();
            }
        }



        // Off Android this runs on every button instance each frame and overwrites accelInput, so
        // the axes take priority over the Accel button.
        if (Application.platform != RuntimePlatform.Android)
        {

            Constants.steeringInput = Mathf.Clamp(Input.GetAxis("Horizontal"), -1, 1);
            Constants.accelInput = Mathf.Clamp(Input.GetAxis("Vertical"), -1, 1);

        }


    }



    /// <summary>
    /// Expects both brake lights to be assigned; Start takes them from the player car.
    /// </summary>
    void CheckForBrakeLight()
    {
        if (brakeLightStatus)
        {
            leftBrakeLight.enabled = true;
            rightBrakeLight.enabled = true;
        }
        else
        {
            leftBrakeLight.enabled = false;
            rightBrakeLight.enabled = false;
        }
    }


    void ChangeGearButtonTextures()
    {
        // Only 1 shows the forward sprite and every other value shows the reverse one; all three
        // button states share a sprite, so the look does not change on hover or press.
        if (Constants.gearInput == 1)
        {
            gameObject.GetComponentInChildren<UISprite>().spriteName = "gearF";
            gameObject.GetComponent<UIImageButton>().normalSprite = "gearF";
            gameObject.GetComponent<UIImageButton>().hoverSprite = "gearF";
            gameObject.GetComponent<UIImageButton>().pressedSprite = "gearF";
        }
        else
        {
            gameObject.GetComponentInChildren<UISprite>().spriteName = "gearR";
            gameObject.GetComponent<UIImageButton>().normalSprite = "gearR";
            gameObject.GetComponent<UIImageButton>().hoverSprite = "gearR";
            gameObject.GetComponent<UIImageButton>().pressedSprite = "gearR";
        }

    }


    void BrakeWithGear()
    {
        if (isButtonPress)
        {
            // Full braking at once with no ramp, unlike BrakeWithOutGear.
            Constants.brakeInput = 1.0f;

            // The lights switch only on the transition, not on every frame the button is held.
            if (!brakeLightStatus)
            {
                brakeLightStatus = true;
                CheckForBrakeLight();
            }
        }
        else
        {
            if (brakeLightStatus)
            {
                brakeLightStatus = false;
                CheckForBrakeLight();
            }

            Constants.brakeInput = 0;
        }
    }


    void BrakeWithOutGear()
    {

        if (isButtonPress)
        {

            // Above 2 units per second forward, the button brakes; at or below that, including
            // while already reversing, the same button drives backwards.
            if (currentSpeed > 2.0f)
            {
                // Ramps at 1 per second, so half a second of holding from 0 gives 0.5.
                Constants.brakeInput = Mathf.MoveTowards(Constants.brakeInput, 1.0f, Time.deltaTime * 1.0f);

                if (!brakeLightStatus)
                {
                    brakeLightStatus = true;
                    CheckForBrakeLight();
                }

            }
            else
            {


                // Reaches -1 after about a third of a second at 3 per second; brakeInput is forced
                // to 0 so braking and reversing never act together.
                Constants.reverseInput = Mathf.MoveTowards(Constants.reverseInput, -1.0f, Time.deltaTime * 3.0f);
                Constants.brakeInput = 0.0f;
                if (brakeLightStatus)
                {
                    brakeLightStatus = false;
                    CheckForBrakeLight();
                }

            }


        }
        else
        {
            if (brakeLightStatus)
            {
                brakeLightStatus = false;
                CheckForBrakeLight();
            }
            // Releasing clears both outputs at once rather than ramping them down.
            Constants.reverseInput = 0;
            Constants.brakeInput = 0;
        }


    }
}
