/*
 * Steers a NavMeshAgent toward a tagged target every frame and, for zombies, switches animation
 * and speed by distance. Start picks the target: the Player, or in build index 3 a Person for
 * zombies and the SafeZone for persons. The three onceFlag fields make each state call
 * ZombieAnimator only on entry, because entering a state clears its own flag and sets the other
 * two. StopSuddenly ends the chase and reports game over two seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class NavigationScript : MonoBehaviour
{
    private static NavigationScript Instance;//Single Instance Of The Class
    public static NavigationScript instance
    {
        get
        {
            return Instance;
        }
    }
    public GameObject target;
    public bool onceFlagAttack, onceFlagRun, onceFlagWalk;

    void Awake()
    {
        Instance = this; //Creating Reference Of This Class...
    }
    // Use this for initialization
    void Start()
    {
        onceFlagWalk = onceFlagRun = onceFlagAttack = true;
        // Update reads target every frame, so an object with the chosen tag must exist.
        target = GameObject.FindGameObjectWithTag("Player");
        if(SceneManager.GetActiveScene().buildIndex == 3 && tag == "Zombie")
        {
            target = GameObject.FindGameObjectWithTag("Person");
        }
        if (SceneManager.GetActiveScene().buildIndex == 3 && tag == "Person")
        {
            target = GameObject.FindGameObjectWithTag("SafeZone");
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (tag == "Zombie")
        {
            float distanceFromTarget = Vector3.Distance(gameObject.transform.position, target.transform.position);
            // The destination is refreshed every frame, so the agent follows a moving target.
            gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(target.transform.position);
            if (SceneManager.GetActiveScene().buildIndex != 3)
            { 
                // Outside scene 3, a zombie up to 6 away attacks and stops, 7 to 25 runs at 7.5,
                // and 25 or more walks at 1.5. Between 6 and 7 no branch fires, so the last state
                // holds, and at exactly 25 the run branch is tested first.
                if (distanceFromTarget <= 6 && onceFlagAttack)
                {
                    gameObject.GetComponent<ZombieAnimator>().Attack();
                    gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;
                    onceFlagAttack = false;
                    onceFlagRun = true;
                    onceFlagWalk = true;
                }
                else if (distanceFromTarget <= 25 && distanceFromTarget >= 7 && onceFlagRun)
                {
                    gameObject.GetComponent<ZombieAnimator>().Run();
                    gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 7.5f;
                    if (SceneManager.GetActiveScene().buildIndex == 3)
                        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 6f;
                    onceFlagRun = false;
                    onceFlagAttack = true;
                    onceFlagWalk = true;
                }
                else if (distanceFromTarget >= 25 && onceFlagWalk)
                {
                    gameObject.GetComponent<ZombieAnimator>().Walk();
                    gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 1.5f;
                    onceFlagWalk = false;
                    onceFlagRun = true;
                    onceFlagAttack = true;
                }
            }
            if (SceneManager.GetActiveScene().buildIndex == 3)
            { 
                // In scene 3 the bands are wider: up to 2 attacks, 3 to 45 runs and ends at speed
                // 5.5, and 45 or more walks. A distance of 2.5 keeps the current state.
                if (distanceFromTarget <= 2 && onceFlagAttack)
                {
                    gameObject.GetComponent<ZombieAnimator>().Attack();
                    gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;
                    onceFlagAttack = false;
                    onceFlagRun = true;
                    onceFlagWalk = true;
                }
                else if (distanceFromTarget <= 45 && distanceFromTarget >= 3 && onceFlagRun)
                {
                    gameObject.GetComponent<ZombieAnimator>().Run();
                    gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 7.5f;
                    if (SceneManager.GetActiveScene().buildIndex == 3)
                        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 5.5f;
                    onceFlagRun = false;
                    onceFlagAttack = true;
                    onceFlagWalk = true;
                }
                else if (distanceFromTarget >= 45 && onceFlagWalk)
                {
                    gameObject.GetComponent<ZombieAnimator>().Walk();
                    gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 1.5f;
                    onceFlagWalk = false;
                    onceFlagRun = true;
                    onceFlagAttack = true;
                }
            }
        }
        else
        {
            // Any other tag just follows at speed 4, and its flags are reset each frame, so no
            // state is held.
            float distanceFromTarget = Vector3.Distance(gameObject.transform.position, target.transform.position);
            gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(target.transform.position);
            gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 4;
            onceFlagRun = false;
            onceFlagAttack = true;
            onceFlagWalk = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Only a Person reaching the SafeZone in scene 3 completes the level.
        if (SceneManager.GetActiveScene().buildIndex == 3 && tag == "Person" && other.tag == "SafeZone")
        {
            GuiManager.instance.OnLevelComplete();
        }
    }

    public void LookAtPlayer()
    {
        gameObject.transform.LookAt(target.transform, Vector3.up);
    }
    public void StopSuddenly()
    {
        // Freezes the animator and agent so neither moves the body, then turns it to 90 degrees on
        // x, keeping its y heading, and raises it by 0.3.
        GetComponent<Animator>().speed = 0;
        GetComponent<Animator>().enabled = false;
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0f;
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped = true;
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        transform.localEulerAngles = new Vector3(90, transform.localEulerAngles.y, 0);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.3f, transform.localPosition.z);
        // WaitSec is called by name two seconds later to show game over.
        Invoke("WaitSec", 2f);
    }

    void WaitSec()
    {
        GuiManager.instance.OnGameOver();
    }

}
