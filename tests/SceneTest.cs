using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with an empty scene, no saved progress and game time 0.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.ClearScene();
        PlayerPrefs.DeleteAll();
    }

    protected static LevelScene Play(string className)
    {
        LevelScene scene = LevelScene.Build(className);
        scene.Play();
        return scene;
    }

    // Plays the example's frames, without the player, up to the given game time
    protected static void PlayUntil(float time)
    {
        while (Time.time < time - 0.001f) Engine.PlayFrame(LevelScene.frameTime);
    }

    protected static int IndexOf(List<string> lines, string fragment, int from = 0)
    {
        return lines.FindIndex(from, line => line.Contains(fragment));
    }

    // Each fragment is found in a line after the line of the one before
    protected static void AssertInOrder(List<string> lines, params string[] fragments)
    {
        int at = -1;
        foreach (string fragment in fragments)
        {
            at = IndexOf(lines, fragment, at + 1);
            Assert.True(at >= 0, "\"" + fragment + "\" is missing in order in:\n" + string.Join("\n", lines));
        }
    }

    protected static int CountBetween(List<string> lines, string fragment, int from, int to)
    {
        return lines.GetRange(from, to - from).FindAll(line => line.Contains(fragment)).Count;
    }
}
