using UnityEngine;
using System.Collections;

/// <summary>
/// Spins the wheel around x each frame; the step depends on frame rate, not on time.
/// </summary>
public class carWheelRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
    }

    IEnumerator WaitforSec()
    {
        yield return new WaitForSeconds(3);
        Debug.Log("3 Sec Later");
        yield return new WaitForSeconds(3);
        Debug.Log("6 Sec Later");
    }

    // Update is called once per frame
    void Update () {
        // rotation.x is a quaternion part between -1 and 1, so the step is about 4 to 6 degrees a
        // frame.
        transform.Rotate(new Vector3(transform.rotation.x + 5, 0, 0));
	}
}
