using UnityEngine;

/// <summary>
/// The player's gun: its scope and its shot along the main camera's view.
/// </summary>
public class Gun : MonoBehaviour
{
    public int IndexZoom;
    public bool Zooming;
    // Fields of view of the scope's levels, and the one without the scope.
    public float[] ZoomLevels = { 40, 25, 15 };
    public float NormalFOV = 60;
    public int Damage = 10;

    void Update()
    {
        Camera.main.fieldOfView = Zooming ? ZoomLevels[Mathf.Clamp(IndexZoom, 0, ZoomLevels.Length - 1)] : NormalFOV;
    }

    /// <summary>
    /// A disabled gun (paused, or the level over) lands no shot.
    /// </summary>
    public void Shoot()
    {
        RaycastHit hit;
        if (!enabled || !Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit))
        {
            return;
        }
        DamageManager body = hit.collider.GetComponent<DamageManager>();
        if (body != null)
        {
            body.hp -= Damage;
            RandomlyActivate sound = hit.collider.GetComponent<RandomlyActivate>();
            if (sound != null)
            {
                sound.HitSound();
            }
        }
        TruckHealth truck = hit.collider.GetComponent<TruckHealth>();
        if (truck != null)
        {
            truck.truckHealth -= Damage;
        }
        OilDrum drum = hit.collider.GetComponent<OilDrum>();
        if (drum != null)
        {
            drum.drumStrength -= Damage;
        }
    }
}
