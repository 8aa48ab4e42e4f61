using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the start's scenes on the stand-in engine, feeds input and reads what the game prints.</summary>
static class Game
{
    public static void Load(string name)
    {
        Scenes.Register();
        Engine.Load(name);
        Engine.Step();
    }

    /// <summary>Loads the level with these teams, each a list of player ids, and lets the players start.</summary>
    public static Player[] Level(params int[][] teams)
    {
        GamePreference.teams = teams.Select((ids, t) => new TeamPreference(ids.Select(id =>
            new PlayerPreference { playerId = id, capColor = new Color(t, 0, 0) }).ToList())).ToList();
        Load("Level1");
        Engine.Step();
        return UnityEngine.Object.FindObjectsOfType<Player>();
    }

    public static GameObject Find(string name) => Engine.active.First(g => g.name == name);

    public static void Press(string key)
    {
        Input.Press(key);
        Engine.Step();
    }

    /// <summary>Holds an axis for one frame, then lets it go.</summary>
    public static void Tilt(string axis, float value = 1)
    {
        Input.SetAxis(axis, value);
        Engine.Step();
        Input.SetAxis(axis, 0);
        Engine.Step();
    }

    public static string Output(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
