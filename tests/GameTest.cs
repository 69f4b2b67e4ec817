using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share static state (GameManager, Preferences, PlayerPrefs).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's commands, from a fresh start: nothing saved, a new
/// GameManager, time running.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        GameManager.Instance = new GameManager();
        Time.timeScale = 1;
        AudioListener.pause = false;
        Engine.quit = false;
    }

    /// <summary>
    /// Runs the commands and returns what they printed, which holds no error or exception.
    /// </summary>
    protected static string Play(params string[] commands)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        foreach (string command in commands)
            Program.Run(command);
        Assert.DoesNotContain("error:", output.ToString());
        Assert.DoesNotContain("Exception:", output.ToString());
        return output.ToString();
    }

    /// <summary>
    /// Chooses level n in the level select, starts it and hides its instruction.
    /// </summary>
    protected static void StartLevel(int n) =>
        Play("load 3", "call LevelSelect PlayLevel " + n, "call LevelSelect StartLevel", "wait 0.1", "call LevelManager HideInstruction");

    protected static GameObject Find(string name) => Program.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static bool Active(string name) => Find(name).activeInHierarchy;
}
