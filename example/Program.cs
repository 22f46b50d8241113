using System;
using UnityEngine;

/// <summary>
/// Plays the named levels in turn, every level when none is named, then shows the city map button.
/// Usage: dotnet run --project example -- [LevelClass ...]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string[] classNames = args.Length > 0 ? args : LevelScene.levels;
        foreach (string className in classNames)
        {
            if (Array.IndexOf(LevelScene.levels, className) >= 0) continue;
            Console.Error.WriteLine(className + " is not a level; the levels are: " + string.Join(", ", LevelScene.levels));
            return 1;
        }

        foreach (string className in classNames)
        {
            Engine.ClearScene();
            LevelScene.Build(className).Play();
            Console.WriteLine();
        }

        Engine.ClearScene();
        Console.WriteLine(MapScene.Build());
        return 0;
    }
}
