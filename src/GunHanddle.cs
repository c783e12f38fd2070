using UnityEngine;

/// <summary>
/// Hands the player's shoot and zoom buttons on to the gun in hand.
/// </summary>
public class GunHanddle : MonoBehaviour
{
    public Gun CurrentGun;

    public void Shoot()
    {
        CurrentGun.Shoot();
    }

    public void Zoom()
    {
        CurrentGun.Zooming = !CurrentGun.Zooming;
    }

    // The zoom level stays within the gun's levels.
    public void ZoomAdjust(int step)
    {
        CurrentGun.IndexZoom = Mathf.Clamp(CurrentGun.IndexZoom + step, 0, CurrentGun.ZoomLevels.Length - 1);
    }
}
