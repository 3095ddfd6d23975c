/*
 * Reads the ReskinEnabled setting afresh on each ReskinOn access.
 */
namespace LifeSaver.LifeRing
{
    internal static class LifeRingSpawnPatch
    {
        public static bool ReskinOn => Settings.ReskinEnabled.Value;
    }
}
