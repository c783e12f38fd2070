/*
 * Keeps one constant camera shake running and scales its strength by distance from Player.
 */
using UnityEngine;

public class ShakeByDistance : MonoBehaviour
{
    public GameObject Player;

    private EZCameraShake.CameraShakeInstance _shakeInstance;

    public float Distance = 10f;

    void Start()
    {
        _shakeInstance = EZCameraShake.CameraShaker.Instance.StartShake(2f, 14f, 0f); // Magnitude=2, Roughness=14, FadeInTime=0
    
    }
    void Update()
    {
        float distance = Vector3.Distance(Player.transform.position, transform.position);

        // With Distance 10 and the player 4 away, the scale is 0.6; at 10 or more it is 0.
        _shakeInstance.ScaleMagnitude = 1 - Mathf.Clamp01(distance / Distance);
    }
}
