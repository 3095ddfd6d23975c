using HarmonyLib;
using UnityEngine;
using Xunit;

namespace LifeSaver.Tests;

public class FloatTests : PluginTest
{
    private Traverse Movement => Traverse.Create(Game.Swimmer.GetComponent<PlayerMovement>());

    [Fact]
    public void HoldingTheRingLiftsTheHeadToHeadClearanceAndRefillsSwimJumps()
    {
        Game.Swim(true);
        Movement.Field("_swimJumpCount").SetValue(3);

        Simulation.Step(4f);

        Assert.Equal(WaterManager.WaterHeight + Settings.Dev.HeadClearance.Value, Game.Swimmer.CamObject.position.y, 0.02f);
        Assert.Equal(0, Movement.Field("_swimJumpCount").GetValue<int>());
    }

    [Theory]
    [InlineData("no ring")]
    [InlineData("float off")]
    [InlineData("on the boat")]
    [InlineData("driving the boat")]
    public void WithoutLiftTheHeadSinksYetTheSwimJumpAllowanceIsWritten(string situation)
    {
        Game.Swim(situation != "no ring");
        Settings.FloatEnabled.Value = situation != "float off";
        Game.Swimmer.GetComponent<PlayerMovement>().OnBoat = situation == "on the boat";
        Boat.IsDrivingLocally = situation == "driving the boat";
        Settings.Dev.SwimJumpsAllowed.Value = 7;
        Movement.Field("_swimJumpCount").SetValue(3);
        float head = Game.Swimmer.CamObject.position.y;

        Simulation.Step(2f);

        Assert.True(Game.Swimmer.CamObject.position.y < head - 1f);
        Assert.Equal(7, Movement.Field("_swimJumpAmountAllowed").GetValue<int>());
        Assert.Equal(3, Movement.Field("_swimJumpCount").GetValue<int>());
    }
}
