using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and empty prefs, loads build index 0 as the example does
/// and plays through the example's commands. The console is kept in Output.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(Output);
        Launch();
    }

    // The program started anew over the prefs as they are, as the next launch would be.
    protected static void Launch()
    {
        Engine.Reset();
        RCC_Settings.instance = new RCC_Settings();
        FGLEnhance.declineRewarded = false;
        // Reset runs no OnDestroy, so the old world's decor would stay subscribed to these static
        // events, which a new process starts empty: its subscribers are dropped.
        foreach (FieldInfo e in typeof(EventsAndDelegates).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            e.SetValue(null, null);
        Host.Start();
    }

    protected static GameManager Game { get { return GameManager.instance; } }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Host.Execute(command);
    }

    // The loading screen's StartGame, then the menu.
    protected static void StartGame()
    {
        Do("send LoadingScreen StartGame", "wait 3");
    }

    // The menu's Play button.
    protected static void FreeRoam()
    {
        StartGame();
        Do("send GameManager BSMethod 0", "wait 0.1");
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
