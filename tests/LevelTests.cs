// The three game scenes, reached from the menu through the example.
using System;
using System.Linq;
using EZCameraShake;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game from its start menu through GameRun: Level and Start begin a fresh run, Do sends
/// the example's click, aim, key and wait commands, and the assertions check the state the game
/// scripts reach in between. The panel numbers the tests expect are 3 while playing, 4 paused, 5
/// failed and 6 cleared, with 0, 1 and 3 also used in the main menu. Each wait length is the window
/// within which a timed effect must have happened.
/// </summary>
public class LevelStartTests : GameRun
{
    [Fact]
    public void KillLevelStartsWithGunSkyPanelGoalAndNextOffOnLevelTen()
    {
        Level(10);
        GuiManager gui = GuiManager.instance;
        Assert.True(gui.gunHanddle.CurrentGun.enabled);
        // Hours 5 to 18 both count as day: at 18:59 Hour is 18 and skybox1 is wanted, while at
        // 19:00 or 4:59 skybox2 is.
        Assert.Same(DateTime.Now.Hour >= 5 && DateTime.Now.Hour <= 18 ? gui.skybox1 : gui.skybox2, RenderSettings.skybox);
        Assert.Equal(3, Panel);
        // Level 10 shows a goal of 12; KillTests expects 11 after one kill on this level.
        Assert.Equal("12", LevelManager.instance.toalnum.text);
        Assert.False(gui.NextButton.interactable);
        Assert.True(gui.mode && gui.hintImage.activeSelf);
        // The mode flag must be off within 5 seconds of play, and the hint image within 10.
        Do("wait 5");
        Assert.False(gui.mode);
        Do("wait 5");
        Assert.False(gui.hintImage.activeSelf);
    }

    [Fact]
    public void EndlessGameShowsTheHighScore()
    {
        // Saved resets Host and writes the save, so it must come before Start; the 2.8-second wait
        // covers loading the endless scene.
        Saved("highscore", 7);
        Start();
        Do("click GuiManager.OnStartLevel", "wait 2.8");
        Assert.Equal("GamePlay", Scene);
        Assert.Equal("7", GuiManager.instance.highScore.text);
    }
}

public class MovingTests : GameRun
{
    [Fact]
    public void WalkRunAndStop()
    {
        Level(1);
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        AudioSource footsteps = SoundManager.instance.PlayerAudioSource;
        Do("click GuiManager.Walk");
        float walked = player.position.z;
        Assert.True(walked > 0);
        Do("click GuiManager.Run");
        Assert.True(footsteps.isPlaying && GuiManager.instance.runFlag);
        Do("click GuiManager.Walk");
        // Running multiplies a walk step by 2.7: if the first Walk reached z = 1, the Walk after
        // Run must end at z = 3.7.
        Assert.Equal(walked * 2.7f, player.position.z - walked, 3);
        // A second of rest must end running and the footsteps; Stop right after Run silences them
        // at once.
        Do("wait 1");
        Assert.False(footsteps.isPlaying || GuiManager.instance.runFlag);
        Do("click GuiManager.Run", "click GuiManager.Stop");
        Assert.False(footsteps.isPlaying);
    }
}

public class ShootingTests : GameRun
{
    [Fact]
    public void ShotHurtsTheAimedZombieUnlessPausedAndZoomChangesTheView()
    {
        Level(1);
        DamageManager zombie = OrcGenerator.instance.transform.GetChild(0).GetComponent<DamageManager>();
        // One F press leaves the aimed zombie at 25 hp with its hit sound loaded; while paused,
        // Shoot must change nothing.
        Do("aim " + zombie.name, "key F");
        Assert.Equal(25, zombie.hp);
        Assert.Same(zombie.GetComponent<RandomlyActivate>().hitSound, zombie.GetComponent<AudioSource>().clip);
        Do("click GuiManager.OnPause", "click GuiManager.Shoot");
        Assert.Equal(25, zombie.hp);
        Do("click GuiManager.OnResume");
        Gun gun = GuiManager.instance.gunHanddle.CurrentGun;
        Do("click GuiManager.Zoom 1");
        Assert.True(gun.Zooming);
        Assert.Equal(gun.ZoomLevels[1], Camera.main.fieldOfView);
        Do("click GuiManager.ZoomIn");
        Assert.Equal(gun.ZoomLevels[2], Camera.main.fieldOfView);
        // From index 2 the three ZoomOut clicks go to 1, to 0, and stay at 0.
        Do("click GuiManager.ZoomOut", "click GuiManager.ZoomOut", "click GuiManager.ZoomOut");
        Assert.Equal(0, gun.IndexZoom);
        // ZoomValueChangeCheck is expected to set the index to its argument, and Zoom 0 turns zoom
        // off.
        Do("click GuiManager.ZoomValueChangeCheck 2");
        Assert.Equal(2, gun.IndexZoom);
        Do("click GuiManager.Zoom 0");
        Assert.Equal(gun.NormalFOV, Camera.main.fieldOfView);
    }
}

public class ZombieTests : GameRun
{
    [Fact]
    public void GeneratorSpawnsFasterUpToItsLimitAndAgainWhenRoomFreesUp()
    {
        // Level 6 caps the generator at 40 and starts with one zombie; a second comes within 6 s,
        // and after 56 s in all the spawn interval must have shrunk to 3.5 s.
        Level(6);
        OrcGenerator orcs = OrcGenerator.instance;
        Assert.Equal(40, orcs.generateLimit);
        Assert.Equal(1, orcs.transform.childCount);
        Do("wait 6");
        Assert.Equal(2, orcs.transform.childCount);
        Do("wait 50");
        Assert.Equal(3.5f, orcs.regenerationTime);
        int count = orcs.transform.childCount;
        // With the limit one under the count no zombie may be added; once the first zombie's hp is
        // 0 it must be gone within 4 s with the count unchanged, so a new one replaced it.
        orcs.generateLimit = count - 1;
        Do("wait 4");
        Assert.Equal(count, orcs.transform.childCount);
        DamageManager first = orcs.transform.GetChild(0).GetComponent<DamageManager>();
        first.hp = 0;
        Do("wait 4");
        Assert.False(first);
        Assert.Equal(count, orcs.transform.childCount);
    }

    [Fact]
    public void ZombieGrowlsWalksRunsAndAttacksThePlayer()
    {
        // A level-10 zombie growls one of its zombieSounds and walks at speed 1.5, runs within 5
        // s, and attacks once the player is moved beside it.
        Level(10);
        GameObject zombie = OrcGenerator.instance.transform.GetChild(0).gameObject;
        RandomlyActivate voice = zombie.GetComponent<RandomlyActivate>();
        Assert.True(voice.zombieAD.isPlaying && voice.zombieSounds.Contains(voice.zombieAD.clip));
        Animator animator = zombie.GetComponent<Animator>();
        Assert.Equal("Walk", animator.state);
        Assert.Equal(1.5f, zombie.GetComponent<NavMeshAgent>().speed);
        Do("wait 5");
        Assert.Equal("Run", animator.state);
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(2, 0, 2);
        Do("wait 4");
        Assert.Equal("Attack", animator.state);
        // The turned x axis must keep y = 0, so the zombie turns only about the vertical: a turn
        // by angle a about y maps (1, 0, 0) to (cos a, 0, -sin a).
        Assert.Equal(0, (zombie.transform.rotation * new Vector3(1, 0, 0)).y, 3);
        Assert.True(PlayerHealth.instance.playerHealth < 100);
    }
}

public class KillTests : GameRun
{
    [Fact]
    public void ZombieDiesOnceCountsAndSetsTheEnemiesRunning()
    {
        Level(10);
        DamageManager zombie = OrcGenerator.instance.transform.GetChild(0).GetComponent<DamageManager>();
        // Two presses kill this zombie, and the 0.1-second wait lets its queued Destroy run so it
        // compares as null.
        Do("aim " + zombie.name, "key F", "key F", "wait 0.1");
        Assert.False(zombie);
        Assert.Equal(1, GuiManager.instance.monstersKilled);
        // One kill takes the goal from 12 to 11, saves highscore 1 and sets the drum's enemies
        // running.
        Assert.Equal(11, LevelManager.instance.currentLevelKills);
        Assert.Equal(1, PlayerPrefs.GetInt("highscore"));
        OilDrum drum = OilDrum.instance;
        Assert.True(drum.Enemy5.GetComponent<FollowPath>().enabled);
        Assert.Equal("RunForwardFastNoGun", drum.Enemy1.GetComponent<Animation>().playing);
    }

    [Fact]
    public void TruckCountsOnceBurnsAndStops()
    {
        Level(10);
        TruckHealth truck = Find("Truck").GetComponent<TruckHealth>();
        // Three shots at the truck must count one kill, then set it burning and stop its path at
        // speed 0.
        Do("aim Truck", "key F", "aim Truck", "key F", "aim Truck", "key F");
        Assert.Equal(11, LevelManager.instance.currentLevelKills);
        Assert.True(truck.fireParticles.activeSelf);
        Assert.Equal(0, truck.GetComponent<FollowPath>().speed);
    }

    [Fact]
    public void DrumBlastKillsTwoEnemiesAndSetsTheOthersRunning()
    {
        Level(10);
        OilDrum drum = OilDrum.instance;
        // One shot at the drum kills Enemy1 and Enemy2, counted as two kills, and sets Enemy3
        // following its path.
        Do("aim OilDrum", "key F", "wait 0.1");
        Assert.False(drum.Enemy1 || drum.Enemy2);
        Assert.Equal(2, GuiManager.instance.monstersKilled);
        Assert.True(drum.fireParticles.activeSelf && drum.Enemy3.GetComponent<FollowPath>().enabled);
    }

    [Fact]
    public void DrumBlastAfterEnemy1IsShotStillKillsEnemy2()
    {
        Level(10);
        OilDrum drum = OilDrum.instance;
        // Enemy1 is destroyed first; the later blast must still kill Enemy2 and play the sound.
        Do("aim Enemy1", "key F", "key F", "wait 0.1", "aim OilDrum", "key F", "wait 0.1");
        Assert.False(drum.Enemy2);
        Assert.True(SoundManager.instance.SoundAudioSource.isPlaying);
    }
}

public class PlayerHealthTests : GameRun
{
    [Fact]
    public void HitsLowerHealthShakeTurnRedAndEndTheGame()
    {
        Level(10);
        PlayerHealth health = PlayerHealth.instance;
        // Each ReduceHealth takes 10; the fill eases toward 0.9, between 0.9 and 0.99 after 0.5 s
        // and at 0.9 after 2.5 s.
        Do("click PlayerHealth.ReduceHealth", "wait 0.5");
        Assert.Equal(90, health.playerHealth);
        Assert.InRange(health.healthIndicator.fillAmount, 0.9f, 0.99f);
        Do("wait 2");
        Assert.Equal(0.9f, health.healthIndicator.fillAmount, 3);
        Assert.NotEmpty(CameraShaker.Instance.ShakeInstances);
        // Seven more hits leave 100 - 8 × 10 = 20 health and a red indicator; two more reach 0
        // with play still on panel 3, and only the eleventh brings the fail panel and the laugh.
        Do(Enumerable.Repeat("click PlayerHealth.ReduceHealth", 7).ToArray());
        Assert.Equal(Color.red.ToString(), health.healthIndicator.color.ToString());
        Do("click PlayerHealth.ReduceHealth", "click PlayerHealth.ReduceHealth");
        Assert.Equal(3, Panel);
        Do("click PlayerHealth.ReduceHealth");
        Assert.Equal(5, Panel);
        Assert.True(SoundManager.instance.evilLaughSource.isPlaying);
    }
}

public class LevelCompleteTests : GameRun
{
    [Fact]
    public void KillGoalCompletesTheLevelAfterThreeSeconds()
    {
        Saved("TotalCash", 10);
        Level(1);
        // The drum kills Enemy1 and Enemy2 and two shots kill Enemy3, making 3 kills; completion
        // must be logged exactly once within 2.5 s while panel 3 stays up.
        string output = Output(() => Do("aim OilDrum", "key F", "aim Enemy3", "key F", "aim Enemy3", "key F", "wait 2.5"));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "OnLevelCompleteDM"));
        Assert.Equal(3, Panel);
        // The clear panel comes between 2.5 and 3.1 s, with cash rising from the saved 10 to 60,
        // level 2 unlocked and time stopped.
        Do("wait 0.6");
        Assert.Equal(6, Panel);
        Assert.Equal("3", GuiManager.instance.totalkills_clear.text);
        Assert.Equal("60", GuiManager.instance.totalCash_clear.text);
        Assert.Equal(2, PlayerPrefs.GetInt("unlockedlevel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PersonReachingTheSafeZoneCompletesTheMission()
    {
        Start();
        // Mission 0's person must reach the safe zone within 12 s, which clears the mission and
        // unlocks unlockedlevel2.
        Do("click LevelManager.MissionLevel 0", "wait 12");
        Assert.Equal(6, Panel);
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedlevel2"));
        Assert.Equal(0, Time.timeScale);
    }
}

public class GameOverTests : GameRun
{
    [Fact]
    public void EndlessGameOverPaysTheKillsAndShowsTheFailPanel()
    {
        Saved("TotalCash", 10);
        Start();
        // The two F presses after both aims must count a single kill.
        Do("click GuiManager.OnStartLevel", "wait 2.8", "aim Zombie1", "aim Zombie2", "key F", "key F");
        Assert.Equal(1, GuiManager.instance.monstersKilled);
        // Game over in the endless game shows the saved 10 plus the 1 kill as 11, disables the gun
        // and action camera, and logs the ad and the fail analytics.
        string output = Output(() => Do("click GuiManager.OnGameOver", "wait 0.2"));
        Assert.Equal(5, Panel);
        Assert.Equal("11", GuiManager.instance.totalCash_fail.text);
        Assert.Equal("1", GuiManager.instance.totalkills_fail.text);
        Assert.False(GuiManager.instance.gunHanddle.CurrentGun.enabled || GuiManager.instance.actionCam.activeSelf);
        Assert.Contains("AdsManager: ShowInterstitial", output);
        Assert.Contains("Analytics: onFail", output);
    }

    [Fact]
    public void KillLevelGameOverKeepsTheCash()
    {
        Saved("TotalCash", 10);
        Level(10);
        // On a kill level the fail panel shows the saved 10 unchanged.
        Do("click GuiManager.OnGameOver");
        Assert.Equal("10", GuiManager.instance.totalCash_fail.text);
    }
}

public class PauseTests : GameRun
{
    [Fact]
    public void PauseResumeRestartNextAndMainMenu()
    {
        Level(1);
        // Pausing stops time, shows panel 4 and disables the gun; OnResume restores all three.
        string output = Output(() => Do("click GuiManager.OnPause", "click GuiManager.pauseAd"));
        Assert.True(Time.timeScale == 0 && Panel == 4 && !GuiManager.instance.gunHanddle.CurrentGun.enabled);
        Assert.Contains("Ads: Advertisement.Show", output);
        Do("click GuiManager.OnResume");
        Assert.True(Time.timeScale == 1 && Panel == 3 && GuiManager.instance.gunHanddle.CurrentGun.enabled);
        GuiManager before = GuiManager.instance;
        // Restart reloads GamePlay 1 with a new GuiManager; Next goes to menu panel 1 from a kill
        // level and to panel 3 from a mission, and MainMenu after a pause reaches panel 0 with
        // time running again.
        Do("click GuiManager.OnRestart");
        Assert.True(Scene == "GamePlay 1" && before != GuiManager.instance);
        Do("click GuiManager.OnNext");
        Assert.True(Scene == "MainMenu" && Panel == 1);
        Do("click LevelManager.MissionLevel 0", "wait 2.1", "click GuiManager.OnNext");
        Assert.True(Scene == "MainMenu" && Panel == 3);
        Do("click LevelManager.LoadLevel 1", "wait 2.1", "click GuiManager.OnPause", "click GuiManager.OnMainMenu", "wait 1.1");
        Assert.True(Scene == "MainMenu" && Panel == 0 && Time.timeScale == 1);
    }
}

public class MissionTests : GameRun
{
    [Fact]
    public void ZombieCatchesThePersonAndTheGameEnds()
    {
        Start();
        // Mission 1 puts the player at PlayerPos[1], shows only LevelData[1] and gives its zombie
        // speed 5.5.
        Do("click LevelManager.MissionLevel 1", "wait 2.1");
        MissionLevelController mission = UnityEngine.Object.FindObjectsOfType<MissionLevelController>()[0];
        Assert.Equal(mission.PlayerPos[1].position.x, mission.Player.position.x);
        Assert.Equal(new[] { false, true, false, false }, mission.LevelData.Select(d => d.activeSelf));
        GameObject zombie = mission.LevelData[1].transform.GetChild(0).gameObject;
        Assert.Equal(5.5f, zombie.GetComponent<NavMeshAgent>().speed);
        // The start panel goes within 2 s; by 3.5 s the person's agent is off while panel 3 still
        // shows, and the fail panel follows within 2 s more.
        Do("wait 2");
        Assert.False(mission.StartPanel.activeSelf);
        Do("wait 1.5");
        Assert.False(GameObject.FindGameObjectWithTag("Person").GetComponent<NavMeshAgent>().enabled);
        Assert.Equal(3, Panel);
        Do("wait 2");
        Assert.Equal(5, Panel);
    }
}

public class CameraShakeTests : GameRun
{
    [Fact]
    public void ShiftTriggerAndDistanceShakeTheCamera()
    {
        Level(10);
        CameraShaker shaker = CameraShaker.Instance;
        Vector3 rest = shaker.transform.localPosition;
        // LeftShift must move the camera at once and add a roughness-15 shake at zero fade;
        // running and twenty walk clicks later leave one with fade above zero.
        Do("key LeftShift", "wait 0.2");
        Assert.NotEqual(rest.ToString(), shaker.transform.localPosition.ToString());
        Assert.Contains(shaker.ShakeInstances, s => s.Roughness == 15 && s.CurrentFade == 0);
        Do("click GuiManager.Run");
        Do(Enumerable.Repeat("click GuiManager.Walk", 20).ToArray());
        Do("wait 0.5");
        Assert.Contains(shaker.ShakeInstances, s => s.Roughness == 15 && s.CurrentFade > 0);
        // The roughness-14 shake scales with distance: 0 at the start, and 0.5 once the player
        // stands at (25, 0, 0).
        CameraShakeInstance byDistance = shaker.ShakeInstances.Single(s => s.Roughness == 14);
        Assert.Equal(0, byDistance.ScaleMagnitude);
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(25, 0, 0);
        Do("wait 0.1");
        Assert.Equal(0.5f, byDistance.ScaleMagnitude, 2);
    }
}

public class ScenePieceTests : GameRun
{
    [Fact]
    public void TypeWriterTypesWithAClickALetter()
    {
        Start();
        Do("click LevelManager.MissionLevel 0", "wait 2.1");
        Text story = Find("StartText").GetComponent<Text>();
        TypeWriterEffect typing = story.GetComponent<TypeWriterEffect>();
        // xUnit's StartsWith takes the expected start first, so this checks that the typed text
        // begins the word.
        Do("wait 0.5");
        Assert.InRange(story.text.Length, 1, typing.word.Length - 1);
        Assert.StartsWith(story.text, typing.word);
        Assert.True(typing.audio.isPlaying);
    }

    [Fact]
    public void WheelsTurnAndHitImagesShow()
    {
        Level(10);
        Transform wheel = Find("wheel").transform;
        Quaternion before = wheel.localRotation;
        Do("wait 0.1");
        // One 0.1-second frame must turn the wheel about x; each hit call shows exactly one image.
        Assert.NotEqual(before.x, wheel.localRotation.x);
        Do("click GuiManager.ShowScarOnHit", "click GuiManager.ShowHeadShot");
        Assert.Equal(1, GuiManager.instance.scarImage.Count(s => s.activeSelf));
        Assert.True(GuiManager.instance.headShot.activeSelf);
    }

    [Fact]
    public void PiecesNoSceneHolds()
    {
        Level(10);
        var slide = new GameObject("TextSlide").AddComponent<TextSlide>();
        slide.movementSpeed = 2;
        slide.textDescription = new GameObject("Description").AddComponent<Text>();
        var ray = new GameObject("testRay2d").AddComponent<testRay2d>();
        var box = new GameObject("PlayButton").AddComponent<BoxCollider2D>();
        Camera.main.orthographic = true;
        box.transform.position = new Vector3(5, 4, 0);
        var failed = new GameObject("MissionFailed");
        failed.AddComponent<MissionFailed>();
        failed.AddComponent<Rigidbody>();
        failed.AddComponent<SphereCollider>().transform.position = new Vector3(0, 50, 0);
        var spine = new GameObject("spine") { tag = "spine" };
        spine.AddComponent<SphereCollider>().transform.position = new Vector3(0, 50, 0.5f);
        // Within one 0.05-second wait, the click at screen (1000, 500) through the orthographic
        // camera must hit the box at (5, 4), the MissionFailed body must touch the spine collider
        // half a unit away, and the slide must reach y = 6.
        Host.Click(new Vector3(1000, 500, 0));
        string output = Output(() => Do("wait 0.05"));
        Assert.Contains("Button ActivatedPlayButton", output);
        Assert.Contains("MissionFailed\n", output);
        Assert.Equal(6, slide.textDescription.rectTransform.position.y, 3);

        var map = new GameObject("InnerMap").AddComponent<InnerMap>();
        map.InnerMapRect.rect = new Rect(0, 0, 200, 100);
        // A 200 by 100 map rect must give a radius of 50.
        Assert.Equal(50, map.getMapRadius());
        var parent = new GameObject("Map");
        parent.transform.rotation = Quaternion.Euler(0, 0, 30);
        var arrow = new GameObject("Arrow", parent.transform).AddComponent<MapArrow>();
        arrow.gameObject.AddComponent<RectTransform>();
        // rotate sets the world angle: under a parent turned 30 degrees the arrow ends at 90 in
        // the world, which is 60 locally.
        arrow.rotate(Quaternion.Euler(0, 0, 90));
        Assert.Equal(90, arrow.ArrowRect.rotation.eulerAngles.z, 2);
        Assert.NotNull(new GameObject("Markers").AddComponent<MarkerGroup>().MarkerGroupRect);
    }
}
