// The main menu, from the example's start.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.CrossPromo;
using Xunit;

/// <summary>
/// Tests of what the main menu shows at start and when its first panel opens after launch.
/// </summary>
public class MenuStartTests : GameRun
{
    [Fact]
    public void SavedCashAndOpenLevelsThenMainPanelAfterOneSecond()
    {
        // The saved cash is expected to show unchanged ("30"), while the open-levels label is
        // expected to show the saved unlock count plus one, so 2 is shown as "3".
        Saved("TotalCash", 30);
        Saved("unlockedlevel", 2);
        Start();
        Assert.Equal("30", GuiManager.instance.totalcash.text);
        Assert.Equal("3", GuiManager.instance.levlsopen.text);
        // Panel 0 must still be inactive at 0.9 s and be the current panel by 1.1 s, which places
        // the main panel's delayed switch between those two times.
        Do("wait 0.9");
        Assert.False(GuiManager.instance.uiPanels[0].activeSelf);
        Do("wait 0.2");
        Assert.Equal(0, Panel);
    }

    /// <summary>
    /// A saved "nextlevel" of 1 is expected to open panel 1 and a value of 4 to open panel 3, each
    /// without the one-second delay.
    /// </summary>
    [Theory]
    [InlineData(1, 1)]
    [InlineData(4, 3)]
    public void AfterNextTheMenuOpensItsPanelAtOnce(int nextlevel, int panel)
    {
        Saved("nextlevel", nextlevel);
        Start();
        Do("wait 2");
        Assert.Equal(panel, Panel);
        Assert.True(GuiManager.instance.uiPanels[panel].activeSelf);
        // After the jump, "nextlevel" is expected to be reset to 0, so the next start shows the
        // main panel again.
        Assert.Equal(0, PlayerPrefs.GetInt("nextlevel"));
    }
}

public class MenuNavigationTests : GameRun
{
    [Fact]
    public void ButtonsOpenTheirPanels()
    {
        Start();
        GuiManager gui = GuiManager.instance;
        // Each pair is a click target and the panel index expected after it. The clicks run in
        // sequence on one menu, so every step starts from the panel the step before left open; for
        // example, OnAboutUsBack returns to 0 from the panel 8 that OnAboutUs opened.
        foreach (var (click, panel) in new[] { ("OnPlay", 1), ("MenuPlay", 2), ("levelsMenu", 1), ("settings", 10), ("OnAboutUs", 8),
            ("OnAboutUsBack", 0), ("dailyreward", 9), ("levlsback", 2), ("SkipVideo", 0) })
        {
            Do("click GuiManager." + click);
            Assert.Equal(panel, Panel);
        }
        // By this point the about text is expected to be the application version with a "Version "
        // prefix.
        Assert.Equal("Version " + Application.version, gui.aboutUsVersionText.text);
        Do("click GuiManager.Guns");
        // The guns panel (7) swaps cameras: cam2 and the sprite come on and cam1 goes off. Each of
        // the three exits checked below is expected to undo this swap.
        Assert.True(gui.uiPanels[7].activeSelf && gui.sprite.activeSelf && gui.cam2.activeSelf && !gui.cam1.activeSelf);
        // Of the three description panels, only the one at the given index (1) should be left
        // active.
        Do("click GuiManager.SetDescriptionPanels 1");
        Assert.Equal(new[] { false, true, false }, gui.descriptionPanels.Select(p => p.activeSelf));
        Do("click GuiManager.GunsBack");
        Assert.True(Panel == 0 && !gui.sprite.activeSelf && gui.cam1.activeSelf);
        // Do accepts several commands and runs them in order, so this reopens the guns panel
        // before leaving it through settings.
        Do("click GuiManager.Guns", "click GuiManager.settingsGUnsPAnel");
        Assert.True(Panel == 10 && !gui.sprite.activeSelf && gui.cam1.activeSelf);
        Do("click GuiManager.Guns", "click GuiManager.dailyrewardGunsPanel");
        Assert.True(Panel == 9 && !gui.cam2.activeSelf);
        Do("click GuiManager.OnQuit");
        // OnQuit is expected to set Host.QuitRequested, which the test checks.
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void EscapeStepsBackQuitsOrReloadsTheMenu()
    {
        Start();
        // Escape from the level panel (1) steps back to the main panel (0).
        Do("click GuiManager.OnPlay", "key Escape");
        Assert.Equal(0, Panel);
        GuiManager menu = GuiManager.instance;
        // Escape from settings is expected to reload the MainMenu scene, so GuiManager.instance
        // becomes a new object, and NotSame compares it with the reference captured before.
        Do("click GuiManager.settings", "key Escape");
        Assert.NotSame(menu, GuiManager.instance);
        Assert.Equal("MainMenu", Scene);
        // After the reload, waiting 1.1 s lets the main panel open as in the first test, and
        // Escape there requests a quit.
        Do("wait 1.1", "key Escape");
        Assert.True(Host.QuitRequested);
    }
}

public class SoundTests : GameRun
{
    [Fact]
    public void SoundOffIsKeptAndRestoredAndClicksPlay()
    {
        Start();
        SoundManager sound = SoundManager.instance;
        Do("wait 0.1");
        Assert.True(sound.MusicAudioSource.isPlaying);
        Do("click GuiManager.OnPlay");
        Assert.True(sound.ButtonAudioSource.isPlaying);
        // SoundOff is expected to mute the listener, disable the music source and show the soundOn
        // button.
        Do("click SoundManager.SoundOff");
        Assert.True(AudioListener.volume == 0 && !sound.MusicAudioSource.enabled && sound.soundOn.activeSelf);
        // A second Start checks persistence: "sound" is saved as 1 while muted, and the music
        // source stays disabled after the restart.
        Start();
        Do("wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.False(SoundManager.instance.MusicAudioSource.enabled);
        Do("click SoundManager.SoundOn", "wait 0.1");
        Assert.True(AudioListener.volume == 1 && SoundManager.instance.MusicAudioSource.isPlaying);
        // Starting a level and waiting 3 s loads GamePlay, where the zombie audio source is
        // expected to be playing once sound is back on.
        Do("click GuiManager.OnStartLevel", "wait 3");
        Assert.Equal("GamePlay", Scene);
        Assert.True(SoundManager.instance.ZombieAudioSource.isPlaying);
    }
}

public class LevelButtonTests : GameRun
{
    [Fact]
    public void ButtonsFollowTheSavedUnlocksAndLevelThreeUnlocksItsAchievement()
    {
        // With an unlock count of 3, the first three level buttons are interactable and the fourth
        // is not; its lock shows, while the locks at indices 1 and 2 stay hidden. For the second
        // set, a saved 1 opens two buttons and locks the last two.
        Saved("unlockedlevel", 3);
        Saved("unlockedlevel2", 1);
        // Output captures text written during the action. Starting with level 3 unlocked is
        // expected to log an achievement unlock.
        Assert.Contains("UnlockAchievement ACHIEVEMENT_ID_LEVEL_3", Output(() => Start()));
        LevelManager levels = LevelManager.instance;
        Assert.Equal(new[] { true, true, true, false }, levels.levelButtons.Take(4).Select(b => b.interactable));
        Assert.Equal(new[] { false, false, true }, levels.locks.Skip(1).Take(3).Select(l => l.activeSelf));
        Assert.Equal(new[] { true, true, false, false }, levels.levelButtons2.Select(b => b.interactable));
        Assert.Equal(new[] { false, false, true, true }, levels.locks2.Select(l => l.activeSelf));
    }
}

public class StartingPlayTests : GameRun
{
    [Fact]
    public void LoadLevelFillsTheBarThenLoadsItsKillGoal()
    {
        Start();
        // LoadLevel 2 is expected to fill the loading bar's first child to between 0.4 and 0.5
        // after 0.5 s, then load the scene "GamePlay 1" by 2.1 s, where the kill-goal label reads
        // "4".
        Do("click LevelManager.LoadLevel 2", "wait 0.5");
        float fill = LevelManager.instance.loadingImge.transform.GetChild(0).GetComponent<Image>().fillAmount;
        Assert.InRange(fill, 0.4f, 0.5f);
        Do("wait 1.6");
        Assert.Equal("GamePlay 1", Scene);
        Assert.Equal("4", LevelManager.instance.toalnum.text);
    }

    [Fact]
    public void MissionLevelLoadsMissionMode()
    {
        Start();
        // Mission levels go to the MissionMode scene, where the LevelData entry with the same
        // index is expected to be active.
        Do("click LevelManager.MissionLevel 1", "wait 2.1");
        Assert.Equal("MissionMode", Scene);
        Assert.True(Find("LevelData[1]").activeSelf);
    }

    [Fact]
    public void StartButtonShowsThreeBulletsThenLoadsGamePlay()
    {
        Start();
        GuiManager gui = GuiManager.instance;
        // The start button is expected to show the bullets one at a time: bullet1 at once, bullet2
        // by 0.2 s, and bullet3 together with the loading image by 0.7 s, with GamePlay loaded by
        // 2.7 s.
        Do("click GuiManager.OnStartLevel");
        Assert.True(gui.bullet1.activeSelf && !gui.bullet2.activeSelf);
        Do("wait 0.2");
        Assert.True(gui.bullet2.activeSelf && !gui.bullet3.activeSelf);
        Do("wait 0.5");
        Assert.True(gui.bullet3.activeSelf && LevelManager.instance.loadingImge.activeSelf);
        Do("wait 2");
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void LevelsMenusOpenTheirPanelsThroughStoreLevel()
    {
        Start();
        Do("click LevelManager.levelsMenu");
        Assert.Equal(1, Panel);
        Do("click LevelManager.levelsMenu2");
        Assert.Equal(3, Panel);
    }
}

public class RateAndShareTests : GameRun
{
    [Fact]
    public void StarsLightUpToTheCountAndTheAddressOpens()
    {
        Start();
        // rateus 3 is expected to light the first three of five stars and log an OpenURL to the
        // store page.
        string output = Output(() => Do("click GuiManager.rateus 3"));
        Assert.Equal(new[] { true, true, true, false, false }, GuiManager.instance.stars.Select(s => s.activeSelf));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.zombiedefence", output);
        Assert.Contains("OpenURL https://studio.example/contact/", Output(() => Do("click GuiManager.contactForm 1")));
        // The other two star rows are expected to light as many stars as their argument, checked
        // by count.
        Do("click GuiManager.completerateus 2", "click GuiManager.pauseterateus 4");
        Assert.Equal(2, GuiManager.instance.stars2.Count(s => s.activeSelf));
        Assert.Equal(4, GuiManager.instance.stars3.Count(s => s.activeSelf));
        // The shared text is expected to start with the game's title line, a newline and then a
        // link.
        Assert.Contains("ShareClass.ShareOnClick(Fight With Zombies | Play Now !\nhttps://", Output(() => Do("click GuiManager.ShareAppUrl")));
    }
}

public class RewardedVideoTests : GameRun
{
    [Fact]
    public void FinishedVideoAddsTwentyCash()
    {
        // A finished rewarded video adds 20 cash, so the saved 5 becomes 25 in both the saved
        // value and the label.
        Saved("TotalCash", 5);
        Start();
        Do("click GuiManager.ShowRewardedVideo");
        Assert.Equal(25, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("25", GuiManager.instance.totalcash.text);
    }
}

public class TimedOfferTests : GameRun
{
    [Fact]
    public void OfferCountsDownResumesAndUnlocksTheNextOddLevel()
    {
        // With levelOpened at 1, the offer is expected to name level 3. The timer is written as
        // minutes and seconds without padding, and reads "5 : 0" or "4 : 59" depending on whether
        // a second has ticked.
        Saved("levelOpened", 1);
        Start();
        OpporunityScript offer = OpporunityScript.Instance;
        Do("wait 1.1");
        Assert.True(offer.OfferButton.activeSelf);
        Assert.Equal("Unlock Level 3", offer.m_ChoiceText.text);
        Assert.Matches("^(5 : 0|4 : 59)$", offer.m_timerText.text);
        // After a restart the offer button is still shown, so the running offer survives a new
        // Start.
        Start();
        Do("wait 0.1");
        Assert.True(OpporunityScript.Instance.OfferButton.activeSelf);
        // Accepting the offer is expected to save unlockedlevel 3, mark the offer as taken, clear
        // OfferAvailable and make the third level button interactable straight away.
        Do("click OpporunityScript.OnOfferButton");
        Assert.Equal(3, PlayerPrefs.GetInt("unlockedlevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("offer"));
        Assert.Equal(0, PlayerPrefs.GetInt("OfferAvailable"));
        Assert.True(LevelManager.instance.levelButtons[2].interactable);
        Do("click OpporunityScript.OfferButtonEffectFailed");
        Assert.True(OpporunityScript.Instance.OfferButton.activeSelf);
    }

    [Fact]
    public void OfferEndsWhenItsTimeHasRunOut()
    {
        Saved("OfferAvailable", 1);
        // The saved time is a DateTime.ToBinary string from six minutes ago, beyond the
        // five-minute countdown seen above. At start, the offer is expected to be cleared and the
        // time reset to "0".
        Saved("SystemSavedTime", DateTime.Now.AddMinutes(-6).ToBinary().ToString());
        Start();
        Do("wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("OfferAvailable"));
        Assert.Equal("0", PlayerPrefs.GetString("SystemSavedTime"));
    }
}

public class CrossPromoTests : GameRun
{
    /// <summary>
    /// Writes an icon file and a promo descriptor into the save folder and returns a file URL to
    /// the descriptor, so the fetch and the icon download read local files. The enabled flag is the
    /// only part that varies.
    /// </summary>
    string Descriptor(bool enabled)
    {
        File.WriteAllBytes(Path.Combine(saves, "icon.png"), new byte[] { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 9, 0, 0, 0, 9 });
        string json = "{\"IsEnabled\": " + (enabled ? "true" : "false") + ", \"App-Android\": {\"AppTitle\": \"Other game\", \"IconUrl\": \"file://" + saves + "/icon.png\", \"Id\": \"com.example.other\"}," +
            "\"FrameColor\": \"#FF0000\", \"NewTextColor\": \"00FF00\", \"PlayBtnColor\": \"#0000FF\", \"PlayBtnTextColor\": \"#FFFFFF\"}";
        string path = Path.Combine(saves, "promo.json");
        File.WriteAllText(path, json);
        return "file://" + path;
    }

    [Fact]
    public void DescriptorIsFetchedIconCachedAndWindowShownWithItsColours()
    {
        // The icon written by Descriptor is expected to give a texture 9 pixels wide. FrameColor
        // and PlayBtnColor are expected to tint the frame and the play button, compared through
        // Color.ToString at three decimals. The icon is also expected to be cached at
        // Utils.GetImagePath.
        Start(Descriptor(true));
        Do("wait 0.1");
        CrossPromoController promo = CrossPromoController.instance;
        Assert.True(promo.PromoWindow.activeSelf);
        Assert.Equal(9, promo.PromoImage.sprite.texture.width);
        Assert.Equal("RGBA(1.000, 0.000, 0.000, 1.000)", promo.FrameImage.color.ToString());
        Assert.Equal("RGBA(0.000, 0.000, 1.000, 1.000)", promo.PlayBtn.image.color.ToString());
        Assert.True(File.Exists(Utils.GetImagePath()));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.other", Output(() => Do("click CrossPromoController.on_play_btn_click")));
    }

    [Fact]
    public void DisabledDescriptorShowsNothing()
    {
        Start(Descriptor(false));
        Do("wait 0.1");
        Assert.False(CrossPromoController.instance.PromoWindow.activeSelf);
        // A disabled descriptor leaves the window hidden and stores no app URL.
        Assert.Equal("", PlayerPrefs.GetString("Cross_Promo_App_URL"));
    }

    [Fact]
    public void FailedFetchIsTriedAgainAtTheNextStart()
    {
        string url = Descriptor(true);
        // A URL that points at no file makes the fetch fail, so AdShown stays false; a direct
        // restart with the working URL is then expected to show the window.
        Start(url + ".missing");
        Do("wait 0.1");
        Assert.False(CrossPromoController.AdShown);
        Assert.False(CrossPromoController.instance.PromoWindow.activeSelf);
        Example.Start(saves, url);
        Do("wait 0.1");
        Assert.True(CrossPromoController.instance.PromoWindow.activeSelf);
    }
}
