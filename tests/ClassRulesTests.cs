// The rules of the game's own classes that need no scene.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.CrossPromo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Checks game classes on objects built in code: a gun firing from the main camera at a zombie
/// sphere, zoom clamping, hex colour parsing, and a cached promo icon shown with no download. The
/// assembly runs tests one at a time because they share Host's static state and engine statics such
/// as Time and PlayerPrefs.
/// </summary>
public class GunTests
{
    readonly Gun gun;
    readonly DamageManager zombie;

    /// <summary>
    /// xUnit builds a new instance per test, so each test gets this fresh scene; the radius-1
    /// zombie sphere sits 10 units along +z, where the gun's shot is expected to land.
    /// </summary>
    public GunTests()
    {
        Host.Reset();
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        gun = new GameObject("Gun").AddComponent<Gun>();
        var body = new GameObject("Zombie");
        body.transform.position = new Vector3(0, 0, 10);
        body.AddComponent<SphereCollider>().radius = 1;
        zombie = body.AddComponent<DamageManager>();
    }

    [Fact]
    public void ZoomLevelStaysWithinTheGunsLevels()
    {
        var hand = new GameObject("Player").AddComponent<GunHanddle>();
        hand.CurrentGun = gun;
        // ZoomAdjust is expected to clamp: -1 from the start stays at 0, and 5 stops at the last
        // level.
        hand.ZoomAdjust(-1);
        Assert.Equal(0, gun.IndexZoom);
        hand.ZoomAdjust(5);
        Assert.Equal(gun.ZoomLevels.Length - 1, gun.IndexZoom);
        // One 0.1-second frame must bring the view to the chosen level; the second Zoom returns
        // NormalFOV.
        hand.Zoom();
        Host.Frame(0.1f);
        Assert.Equal(gun.ZoomLevels[gun.ZoomLevels.Length - 1], Camera.main.fieldOfView);
        hand.Zoom();
        Host.Frame(0.1f);
        Assert.Equal(gun.NormalFOV, Camera.main.fieldOfView);
    }

    [Fact]
    public void DisabledGunLandsNoShot()
    {
        gun.Shoot();
        Assert.Equal(100 - gun.Damage, zombie.hp);
        gun.enabled = false;
        gun.Shoot();
        Assert.Equal(100 - gun.Damage, zombie.hp);
    }
}

public class CrossPromoUtilsTests
{
    [Fact]
    public void HexColourWithOrWithoutHash()
    {
        // 0x80 is 128, and 128/255 gives the 0.502 green; alpha comes out 1 with or without the
        // hash.
        Assert.Equal("RGBA(1.000, 0.502, 0.000, 1.000)", Utils.HexStrToColor("#FF8000").ToString());
        Assert.Equal("RGBA(0.000, 1.000, 0.000, 1.000)", Utils.HexStrToColor("00FF00").ToString());
    }
}

public class CacheImageTests
{
    [Fact]
    public void CachedIconIsShownWithoutDownload()
    {
        Host.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 7, 0, 0, 0, 5 };
        File.WriteAllBytes(Utils.GetImagePath(), png);
        foreach (string key in new[] { "Cross_Promo_AppFrameColor", "Cross_Promo_App_NewTextColor", "Cross_Promo_App_PlayBtnColor", "Cross_Promo_App_PlayBtnTextColor" })
            PlayerPrefs.SetString(key, "RGBA(1.000, 0.000, 0.000, 1.000)");
        var promo = new GameObject("CrossPromo");
        // Kept inactive so AddComponent runs no Awake before the fields below are set.
        promo.SetActive(false);
        var controller = promo.AddComponent<CrossPromoController>();
        CrossPromoController.instance = controller;
        controller.PromoWindow = new GameObject("PromoWindow");
        controller.PromoWindow.SetActive(false);
        controller.PromoImage = new GameObject("PromoImage").AddComponent<Image>();
        controller.FrameImage = controller.NewTextImage = controller.PlayBtnText = controller.PromoImage;
        controller.PlayBtn = controller.PromoImage.gameObject.AddComponent<Button>();
        var cache = new GameObject("Cache").AddComponent<cache_image>();

        cache.getCachedWWW("file:///no/such/icon.png");
        Host.Frame(0.1f);

        Assert.True(controller.PromoWindow.activeSelf);
        Assert.Equal(7, controller.PromoImage.sprite.texture.width);
        Assert.Equal(Color.red.ToString(), controller.FrameImage.color.ToString());
    }
}
