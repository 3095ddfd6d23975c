using System;
using LifeSaver.Example;
using LifeSaver.LifeRing;
using UnityEngine;
using Xunit;

// The engine stand-in and the plug-in are one a process, as in the game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LifeSaver.Tests;

// The plug-in started as the example starts it, and a new scene for each test.
public abstract class PluginTest : IDisposable
{
    protected readonly Host Game;

    protected PluginTest()
    {
        Host.StartGame();
        Game = new Host();
    }

    protected static float Settle => Settings.Dev.SettleSeconds.Value + 0.5f;

    protected static void LoadAndSettle(Host host)
    {
        Simulation.Load(host.Scene);
        Simulation.Step(Settle);
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, $"expected {expected}, got {actual}");
    }

    public void Dispose()
    {
        Simulation.Unload(Game.Scene);
        Settings.FloatEnabled.Value = true;
        Settings.ReskinEnabled.Value = true;
        Settings.Dev.SwimJumpsAllowed.Value = 5;
        Settings.Dev.LeanDegrees.Value = LifeRingShopPlacement.DefaultLeanDegrees;
        Boat.IsDrivingLocally = false;
    }
}
