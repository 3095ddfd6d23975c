/*
 * Holds the plug-in's settings as static config entries that stay null until Bind fills them from
 * a BepInEx ConfigFile, as Plugin.Awake does. Player switches sit under General and tuning under
 * Dev. The shop-settle defaults come from LifeRingShopPlacement, so these entries and that class
 * start from the same numbers.
 */
using BepInEx.Configuration;
using LifeSaver.LifeRing;

namespace LifeSaver
{
    public static class Settings
    {
        public static ConfigEntry<bool> FloatEnabled;
        public static ConfigEntry<bool> ReskinEnabled;

        // Tuning, kept apart from the switches players are meant to use.
        public static class Dev
        {
            public static ConfigEntry<int> SwimJumpsAllowed;
            public static ConfigEntry<float> HeadClearance;
            public static ConfigEntry<float> Stiffness;
            public static ConfigEntry<float> RiseSpeed;
            public static ConfigEntry<float> SettleSeconds;
            public static ConfigEntry<float> LeanDegrees;
        }

        /// <summary>
        /// A key already in the file keeps its stored value; the given default applies only when
        /// the key is absent.
        /// </summary>
        public static void Bind(ConfigFile config)
        {
            FloatEnabled = config.Bind("General", "FloatEnabled", true, "Holding the life ring keeps a swimmer afloat.");
            ReskinEnabled = config.Bind("General", "ReskinEnabled", true, "Show staged Badball props as life rings.");

            Dev.SwimJumpsAllowed = config.Bind("Dev", "SwimJumpsAllowed", 5, "Swim jumps allowed.");
            Dev.HeadClearance = config.Bind("Dev", "HeadClearance", 0.3f, "Metres the head is held above the water.");
            // By these descriptions, a head 0.25 m low asks 4 × 0.25 = 1 m/s, and past 0.5 m low
            // the ask is held at RiseSpeed's 2 m/s.
            Dev.Stiffness = config.Bind("Dev", "Stiffness", 4f, "Lift, in m/s, for each metre the head is too low.");
            Dev.RiseSpeed = config.Bind("Dev", "RiseSpeed", 2f, "Fastest lift, in m/s.");
            Dev.SettleSeconds = config.Bind("Dev", "SettleSeconds", LifeRingShopPlacement.DefaultSettleSeconds, "Seconds a shop display ring settles.");
            Dev.LeanDegrees = config.Bind("Dev", "LeanDegrees", LifeRingShopPlacement.DefaultLeanDegrees, "Shop display ring lean: 0 upright, 90 flat.");
        }
    }
}
