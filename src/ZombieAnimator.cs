using UnityEngine;

/// <summary>
/// Plays a zombie's Walk, Run and Attack states; while attacking it hits its target at an interval.
/// </summary>
[RequireComponent(typeof(Animator))]
public class ZombieAnimator : MonoBehaviour
{
    public float attackInterval = 1;
    bool personCaught;

    public void Walk()
    {
        CancelInvoke("Hit");
        GetComponent<Animator>().Play("Walk");
    }

    public void Run()
    {
        CancelInvoke("Hit");
        GetComponent<Animator>().Play("Run");
    }

    public void Attack()
    {
        GetComponent<Animator>().Play("Attack");
        GetComponent<NavigationScript>().LookAtPlayer();
        InvokeRepeating("Hit", attackInterval, attackInterval);
    }

    // The Person dies once; any other target is the player.
    void Hit()
    {
        GameObject target = GetComponent<NavigationScript>().target;
        if (target.CompareTag("Person"))
        {
            if (!personCaught)
            {
                personCaught = true;
                target.GetComponent<NavigationScript>().StopSuddenly();
            }
        }
        else
        {
            PlayerHealth.instance.ReduceHealth();
            GuiManager.instance.ShowScarOnHit();
        }
    }
}
