using UnityEngine;

/// <summary>
/// Moves the player along its own facing.
/// </summary>
public class FPSController : MonoBehaviour
{
    public float Speed = 5;
    // Set by the last Boost; 1 until then.
    public float BoostMultiplier = 1;

    public void Move(Vector3 direction)
    {
        transform.position = transform.position + transform.TransformDirection(direction) * Speed * Time.deltaTime * BoostMultiplier;
    }

    public void Boost(float multiplier)
    {
        BoostMultiplier = multiplier;
    }
}
