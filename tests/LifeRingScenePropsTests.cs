using LifeSaver.Example;
using LifeSaver.LifeRing;
using UnityEngine;
using Xunit;

namespace LifeSaver.Tests;

public class LifeRingScenePropsTests : PluginTest
{
    [Fact]
    public void ALoadShowsStagedBadballsAsLifeRingsButLeavesItems()
    {
        Simulation.Load(Game.Scene);

        Assert.Same(LifeRingModel.PropMesh, Game.Display.GetComponent<MeshFilter>().sharedMesh);
        Assert.Same(LifeRingModel.PropMesh, Game.LooseProp.sharedMesh);
        Assert.Equal("Badball", Game.Badball.GetComponent<MeshFilter>().sharedMesh.name);
    }

    [Fact]
    public void WithTheReskinOffALoadSwapsNothingAndFitsNoShop()
    {
        Settings.ReskinEnabled.Value = false;

        LoadAndSettle(Game);

        Assert.Equal("Badball", Game.Display.GetComponent<MeshFilter>().sharedMesh.name);
        Assert.Equal(Host.TriggerRadius, Game.Shop.GetComponent<SphereCollider>().radius);
    }
}
