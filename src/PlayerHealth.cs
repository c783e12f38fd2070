using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public bool onced;
    /// <summary>
    /// Static, so every PlayerHealth shares one lerp position.
    /// </summary>
    private static float t;
    //This is the static instance that allows us to access HealthBar from anywhere in our code
    //but will not allow more than one to be created.
    private static PlayerHealth Instance = null;
    //We need two floats, the maximum value the lerp can take (100%) and the minimum (0%)
    //(If you're not using floats change this to be whatever type you're using, e.g integers)
    public float maximum = 100;
    public float minimum;
    //playerHealth is the value that we're changing.
    public float playerHealth;
    //damageFactor is the amount of damage you want to apply to the player's health when it is hit.
    public float damageFactor;
    //This is the text component that will display the health of the player
    public Text health;

    //This is the healthbar image. Need a reference to set the fill to our lerped value.
    public Image healthIndicator;

    public static PlayerHealth instance
    {
        get
        {
            return Instance;
        }
    }

    void Awake()
    {
        //Create a static reference to the object when start is called
        Instance = this;
        onced = false;
    }

    // Use this for initialization
    void Start()
    {
        //This line is to make sure the minimum and the maximum are set by player health at
        //the start. If you leave these as the defaults it'll get the player's health and
        //apply that to the maximum and minimum instead.

        minimum = maximum = playerHealth;
        // Start makes maximum and minimum both equal the starting health, so the bar is steady
        // until the first hit.
        onced = false;
    }

    // Update is called once per frame
    void Update()
    {
        //We're using the fill amount of the healthIndicator to apply our lerped value to the
        //game's UI. We use Mathf.Lerp and pass both the maximum and minimum into it, plus a decimal
        //from 0-1 (called in this instance "t") to relate where it should be.
        healthIndicator.fillAmount = Mathf.Lerp(maximum, minimum, t) / 100f;
        //Then we apply t by adding some time to it.
        t += 0.5f * Time.deltaTime;
        //If the lerp has reached it's end, the bar stays at the new health: the maximum takes the
        //minimum's value, so both ends of the lerp are the same. We then reset t.
        if (t > 1)
        {
            maximum = minimum;
            t = 0;
        }
        //We then apply the player's actual health to the text component.
        health.text = playerHealth.ToString();
    }

    //Applies damage to the player when hit.
    public void ReduceHealth()
    {
        // Once health is -1 or lower, further hits are ignored.
        if(playerHealth <= -1)
        {
            return;
        }
        //We set the maximum to what the players health was before.
        maximum = healthIndicator.fillAmount * 100f;
        //Apply damagefactor to player health
        playerHealth -= damageFactor;
        //Set minimum to the new health of the player
        minimum = playerHealth;
        //Reset the lerp with t
        t = 0;
        //Shake the camera on every hit.
        if (EZCameraShake.CameraShaker.Instance != null)
        {
            // Magnitude 8, roughness 1, fade in 1 second, fade out 1 second.
            EZCameraShake.CameraShaker.Instance.ShakeOnce(8f, 1f, 1f, 1f);
        }
        //Change the colour of the HealthIndicator if the player is about to die.
        //This is really easy, just find out when the player has lost enough health so
        //that they're near to dying then change the colour of the healthbar to something to
        //show it's dangerous.
        //This is all handled through "ifs" checking each value in the Health Indicator.
        if (playerHealth <= -1 && !onced)
        {
            AplovinAd.instance.TriggerSpecfic();
            onced = true;
            GuiManager.instance.OnGameOver();
            SoundManager.instance.evilLaugh();
        }
        else if (playerHealth <= 20)
        {
            healthIndicator.color = Color.red;
        }
    }

}
