/*
 * Starts the plug-in, builds and loads the Harbour scene, and prints the three mesh names. It then
 * settles the shop at the default lean and at 70°, and prints head height every half second for
 * four seconds, first without the ring, then with it.
 */
using System;
using LifeSaver;
using LifeSaver.Example;
using UnityEngine;

// The plug-in started as the game would, then every job run through it.
Host.StartGame();
Host host = new Host();

Simulation.Load(host.Scene);
Console.WriteLine($"Meshes: shop display {host.Display.GetComponent<MeshFilter>().sharedMesh.name}, " +
    $"loose prop {host.LooseProp.sharedMesh.name}, Badball item {host.Badball.GetComponent<MeshFilter>().sharedMesh.name}");
Settle();
// The change raises Config.SettingChanged, which Plugin wired to LifeRingSceneProps.Reload.
Settings.Dev.LeanDegrees.Value = 70f;
Settle();

foreach (bool ring in new[] { false, true })
{
    host.Swim(ring);
    Console.Write(ring ? "Head height with the ring:  " : "Head height without a ring:");
    for (int i = 0; i < 8; i++)
    {
        Simulation.Step(0.5f);
        Console.Write($" {host.Swimmer.CamObject.position.y:0.00}");
    }
    Console.WriteLine();
}

void Settle()
{
    Simulation.Step(Settings.Dev.SettleSeconds.Value + 0.5f);
    Console.WriteLine($"Display at {host.Display.position}, tilted {Vector3.Angle(host.Display.forward, Vector3.up):0.0}° from flat " +
        $"(lean {Settings.Dev.LeanDegrees.Value}), trigger radius {host.Shop.GetComponent<SphereCollider>().radius:0.00}");
}
