/*
 * Once truckHealth reaches zero or below, lowers the level's kill count one time, shows fire and
 * stops the truck's path following.
 */
using UnityEngine;

public class TruckHealth : MonoBehaviour
{
    public int truckHealth;
    public GameObject fireParticles;
    public bool onceFlag;

    // Use this for initialization
    void Start()
    {
        onceFlag = true;
        fireParticles.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        if (truckHealth <= 0 && onceFlag)
        {
            // LevelManager.Update watches this count and reports completion at zero.
            LevelManager.instance.currentLevelKills--;
            Debug.Log("TRUCK DESTROYED");
            Instantiate(fireParticles);
            fireParticles.SetActive(true);
            onceFlag = false;
            gameObject.GetComponent<FollowPath>().speed = 0;
        }

    }
}
