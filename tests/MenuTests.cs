/*
 * Each test drives the game through the shared Play helper, one menu command at a time, and then
 * checks the current scene, UI objects, saved PlayerPrefs and GlobalVars. Every test begins from
 * the reset done by the PlayerTest constructor, so coins, unlocks and settings start empty or off.
 * Where a test wants a fresh path, it calls Program.Begin between steps to restart play. The tests
 * cover menu navigation, mode choice, cyclic vehicle browsing with padlocks, coin and video
 * unlocks that depend on the connection flag, and settings that reach the game.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 1 to 6, 13 and 14: the menu, the mode and vehicle choice, unlocks, video coins and settings.
/// </summary>
public class MenuTests : PlayerTest
{
    /// <summary>
    /// A property, not a field, so every access looks the object up again in whatever scene is
    /// current.
    /// </summary>
    static Image Candado => Get<Image>("candado");
    static TukController Tuk => Get<TukController>("TukSelection");

    [Fact]
    public void MenuButtonsOpenTheirScenesAndEscapeGoesToPrincipalMuted()
    {
        // Program.Begin restarts play between clicks, so each button is tried from the same
        // starting menu.
        Play("click goSettings");
        AssertScene("Settings");
        Program.Begin();
        Play("click goNewGame");
        AssertScene("SelectionMode");
        Program.Begin();
        Play("key escape");
        AssertScene("Principal");
        // The constructor sets pause to false, so true here shows that escaping to Principal
        // paused the audio.
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void ControlsOpens()
    {
        Play("click goControls");
        AssertScene("Controls");
    }

    [Fact]
    public void ModeChoiceIsStoredAndEscapeGoesBackToMenu()
    {
        Play("click goNewGame", "click avanzar 1");
        AssertScene("TukSelection");
        Assert.Equal(1, PlayerPrefs.GetInt("modoJuego"));
        Program.Begin();
        Play("click goNewGame", "key escape");
        AssertScene("Menu");
    }

    [Fact]
    public void BrowsingWrapsAndShowsSpritesCoinsAndPadlocks()
    {
        // The constructor has just deleted all prefs, so this is the only coin total the selection
        // scene can show.
        PlayerPrefs.SetInt("moneyTotal", 700);
        Play("click goNewGame", "click avanzar 0");
        Assert.Equal("700", Text("money"));
        Assert.Equal("tuk1", Get<Image>("tukImage").sprite.name);
        Assert.False(Candado.enabled);
        // Browsing wraps: left from tuk1 goes to the locked tuk5, and right from tuk5 goes back to
        // tuk1.
        Play("click goIzq");
        Assert.Equal("tuk5", Get<Image>("tukImage").sprite.name);
        Assert.Equal("candado5", Candado.sprite.name);
        Assert.True(Candado.enabled);
        Play("click goDer");
        Assert.False(Candado.enabled);
        Play("click goDer");
        Assert.Equal(("tuk2", "candado2", true), (Get<Image>("tukImage").sprite.name, Candado.sprite.name, Candado.enabled));
        Play("key escape");
        AssertScene("SelectionMode");
    }

    [Fact]
    public void EscapeClosesAnOpenPopupBeforeLeaving()
    {
        // The first escape only closes the unlock popup on tuk2; the scene stays and a second
        // escape is needed to leave.
        Play("click goNewGame", "click avanzar 0", "click goDer", "click goTuk", "key escape");
        AssertScene("TukSelection");
        Assert.False(Tuk.unlockEmer.activeSelf);
        Play("key escape");
        AssertScene("SelectionMode");
    }

    [Fact]
    public void YesWithEnoughCoinsPaysUnlocksAndSavesBoth()
    {
        // 1200 coins less the tuk2 price of 1000 leaves 200.
        PlayerPrefs.SetInt("moneyTotal", 1200);
        Play("click goNewGame", "click avanzar 0", "click goDer", "click goTuk");
        Assert.True(Tuk.unlockEmer.activeSelf);
        Assert.Equal("1000", Text("monedasEmergente"));
        Play("click doYes");
        Assert.Equal("200", Text("money"));
        Assert.False(Tuk.unlockEmer.activeSelf);
        Assert.False(Candado.enabled);
        // Subset only requires that these two lines are in the saved file; other keys may also be
        // written there.
        Assert.Subset(new HashSet<string>(File.ReadAllLines("PlayerPrefs.txt")), new HashSet<string> { "moneyTotal=200", "tuk2block=1" });
        // Leaving the scene and coming back reads the unlock again from saved prefs.
        Play("key escape", "click avanzar 0", "click goDer");
        Assert.False(Candado.enabled);
    }

    [Fact]
    public void EachLockedVehicleHasItsPriceAndNoClosesThePopup()
    {
        Play("click goNewGame", "click avanzar 0");
        // Each goDer steps to the next locked vehicle, tuk2 to tuk5. doNo must close the popup so
        // the next step can run.
        foreach (string price in new[] { "1000", "1500", "2000", "2500" })
        {
            Play("click goDer", "click goTuk");
            Assert.Equal(price, Text("monedasEmergente"));
            Play("click doNo");
            Assert.False(Tuk.unlockEmer.activeSelf);
        }
    }

    [Fact]
    public void YesWithoutCoinsOffersVideoOnlineAndTheMessageOffline()
    {
        // With zero coins, doYes cannot pay, so the connection flag alone picks the video window
        // or the offline message.
        AndroidNativeFunctions.connected = true;
        Play("click goNewGame", "click avanzar 0", "click goDer", "click goTuk", "click doYes");
        Assert.True(Tuk.ventanaVideo.activeInHierarchy);
        Assert.False(Tuk.ventana1.activeSelf);
        Assert.True(Candado.enabled);
        AndroidNativeFunctions.connected = false;
        Play("click doNo", "click goTuk", "click doYes");
        Assert.True(Tuk.ventana2.activeInHierarchy);
        Play("click doOk");
        Assert.False(Tuk.unlockEmer.activeSelf || Tuk.ventana2.activeSelf);
        Assert.Equal("0", Text("money"));
    }

    [Fact]
    public void VideoGrantsHundredCoinsOnlineOnlyOnceEach()
    {
        // Offline, verVideo only closes the message and grants no coins.
        AndroidNativeFunctions.connected = false;
        Play("click goNewGame", "click avanzar 0", "click goDer", "click goTuk", "click doYes", "click verVideo");
        Assert.False(Tuk.ventana2.activeSelf);
        Assert.Equal("0", Text("money"));
        AndroidNativeFunctions.connected = true;
        Play("click goTuk", "click doYes", "click verVideo");
        Assert.Contains("Interstitial ad shown", log.ToString());
        Assert.False(Tuk.unlockEmer.activeSelf);
        Assert.Equal("100", Text("money"));
        Assert.Contains("moneyTotal=100", File.ReadAllLines("PlayerPrefs.txt"));
        // A second reward needs LoadVideo before verVideo, after which the total goes from 100 to
        // 200.
        Get<AdMobVideoRewardScript>("AdMobVideoReward").LoadVideo();
        Play("click goTuk", "click doYes", "click verVideo");
        Assert.Equal("200", Text("money"));
        Assert.Equal(200, PlayerPrefs.GetInt("moneyTotal"));
    }

    [Fact]
    public void GoRecordsTheUnlockedVehicleAndOpensTheModeScene()
    {
        // Only tuk3 is unlocked, so goGo on the locked tuk2 is ignored and tukElegido keeps its
        // reset value of 1.
        PlayerPrefs.SetInt("tuk3block", 1);
        Play("click goNewGame", "click avanzar 1", "click goDer", "click goGo");
        AssertScene("TukSelection");
        Assert.False(Tuk.loading.activeSelf);
        Assert.Equal(1, GlobalVars.tukElegido);
        // The reference is kept because the scene changes after goGo.
        GameObject loading = Tuk.loading;
        Play("click goDer", "click goGo");
        Assert.True(loading.activeSelf);
        // tukElegido is the zero-based vehicle index: tuk3 gives 2, and the first vehicle in
        // StartGame(0) gives 0.
        Assert.Equal(2, GlobalVars.tukElegido);
        AssertScene("GameContrarreloj");
        Program.Begin();
        StartGame(0);
        Assert.Equal(0, GlobalVars.tukElegido);
        AssertScene("Game");
    }

    [Fact]
    public void SettingsAreFollowedInTheGame()
    {
        Play("click goSettings", "click setSound true", "click setVib true", "click setMinimap true", "key escape");
        AssertScene("Menu");
        StartGame(0);
        Assert.True(Get<ParkController>("Vehiculo").minimap.activeSelf);
        Assert.True(Get<AudioSource>("musicaFondo").isPlaying);
        // Reaching the respawn point logs a 100 ms vibration, and after five seconds of waiting a
        // 300 ms one follows.
        Play("drive " + GameObject.FindWithTag("RespawnPoint").name);
        Assert.Contains("Vibration: 100 ms", log.ToString());
        Play("wait 5");
        Assert.Contains("Vibration: 300 ms", log.ToString());
        Program.Begin();
        // The minimap is expected hidden in mode 1 even with the setting on.
        StartGame(1);
        Assert.False(Get<ParkController>("Vehiculo").minimap.activeSelf);
    }

    [Fact]
    public void SettingsOffKeepMinimapMusicAndVibrationOff()
    {
        StartGame(0);
        Assert.False(Get<ParkController>("Vehiculo").minimap.activeSelf);
        Assert.False(Get<AudioSource>("musicaFondo").isPlaying);
        Play("drive " + GameObject.FindWithTag("RespawnPoint").name, "wait 5");
        // One pickup is counted, so the lack of any vibration log comes from the setting and not
        // from a missed event.
        Assert.Equal(1, GlobalVars.peoplePicked);
        Assert.DoesNotContain("Vibration", log.ToString());
    }
}
