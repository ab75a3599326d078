using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene of the example in the engine stand-in and plays it as a user would.</summary>
static class Play
{
    public const float Frame = 1f / 60;

    /// <summary>Starts from nothing, with these saved preferences, then runs the scene's first frame.</summary>
    public static void Load(string scene, params (string key, int value)[] prefs)
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        Screen.width = 1440;
        Screen.height = 2560;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Step();
    }

    /// <summary>Runs that much game time at 60 frames a second (one frame at least).</summary>
    public static void Step(float seconds = Frame)
    {
        for (float t = seconds; t > Frame / 2; t -= Frame)
        {
            EngineHost.Step(Frame);
        }
    }

    public static void Tap(string name)
    {
        GameObject target = GameObject.Find(name);
        Assert.True(target != null, "no active " + name);
        EngineHost.PointerDown(target);
        Step();
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>A new object under the parent (if any) with that component, added unless it has it.</summary>
    public static T Make<T>(string name, Component parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>What the action writes to the log.</summary>
    public static string Log(Action action)
    {
        TextWriter old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return log.ToString();
    }
}
