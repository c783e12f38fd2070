// The four scenes, built in code with what their scripts look up. Objects are named as the fields
// they fill; art and sound are blank placeholders.
using System.Linq;
using EZCameraShake;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Velnotia.CrossPromo;

/// <summary>
/// Each scene builder here creates its objects in code and fills the public fields of the game's
/// scripts by hand. Register hands the builders to Host by name and build index.
/// </summary>
public static class Scenes
{
    /// <summary>The cross promo's descriptor address, a setting of the example.</summary>
    public static string PromoUrl = "";

    public static void Register()
    {
        // Index 0 must be the menu, because Example.Start opens the game with LoadScene(0).
        Host.RegisterScene("MainMenu", 0, MainMenu);
        Host.RegisterScene("GamePlay", 1, GamePlay);
        Host.RegisterScene("GamePlay 1", 2, GamePlayLevels);
        Host.RegisterScene("MissionMode", 3, MissionMode);
    }

    /// <summary>
    /// A null parent leaves the object at the scene root. An inactive object still exists and can
    /// be stored in fields, so scripts can switch it on later.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name, parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Only x and z are set and y is always 0. The same object comes back so calls can be chained,
    /// as in At(Obj(...), x, z).
    /// </summary>
    static GameObject At(GameObject go, float x, float z)
    {
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component =>
        Obj(name, parent, active).AddComponent<T>();

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The Image is added before the Button. Example.Show checks Text first, then Button, then
    /// Image, so an object made here is listed as a button rather than an image.
    /// </summary>
    static Button Btn(string name, Transform parent)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    static GameObject Pic(string name, Transform parent, bool active = true) => Add<Image>(name, parent, active).gameObject;

    /// <summary>
    /// Elements are named by index. For example, Pics("locks", 10, ...) gives locks[0] to locks[9].
    /// </summary>
    static GameObject[] Pics(string name, int count, Transform parent, bool active = true) =>
        Enumerable.Range(0, count).Select(i => Pic(name + "[" + i + "]", parent, active)).ToArray();

    /// <summary>
    /// The floats are read as x,z pairs, making xz.Length / 2 points. For example,
    /// Points("truckWaypoints", null, 0, 30, -15, 25) gives truckWaypoints[0] at (0,0,30) and
    /// truckWaypoints[1] at (-15,0,25).
    /// </summary>
    static Transform[] Points(string name, Transform parent, params float[] xz) =>
        Enumerable.Range(0, xz.Length / 2).Select(i => At(Obj(name + "[" + i + "]", parent), xz[2 * i], xz[2 * i + 1]).transform).ToArray();

    /// <summary>
    /// The clip is mono at 44100 Hz, with the sample count truncated. A 0.2 s clip is 8820 samples.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static AudioSource Source(string name, Transform parent, AudioClip clip)
    {
        AudioSource source = Add<AudioSource>(name, parent);
        source.clip = clip;
        return source;
    }

    static SphereCollider Sphere(GameObject go, float radius, bool trigger = false)
    {
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = trigger;
        return sphere;
    }

    /// <summary>The pieces every scene has: EventSystem, GuiManager with its panels and star rows, LevelManager, SoundManager.</summary>
    static GuiManager Common(out Transform[] panels, out LevelManager levels, int soundPanel)
    {
        // soundPanel chooses which panel holds the soundOn/soundOff buttons: 10 (settings) in the
        // menu and 4 (pause) in a level.
        Add<EventSystem>("EventSystem");
        Transform canvas = Obj("Canvas").transform;
        GuiManager gui = Add<GuiManager>("GuiManager");
        // All eleven panels are created inactive under Canvas. The out array gives callers their
        // transforms to parent further pieces.
        gui.uiPanels = Enumerable.Range(0, 11).Select(i => Obj("uiPanels[" + i + "]", canvas, false)).ToArray();
        panels = gui.uiPanels.Select(p => p.transform).ToArray();
        // Each row has five stars. The simpleStar rows start shown and the stars rows start
        // hidden.
        gui.simpleStar = Pics("simpleStar", 5, panels[0]);
        gui.stars = Pics("stars", 5, panels[0], false);
        gui.simpleStar2 = Pics("simpleStar2", 5, panels[6]);
        gui.stars2 = Pics("stars2", 5, panels[6], false);
        gui.stars3 = Pics("stars3", 5, panels[4], false);
        gui.hintImage = Pic("hintImage", canvas);
        gui.NextButton = Btn("NextButton", panels[6]);

        levels = Add<LevelManager>("LevelManager");
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.MusicAudioSource = Source("MusicAudioSource", sound.transform, Clip("music", 30));
        sound.SoundAudioSource = Source("SoundAudioSource", sound.transform, Clip("blast", 2));
        sound.ButtonAudioSource = Source("ButtonAudioSource", sound.transform, Clip("click", 0.2f));
        // These two sources get no clip here.
        sound.ZombieAudioSource = Source("ZombieAudioSource", sound.transform, null);
        sound.PlayerAudioSource = Source("PlayerAudioSource", sound.transform, Clip("footsteps", 0.5f));
        sound.evilLaughSource = Source("evilLaughSource", sound.transform, null);
        sound.endLaugh = Clip("endLaugh", 3);
        sound.zombieSounds = new[] { Clip("zombieSounds[0]", 2), Clip("zombieSounds[1]", 3) };
        sound.soundOn = Btn("soundOn", panels[soundPanel]).gameObject;
        sound.soundOff = Btn("soundOff", panels[soundPanel]).gameObject;
        return gui;
    }

    // Panels: 0 main, 1 levels, 2 play, 3 missions, 7 guns, 8 about, 9 daily reward, 10 settings.
    static void MainMenu()
    {
        // cam1 carries the MainCamera tag, so Camera.main, used by Example.Aim, resolves to it.
        // cam2 starts inactive.
        GameObject cam1 = Obj("cam1");
        cam1.tag = "MainCamera";
        cam1.AddComponent<Camera>();
        cam1.AddComponent<Animator>();
        GameObject cam2 = Obj("cam2", null, false);
        cam2.AddComponent<Camera>();

        GuiManager gui = Common(out Transform[] panels, out LevelManager levels, 10);
        // Common keeps Canvas local, so it is found again as the parent of panel 0.
        Transform canvas = panels[0].parent;
        gui.cam1 = cam1;
        gui.cam2 = cam2;
        gui.totalcash = Label("totalcash", panels[0]);
        gui.levlsopen = Label("levlsopen", panels[1]);
        gui.aboutUsVersionText = Label("aboutUsVersionText", panels[8]);
        gui.bullet1 = Pic("bullet1", panels[2], false);
        gui.bullet2 = Pic("bullet2", panels[2], false);
        gui.bullet3 = Pic("bullet3", panels[2], false);
        gui.sprite = Pic("sprite", panels[7], false);
        gui.descriptionPanels = Pics("descriptionPanels", 3, panels[7], false);

        levels.loadingImge = Obj("loadingImge", canvas);
        Image bar = Add<Image>("loadingBar", levels.loadingImge.transform);
        // With fillAmount 0, Example.Show lists the bar as "(image 0%)".
        bar.fillAmount = 0;
        levels.levelButtons = Enumerable.Range(0, 10).Select(i => Btn("levelButtons[" + i + "]", panels[1])).ToArray();
        levels.locks = Pics("locks", 10, panels[1]);
        // Ten level buttons with ten locks, and four mission buttons with four locks. Of these,
        // only locks[0] starts hidden.
        levels.locks[0].SetActive(false);
        levels.levelButtons2 = Enumerable.Range(0, 4).Select(i => Btn("levelButtons2[" + i + "]", panels[3])).ToArray();
        levels.locks2 = Pics("locks2", 4, panels[3]);

        OpporunityScript offer = Add<OpporunityScript>("OpporunityScript");
        offer.m_TimerinMins = 5;
        offer.OfferButton = Btn("OfferButton", canvas).gameObject;
        offer.m_timerText = Label("m_timerText", offer.OfferButton.transform);
        offer.m_ChoiceText = Label("m_ChoiceText", offer.OfferButton.transform);

        // cache_image and CrossPromoController share one object. LoadIcon ends by calling
        // CrossPromoController.instance.show_cross_promo_Add. DescriptorUrl is empty when neither
        // --promo nor ZOMBIE_PROMO_URL is given.
        GameObject promo = Obj("CrossPromo");
        promo.AddComponent<cache_image>();
        CrossPromoController controller = promo.AddComponent<CrossPromoController>();
        controller.DescriptorUrl = PromoUrl;
        // The promo window starts inactive, and its parts are built inside it.
        controller.PromoWindow = Obj("PromoWindow", canvas, false);
        Transform window = controller.PromoWindow.transform;
        controller.PromoImage = Add<Image>("PromoImage", window);
        controller.FrameImage = Add<Image>("FrameImage", window);
        controller.NewTextImage = Add<Image>("NewTextImage", window);
        controller.PlayBtn = Btn("PlayBtn", window);
        controller.PlayBtnText = Add<Image>("PlayBtnText", controller.PlayBtn.transform);
        controller.OkBtn = Btn("OkBtn", window);
    }

    static void GamePlay()
    {
        Level();
        Orcs();
    }

    static void GamePlayLevels()
    {
        // levelKills holds ten entries, from 3 to 12. toalnum is reached through
        // GuiManager.instance, since Level keeps its panels local.
        LevelManager levels = Level();
        levels.levelKills = new[] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
        levels.toalnum = Label("toalnum", GuiManager.instance.uiPanels[3].transform);
        Orcs();
        // This finds the object that Level tagged "Player".
        GameObject player = GameObject.FindGameObjectWithTag("Player");

        // With the gun's Damage of 25, the truck's 50 health reaches 0 after two hits. Its path
        // runs from (15,0,25) to (0,0,30), a distance of about 15.8, which takes about 7.9 s at
        // speed 2, and then on to (-15,0,25).
        GameObject truck = At(Obj("Truck"), 15, 25);
        Sphere(truck, 2);
        TruckHealth truckHealth = truck.AddComponent<TruckHealth>();
        truckHealth.truckHealth = 50;
        truckHealth.fireParticles = Obj("truckFire", truck.transform);
        FollowPath path = truck.AddComponent<FollowPath>();
        path.speed = 2;
        path.waypoints = Points("truckWaypoints", null, 0, 30, -15, 25);
        Add<carWheelRotate>("wheel", truck.transform);
        Add<carWheelRotate>("wheel", truck.transform);

        // One shot of 25 takes the drum's strength of 25 to 0.
        GameObject drum = At(Obj("OilDrum"), -8, 18);
        drum.AddComponent<Rigidbody>().isKinematic = true;
        Sphere(drum, 1);
        OilDrum oilDrum = drum.AddComponent<OilDrum>();
        oilDrum.drumStrength = 25;
        oilDrum.fireParticles = Obj("drumFire", drum.transform);
        // Enemy1 to Enemy5 stand at x -12, -10, -8, -6 and -4 with z 22. Each has one waypoint
        // straight ahead at z 8. Their hp of 50 reaches 0 on the second hit of 25, when
        // DamageManager counts the kill.
        GameObject[] enemies = Enumerable.Range(1, 5).Select(i =>
        {
            GameObject enemy = At(Obj("Enemy" + i), -14 + 2 * i, 22);
            Sphere(enemy, 1);
            enemy.AddComponent<Animation>();
            enemy.AddComponent<DamageManager>().hp = 50;
            enemy.AddComponent<FollowPath>().waypoints = Points("enemyWaypoints", null, -14 + 2 * i, 8);
            return enemy;
        }).ToArray();
        oilDrum.Enemy1 = enemies[0];
        oilDrum.Enemy2 = enemies[1];
        oilDrum.Enemy3 = enemies[2];
        oilDrum.Enemy4 = enemies[3];
        oilDrum.Enemy5 = enemies[4];

        // The shake zone is a trigger sphere of radius 3 at (0,0,8). ShakeByDistance is placed at
        // (30,0,0) and measures from the player found above.
        GameObject zone = At(Obj("ShakeOnTrigger"), 0, 8);
        Sphere(zone, 3, true);
        zone.AddComponent<ShakeOnTrigger>();
        At(Obj("ShakeByDistance"), 30, 0).AddComponent<ShakeByDistance>().Player = player;
    }

    // Missions 0 and 2 leave the Person a clear way to the SafeZone; in 1 and 3 a zombie stands on it.
    static void MissionMode()
    {
        Level();
        MissionLevelController missions = Add<MissionLevelController>("MissionLevelController");
        missions.Player = GameObject.FindGameObjectWithTag("Player").transform;
        // PlayerPos gives two starts, at (0,0,-5) and (5,0,-5).
        missions.PlayerPos = Points("PlayerPos", null, 0, -5, 5, -5);
        float[] zombieZ = { -70, 20, -75, 25 };
        // Each LevelData holder is inactive and holds one zombie at x 0 and z zombieZ[i]. For
        // example, holder 1 puts it at (0,0,20), short of the SafeZone at z 40.
        missions.LevelData = Enumerable.Range(0, 4).Select(i =>
        {
            GameObject data = Obj("LevelData[" + i + "]", null, false);
            At(Zombie("Zombie", data.transform), 0, zombieZ[i]);
            return data;
        }).ToArray();
        // StartPanel sits directly under Canvas and starts active.
        missions.StartPanel = Obj("StartPanel", GuiManager.instance.uiPanels[0].transform.parent);
        GameObject story = Obj("StartText", missions.StartPanel.transform);
        story.AddComponent<Text>();
        // The typewriter shares its object with the Text it writes into. Its sound clip of 0.05 s
        // is 2205 samples.
        TypeWriterEffect typing = story.AddComponent<TypeWriterEffect>();
        typing.word = "Get the survivor to the safe zone";
        typing.delayTime = 0.05f;
        typing.typeSound = Clip("typeSound", 0.05f);

        GameObject person = Obj("Person");
        // ZombieAnimator.Hit tells the Person from the player by this tag.
        person.tag = "Person";
        Sphere(person, 0.5f);
        person.AddComponent<NavMeshAgent>();
        person.AddComponent<Animator>();
        person.AddComponent<NavigationScript>();
        GameObject safeZone = At(Obj("SafeZone"), 0, 40);
        safeZone.tag = "SafeZone";
        Sphere(safeZone, 2, true);
    }

    /// <summary>
    /// NavigationScript must be on the same object, because ZombieAnimator looks it up with
    /// GetComponent. The collider also shares the object, so Gun.Shoot's hit.collider finds
    /// DamageManager and RandomlyActivate, and calls HitSound. Two hits of 25 finish the 50 hp.
    /// </summary>
    static GameObject Zombie(string name, Transform parent)
    {
        GameObject zombie = Obj(name, parent);
        zombie.tag = "Zombie";
        Sphere(zombie, 1);
        zombie.AddComponent<NavMeshAgent>();
        zombie.AddComponent<Animator>();
        zombie.AddComponent<NavigationScript>();
        zombie.AddComponent<ZombieAnimator>();
        zombie.AddComponent<DamageManager>().hp = 50;
        RandomlyActivate voice = zombie.AddComponent<RandomlyActivate>();
        voice.zombieSounds = new[] { Clip("growl", 2), Clip("moan", 3) };
        voice.hitSound = Clip("hitSound", 0.5f);
        return zombie;
    }

    static void Orcs()
    {
        OrcGenerator orcs = Add<OrcGenerator>("OrcGenerator");
        // orcsPoll holds what Host.Prefab returns for two zombies built here.
        orcs.orcsPoll = new[] { Host.Prefab(Zombie("Zombie1", null)), Host.Prefab(Zombie("Zombie2", null)) };
        // Spawn points are at (0,0,30), (20,0,25) and (-20,0,25). Target points are at (0,0,0) and
        // (5,0,0).
        orcs.genetationPoint = Points("genetationPoint", null, 0, 30, 20, 25, -20, 25);
        orcs.regenerationTime = 6;
        orcs.generateLimit = 10;
        orcs.orcTargetPoints = Points("orcTargetPoints", null, 0, 0, 5, 0).Select(t => t.gameObject).ToArray();
    }

    // Panels: 3 in play, 4 pause, 5 failed, 6 complete, 9 start.
    static LevelManager Level()
    {
        GameObject player = Obj("Player");
        player.tag = "Player";
        Sphere(player, 1.5f);
        FPSController motor = player.AddComponent<FPSController>();
        GunHanddle hand = player.AddComponent<GunHanddle>();
        GameObject camera = Obj("MainCamera", player.transform);
        camera.tag = "MainCamera";
        // The camera is set 0.6 above the player before CameraShaker is added. The shaker's Awake
        // takes this local position as the rest point it offsets from.
        camera.transform.localPosition = new Vector3(0, 0.6f, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();
        camera.AddComponent<CameraShaker>();
        camera.AddComponent<ShakeOnKeyPress>();
        // The camera is tagged MainCamera, so Gun.Shoot casts its ray from here along the player's
        // view. The Damage of 25 sets the hit counts given for the truck, drum and bodies.
        hand.CurrentGun = Add<Gun>("Gun", camera.transform);
        hand.CurrentGun.Damage = 25;
        GameObject actionCam = Obj("actionCam");
        actionCam.tag = "actioncam";

        // The sound buttons go on panel 4, the pause panel.
        GuiManager gui = Common(out Transform[] panels, out LevelManager levels, 4);
        gui.gunHanddle = hand;
        gui.FPSmotor = motor;
        gui.highScore = Label("highScore", panels[3]);
        gui.bloodImage = Pic("bloodImage", panels[3], false);
        gui.headShot = Pic("headShot", panels[3], false);
        gui.scarImage = Pics("scarImage", 4, panels[3], false);
        gui.mode = Label("mode", panels[0].parent, "Zombie attack").gameObject;
        gui.skybox1 = new Material { name = "day" };
        gui.skybox2 = new Material { name = "night" };
        gui.totalkills_fail = Label("totalkills_fail", panels[5]);
        gui.totalCash_fail = Label("totalCash_fail", panels[5]);
        gui.totalkills_clear = Label("totalkills_clear", panels[6]);
        gui.totalCash_clear = Label("totalCash_clear", panels[6]);
        // Each array has one element, and that element is null.
        levels.levelButtons = new Button[1];
        levels.levelButtons2 = new Button[1];

        PlayerHealth health = player.AddComponent<PlayerHealth>();
        // ZombieAnimator.Hit reaches this component through PlayerHealth.instance.
        health.playerHealth = 100;
        health.damageFactor = 10;
        health.health = Label("health", panels[3]);
        health.healthIndicator = Add<Image>("healthIndicator", panels[3]);
        return levels;
    }
}
