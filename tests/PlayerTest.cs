using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays from the menu, as a player does, with the example's scenes and commands, from a
/// clean state: nothing saved and GlobalVars as at start.
/// </summary>
public abstract class PlayerTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();

    protected PlayerTest()
    {
        Program.Begin();
        PlayerPrefs.DeleteAll();
        GlobalVars.tiempoPartida = 180;
        GlobalVars.coinsEarned = 0;
        GlobalVars.peoplePicked = 0;
        GlobalVars.tukElegido = 1;
        GlobalVars.sound = GlobalVars.vib = GlobalVars.minimap = false;
        AddTime.cogido = false;
        AndroidNativeFunctions.connected = null;
        Time.timeScale = 1;
        AudioListener.pause = false;
        Console.SetOut(log);
    }

    /// <summary>
    /// The player logs what a script throws and goes on, as Unity does; no test may hide one.
    /// </summary>
    public void Dispose()
    {
        Assert.DoesNotContain("Exception", log.ToString());
    }

    protected static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    protected static void StartGame(int mode)
    {
        Play("click goNewGame", "click avanzar " + mode, "click goGo");
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static T Get<T>(string name) where T : Component
    {
        return Find(name).GetComponent<T>();
    }

    protected static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    protected static void AssertScene(string scene)
    {
        Assert.Equal(scene, Player.scene);
    }
}
