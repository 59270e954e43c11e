// Plays the game through the host as a player would, in a data folder of its own.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each Play owns a fresh temporary data folder; Restart replaces Host on that same folder and
/// Lines, so saved data and output carry across launches.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly List<string> Lines = new List<string>();
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    readonly int width;
    readonly string helpUrl;
    public Host Host;

    public Play(int width = 854, string helpUrl = "http://127.0.0.1:1/help.png")
    {
        this.width = width;
        this.helpUrl = helpUrl;
        Restart();
    }

    // A new launch of the game on the same device.
    public void Restart()
    {
        // Lines.Add is the host's output sink, so every launch appends to one list; the screen
        // height is fixed at 480.
        Host = new Host(width, 480, Dir, helpUrl, Lines.Add);
    }

    public Play Do(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
        return this;
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public ManData Data
    {
        // Data is read from the object tagged "data" in the current scene.
        get { return (ManData)GameObject.FindGameObjectWithTag("data").GetComponent(typeof(ManData)); }
    }

    public void TapOn(GameObject go)
    {
        Vector3 p = go.transform.position;
        // Adding half the screen size turns a world position into a tap position, the world origin
        // being the screen centre: ShareBut at x -223 on a 640 screen is tapped at 97.
        Host.Tap(p.x + Screen.width / 2f, p.y + Screen.height / 2f);
    }

    public void TapOn(string name)
    {
        TapOn(Find(name));
    }

    public static GameObject Tile(int level)
    {
        // Levels are 1-based; tile n is child n - 1 of the strip.
        return Find("levels").transform.GetChild(level - 1).gameObject;
    }

    public static string Sprite(GameObject go)
    {
        exSprite s = (exSprite)go.GetComponent(typeof(exSprite));
        return s.atlas.elementNames[s.index];
    }

    public static float Alpha(GameObject go)
    {
        return go.renderer.material.color.a;
    }

    // A later launch skips the intro with a tap; the first has to watch it.
    public Play ToMenu()
    {
        // If the tap did not reach the start scene, this is a first launch, so 19 more seconds let
        // the intro finish.
        Do("wait 0.5", "tap 1 1", "wait 1");
        if (Application.loadedLevelName != "start")
            Do("wait 19");
        return this;
    }

    public Play ToLevel(int level)
    {
        ToMenu();
        TapOn("StartBut");
        Do("wait 1");
        TapOn(Tile(level));
        return Do("wait 1");
    }

    public int Count(string line)
    {
        return Lines.FindAll(l => l == line).Count;
    }

    // The lines were printed in this order, others between them.
    public void Saw(params string[] expected)
    {
        // Each search starts at the previous match, so order is enforced and other lines may lie
        // between; a failure prints all lines.
        int at = 0;
        foreach (string line in expected)
        {
            at = Lines.IndexOf(line, at);
            Assert.True(at >= 0, "missing in order: " + line + "\n" + string.Join("\n", Lines));
        }
    }

    public void Dispose()
    {
        // Any line starting with "error" fails the test, before the data folder is deleted.
        Assert.DoesNotContain(Lines, line => line.StartsWith("error"));
        if (Directory.Exists(Dir))
            Directory.Delete(Dir, true);
    }
}
