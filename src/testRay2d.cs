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
            // The click's screen pixels are turned into a world point before the ray is cast.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.up);
            if (hit)
            {
                Debug.Log("Button Activated" + hit.collider.name);
            }
            else
            {
                Debug.Log("Nothing hit");
            }
        }
    }
}
