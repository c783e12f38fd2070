/*
 * Holds five enemies in place until the drum is destroyed or an enemy is killed. Start freezes
 * their path following and frees the drum's physics half a second later. Once drumStrength reaches
 * zero, Update acts once: it spawns fire, sets the hp of Enemy1 and Enemy2 to zero and lets Enemy3
 * to Enemy5 move. EnemyKilledFirst instead sends every enemy that remains along its path.
 */
using UnityEngine;
using UnityEngine.AI;
public class OilDrum : MonoBehaviour
{

    private static OilDrum Instance;//Single Instance Of The Class
    public static OilDrum instance
    {
        get
        {
            return Instance;
        }
    }
    public int drumStrength;
    public GameObject fireParticles;
    public GameObject Enemy1, Enemy2, Enemy3, Enemy4, Enemy5;
    public bool onceFlag;
    void Awake()
    {
        Instance = this; //Creating Reference Of This Class...
    }
    // Use this for initialization
    void Start()
    {

        Enemy1.gameObject.GetComponent<FollowPath>().enabled = false;
        Enemy2.gameObject.GetComponent<FollowPath>().enabled = false;
        Enemy3.gameObject.GetComponent<FollowPath>().enabled = false;
        Enemy4.gameObject.GetComponent<FollowPath>().enabled = false;
        Enemy5.gameObject.GetComponent<FollowPath>().enabled = false;
        onceFlag = true;
        fireParticles.SetActive(false);
        // The drum stays kinematic for its first 0.5 s, and DrumKinematicFalse is called by name.
        this.Invoke("DrumKinematicFalse", 0.5f);
    }
    void DrumKinematicFalse()
    {
        this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }
    // Update is called once per frame
    void Update()
    {

        if (drumStrength <= 0 && onceFlag)
        {
            Debug.Log("TRUCK DESTROYED");
            // Instantiate makes a copy and the original is also switched on, so two fire objects
            // end up active.
            Instantiate(fireParticles);
            fireParticles.SetActive(true);
            onceFlag = false;
            // Enemy1 and Enemy2 may already be destroyed, as in EnemyKilledFirst.
            if (Enemy1)
            {
                Enemy1.gameObject.GetComponent<DamageManager>().hp = 0;
            }
            if (Enemy2)
            {
                Enemy2.gameObject.GetComponent<DamageManager>().hp = 0;
            }
            // Enemy3 to Enemy5 are used without checks, so they must still exist here and in
            // EnemyKilledFirst.
            Enemy3.gameObject.GetComponent<FollowPath>().enabled = true;
            Enemy4.gameObject.GetComponent<FollowPath>().enabled = true;
            Enemy5.gameObject.GetComponent<FollowPath>().enabled = true;
            SoundManager.instance.SoundAudioSource.Play();
        }

    }
    public void EnemyKilledFirst()
    {
        if (Enemy1)
        {
            Enemy1.gameObject.GetComponent<FollowPath>().enabled = true;
            Enemy1.GetComponent<Animation>().CrossFade("RunForwardFastNoGun");
        }
        if (Enemy2)
        {
            Enemy2.gameObject.GetComponent<FollowPath>().enabled = true;
            Enemy2.GetComponent<Animation>().CrossFade("RunForwardFastNoGun");
        }
        Enemy3.gameObject.GetComponent<FollowPath>().enabled = true;
        Enemy4.gameObject.GetComponent<FollowPath>().enabled = true;
        Enemy5.gameObject.GetComponent<FollowPath>().enabled = true;
        
    }
}
