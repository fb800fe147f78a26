using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scene through its typed commands, as a player does
static class Play
{
    [ModuleInitializer]
    internal static void WriteSavesToTemp()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "program-tests"));
    }

    // A new game with no save file and these coins
    public static void New(int coins = 0)
    {
        File.Delete(GDK_SaveLoad.SavePath);
        GameManager.Instance.InitializeGame();
        SaveData.Instance = new SaveData { Coins = coins };
        GameManager.Instance.CurrentGameState = GameState.None;
        Game.Start();
    }

    // What the action prints
    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    public static string Run(params string[] lines)
    {
        return Capture(() => Array.ForEach(lines, Game.Command));
    }

    public static T Find<T>(string name = null) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>(true).First(c => name == null || c.name == name);
    }

    public static RB_AI[] AIs { get { return UnityEngine.Object.FindObjectsOfType<RB_AI>(); } }

    // Play pressed, the countdown over and every top moving
    public static void StartMatch()
    {
        Run("tap Play", "wait 6");
    }
}
