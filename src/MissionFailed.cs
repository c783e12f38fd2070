using UnityEngine;

/// <summary>
/// Logs when an object tagged "spine" hits this one.
/// </summary>
public class MissionFailed : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Debug.Log("MissionFailed Name " + gameObject.name);
    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "spine")
        {
            Debug.Log("MissionFailed");
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
