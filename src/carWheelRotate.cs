using UnityEngine;
using System.Collections;

/// <summary>
/// Spins the wheel around x each frame, by the time the frame took.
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
        // 300 degrees a second: 5 a frame at 60 frames a second, whatever the frame rate.
        transform.Rotate(new Vector3(300 * Time.deltaTime, 0, 0));
	}
}
