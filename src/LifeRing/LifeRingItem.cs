namespace LifeSaver.LifeRing
{
    // The life ring is the game's Badball item.
    internal static class LifeRingItem
    {
        // Looked up on each use, since the game fills its item registry after the plug-in loads.
        public static Item BasePrefab => GameInfo.GetSpawnable("badball");

        public static bool IsLifeRing(Item item)
        {
            Item prefab = BasePrefab;
            return item != null && prefab != null && item.ID == prefab.ID;
        }
    }
}
