/*
 * Each test starts a match through the host, in mode 0 or mode 1, the race, which loads
 * GameContrarreloj. It sends the same text commands a player would and then asserts on the scene,
 * GlobalVars, saved money, texts, colours and active flags. Every wait is a whole number of 0.02 s
 * frames. Pairs such as "wait 4.98" followed by "wait 0.02" check the state one frame before an
 * event and then at it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 7 to 12: loading, picking people up, clocks, the match clock, the race and the in-game
/// buttons.
/// </summary>
public class GameTests : PlayerTest
{
    static ParkController Park => Get<ParkController>("Vehiculo");
    static GameObject Zona => GameObject.FindWithTag("RespawnPoint");
    static GameObject[] Relojes => Get<RespawnController>("Respawns").listaRelojes;

    /// <summary>
    /// This gives the heading from the world origin to the target, in degrees from 0 to 360, using
    /// the same formula as the stub's LookAt. The arrow is never moved from the origin. A zone at
    /// (0, 0, 100) gives 0, and one at (84.1, 0, 54.0) gives about 57.3.
    /// </summary>
    static float Heading(GameObject target)
    {
        return (float)((Math.Atan2(target.transform.position.x, target.transform.position.z) * 180 / Math.PI + 360) % 360);
    }

    [Fact]
    public void RetryLoadsTheStoredModeAfterThreeSeconds()
    {
        StartGame(1);
        // The two waits bracket the three-second delay on either side.
        Play("click Retry", "wait 2.9");
        AssertScene("Loading");
        Play("wait 0.1");
        AssertScene("GameContrarreloj");
    }

    [Fact]
    public void StayingInTheZonePicksUpAndSpawnsAnotherZone()
    {
        GlobalVars.tukElegido = 2;
        StartGame(0);
        Assert.Equal(new[] { "Tuk1" }, Park.camiones.Where(c => c.activeSelf).Select(c => c.name));
        GameObject zona = Zona;
        Assert.Equal(Heading(zona), Find("Flecha").transform.eulerAngles.y, 3);
        // After 4.98 s inside the zone, it is green but nobody has been picked up. The pickup
        // lands one frame later.
        Play("drive " + zona.name, "wait 4.98");
        Assert.Equal(Color.green, zona.GetComponent<Renderer>().material.color);
        Assert.Equal(0, GlobalVars.peoplePicked);
        Play("wait 0.02");
        Assert.Equal((1, 100, 100), (GlobalVars.peoplePicked, GlobalVars.coinsEarned, PlayerPrefs.GetInt("moneyTotal")));
        Assert.Equal(("1", "100"), (Text("peoplePickedBar"), Text("moneyPickedBar")));
        Assert.True(Park.contenedor.activeSelf);
        Assert.True(Park.RecogerBasura.GetBool("animar"));
        // The used zone moves under ZonasRecicladas and loses the RespawnPoint tag, so FindWithTag
        // moves on to the next zone.
        Assert.Equal(("ZonasRecicladas", "Reciclado"), (zona.transform.parent.name, zona.tag));
        Assert.Equal(new Color(1, 1, 1), zona.GetComponent<Renderer>().material.color);
        Assert.NotEqual(zona, Zona);
        // The arrow takes one more frame to turn to the new zone.
        Play("wait 0.02");
        Assert.Equal(Heading(Zona), Find("Flecha").transform.eulerAngles.y, 3);
        Play("wait 1");
        Assert.False(Park.RecogerBasura.GetBool("animar"));
        Assert.True(Park.contenedor.activeSelf);
        // Counting from the pickup, the container is still shown at 0.02 + 1 + 4.7 = 5.72 s and is
        // gone at 5.82 s.
        Play("wait 4.7");
        Assert.True(Park.contenedor.activeSelf);
        Play("wait 0.1");
        Assert.False(Park.contenedor.activeSelf);
    }

    [Fact]
    public void LeavingEarlyRestartsTheCountAndTurnsTheZoneRed()
    {
        StartGame(0);
        GameObject zona = Zona;
        // Leaving after 3 s turns the zone red. After re-entering, 3 s is not enough and 5 s is,
        // so the count restarts from the new entry.
        Play("drive " + zona.name, "wait 3", "leave");
        Assert.Equal(Color.red, zona.GetComponent<Renderer>().material.color);
        Play("drive " + zona.name, "wait 3");
        Assert.Equal(0, GlobalVars.peoplePicked);
        Play("wait 2");
        Assert.Equal(1, GlobalVars.peoplePicked);
    }

    [Fact]
    public void NewZonesSkipUsedPlacesAndStopWhenAllAreUsed()
    {
        StartGame(0);
        HashSet<string> used = new HashSet<string>();
        for (int i = 0; i < 40; i++)
        {
            Assert.True(used.Add(Zona.name));
            // 40 stays of about 5 s each come to 200 s, more than the 180 s match. Taking the
            // active clock on each round keeps the match from ending.
            Play("drive " + Relojes.First(r => r.activeSelf).name, "drive " + Zona.name, "wait 4.98");
            Assert.Equal(i, GlobalVars.peoplePicked);
            Play("wait 0.02");
            Assert.Equal(i + 1, GlobalVars.peoplePicked);
        }
        Assert.Null(Zona);
        Play("wait 1");
        // Running out of zones does not stop the game.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ClockInModeZeroAddsThirtySecondsAndBringsAnother()
    {
        StartGame(0);
        GameObject reloj = Assert.Single(Relojes, r => r.activeSelf);
        float tiempo = GlobalVars.tiempoPartida;
        Play("drive " + reloj.name);
        // The drive's own frame uses up 0.02 s of the added 30.
        Assert.Equal(tiempo + 30 - Player.step, GlobalVars.tiempoPartida, 3);
        Assert.False(reloj.activeSelf);
        Assert.NotEqual(reloj, Assert.Single(Relojes, r => r.activeSelf));
        Assert.Equal(0, GlobalVars.coinsEarned);
    }

    [Fact]
    public void ClockInTheRaceAddsFifteenSecondsAndCoins()
    {
        StartGame(1);
        float tiempo = GlobalVars.tiempoPartida;
        Play("drive Reloj1");
        Assert.Equal(tiempo + 15 - Player.step, GlobalVars.tiempoPartida, 3);
        Assert.Equal((50, 100), (GlobalVars.coinsEarned, PlayerPrefs.GetInt("moneyTotal")));
    }

    [Fact]
    public void MatchClockRunsOutToGameOver()
    {
        GlobalVars.sound = true;
        StartGame(0);
        Play("wait 1");
        Assert.Equal("02:58", Text("timeBar"));
        Play("wait 179");
        Assert.True(Get<UIController>("UI").GameOverMenu.activeSelf);
        Assert.Equal("PEOPLE PICKED UP: 0", Text("peoplePicked"));
        Assert.Equal("TIME: 03:00", Text("tiempoJuego"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Get<AudioSource>("musicaFondo").isPlaying);
        Play("wait 1");
        Assert.Equal("00:00", Text("timeBar"));
    }

    [Fact]
    public void RaceRunsOutToTimeOnly()
    {
        StartGame(1);
        Play("wait 30");
        // In the race, the peoplePicked text shows the time played instead of the number of
        // people.
        Assert.Equal("TIME: 00:30", Text("peoplePicked"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void RaceShowsOneBoundarySetAndEndsAtMeta()
    {
        GlobalVars.sound = true;
        // Twelve fresh starts give several random boundary sets. Sets 1 and 4 (indexes 0 and 3)
        // face the vehicle at 90 degrees, and the others at 0.
        for (int i = 0; i < 12; i++)
        {
            Program.Begin();
            StartGame(1);
            GameObject[] limites = Get<UIController>("UI").limites;
            int shown = Array.IndexOf(limites, Assert.Single(limites, l => l.activeSelf));
            Assert.Equal(shown == 0 || shown == 3 ? 90 : 0, Park.transform.eulerAngles.y);
        }
        Play("wait 2", "drive Meta");
        Assert.True(Get<UIController>("UI").succesMenu.activeSelf);
        Assert.Equal("TIME: 00:02", Text("succesText"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Get<AudioSource>("musicaFondo").isPlaying);
    }

    [Fact]
    public void InGameButtonsPauseResumeHonkRetryExitAndChangeMode()
    {
        GlobalVars.sound = true;
        StartGame(0);
        Play("click SetPause", "wait 1");
        Assert.True(Get<UIController>("UI").PauseMenu.activeSelf);
        // Pause sets timeScale to 0, so the match clock stays at 02:59 through the second of
        // waiting.
        Assert.Equal((0f, true, "02:59"), (Time.timeScale, AudioListener.pause, Text("timeBar")));
        Play("click Resume", "click downHorn");
        Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
        Assert.True(Get<AudioSource>("horn").isPlaying);
        Play("click Retry", "wait 3");
        AssertScene("Game");
        Play("click changeMode");
        AssertScene("SelectionMode");
        Program.Begin();
        StartGame(0);
        Play("click Exit");
        AssertScene("Principal");
    }
}
