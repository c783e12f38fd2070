/*
 * Starts a lasting shake and mutes it at once, then fades it in over 1 s when Player enters the
 * trigger and out over 3 s when Player leaves.
 */
using UnityEngine;

public class ShakeOnTrigger : MonoBehaviour
{
    private EZCameraShake.CameraShakeInstance _shakeInstance;
    void Start()
    {
        _shakeInstance = EZCameraShake.CameraShaker.Instance.StartShake(2.0f, 15.0f, 2.0f); // Magnitude=2, Roughness=15, FadeInTime=2
        _shakeInstance.StartFadeOut(0);
        // Keeps the faded instance so it can be faded in again.
        _shakeInstance.DeleteOnInactive = false;
    }
    void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("Player"))
        {
            _shakeInstance.StartFadeIn(1);
        }
    }
    void OnTriggerExit(Collider c)
    {
        if (c.CompareTag("Player"))
        {
            _shakeInstance.StartFadeOut(3);
        }
    }
}
