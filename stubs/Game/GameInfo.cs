// Stand-in for the game's item registry; the host registers its items.
using System.Collections.Generic;

public class GameInfo
{
    private static readonly Dictionary<string, Item> Spawnables = new Dictionary<string, Item>();

    public static void RegisterSpawnable(string name, Item prefab) => Spawnables[name] = prefab;

    public static Item GetSpawnable(string name) => Spawnables.TryGetValue(name, out Item prefab) ? prefab : null;
}
