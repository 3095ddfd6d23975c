using System.Linq;
using LifeSaver.Example;
using LifeSaver.LifeRing;
using UnityEngine;
using Xunit;

namespace LifeSaver.Tests;

public class LifeRingShopPlacementTests : PluginTest
{
    // On the floor (y 0) under the ball, lifted by the ring's scaled radius and the start gap.
    private static readonly Vector3 Rest = new Vector3(1f, LifeRingModel.RingOuterRadius * Host.DisplayScale + 0.02f, 2f);
    private static readonly Vector3 Ball = new Vector3(1f, 1f, 2f);

    private float Tilt => Vector3.Angle(Game.Display.forward, Vector3.up);

    [Fact]
    public void TheDisplayRestsOnTheFloorUnderTheBallLeanedBack()
    {
        Vector3 tagForward = Game.PriceTag.forward;

        LoadAndSettle(Game);

        AssertNear(Rest, Game.Display.position);
        Assert.Equal(90f - LifeRingShopPlacement.DefaultLeanDegrees, Tilt, 0.1f);
        // The other children move along without turning.
        AssertNear(tagForward, Game.PriceTag.forward);
        Assert.Equal(LifeRingModel.PropRadius * Host.DisplayScale, Game.Shop.GetComponent<SphereCollider>().radius, 0.001f);
    }

    [Fact]
    public void ChangingLeanDegreesRefitsTheShopFromItsScenePose()
    {
        LoadAndSettle(Game);

        Settings.Dev.LeanDegrees.Value = 70f;
        AssertNear(Ball, Game.Display.position);
        Simulation.Step(Settle);

        AssertNear(Rest, Game.Display.position);
        Assert.Equal(20f, Tilt, 0.1f);
    }

    [Fact]
    public void AFallThatDriftsTooFarPutsTheShopBackWhereTheSceneHadIt()
    {
        Vector3 tag = Game.PriceTag.position;
        Simulation.Load(Game.Scene);
        Simulation.Step(0.2f);
        GameObject settler = Game.Scene.GetRootGameObjects().Single(go => go.name == "LifeSaver_RingSettler");
        Assert.Equal(Host.ItemLayer, settler.layer);

        settler.GetComponent<Rigidbody>().linearVelocity = new Vector3(5f, 0f, 0f);
        Simulation.Step(Settle);

        Assert.False(settler);
        AssertNear(Ball, Game.Display.position);
        AssertNear(tag, Game.PriceTag.position);
    }

    [Fact]
    public void AShopGoneWithItsSceneIsForgottenAndTheSceneLoadedAgainIsFitted()
    {
        Simulation.Load(Game.Scene);
        Simulation.Step(0.5f);
        Simulation.Unload(Game.Scene);

        Host again = new Host();
        LoadAndSettle(again);
        AssertNear(Rest, again.Display.position);

        // The refit skips the shop that went with its scene.
        Settings.Dev.LeanDegrees.Value = 70f;
        AssertNear(Ball, again.Display.position);
        Simulation.Unload(again.Scene);
    }
}
