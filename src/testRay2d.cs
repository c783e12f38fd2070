using UnityEngine;

/// <summary>
/// Logs the 2D collider hit by a ray going up from the mouse position on a left click.
/// </summary>
public class testRay2d : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Screen pixels are used as world coordinates here, so hits only match when both
            // spaces line up.
            RaycastHit2D sphere = Physics2D.Raycast(Input.mousePosition, Vector2.up);
            if (sphere)
            {
                Debug.Log("Button Activated" + sphere.collider.name);
            }
            else
            {
                Debug.Log("Nothing hit");
            }
        }
    }
}
