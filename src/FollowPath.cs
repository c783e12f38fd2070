using UnityEngine;

/// <summary>
/// While enabled, moves this object along its waypoints at speed and stops at the last one.
/// </summary>
public class FollowPath : MonoBehaviour
{
    public float speed = 4;
    public Transform[] waypoints;
    int current;

    void Update()
    {
        if (current >= waypoints.Length)
        {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, waypoints[current].position, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, waypoints[current].position) < 0.01f)
        {
            current++;
        }
    }
}
