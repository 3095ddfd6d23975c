// Stand-in for the game's WaterManager: flat, still water.
using UnityEngine;

public class WaterManager
{
    public static float WaterHeight;

    public static float GetWaterHeight(Vector3 position) => WaterHeight;
}
