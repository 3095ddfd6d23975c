using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using LifeSaver.LifeRing;

namespace LifeSaver
{
    // Created by BepInEx when the game starts; everything else hangs off its Awake.
    [BepInPlugin(Guid, "LifeSaver", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        public const string Guid = "lifesaver";

        // The shop settle runs its coroutines on the plug-in, which lives as long as the game.
        internal static Plugin Instance;
        internal static ManualLogSource Log;

        private void Awake()
        {
            Instance = this;
            Log = Logger;

            Settings.Bind(Config);
            new Harmony(Guid).PatchAll();
            LifeRingSceneProps.Hook();

            // A setting retuned while the game runs, such as Dev.LeanDegrees, refits every shop.
            Config.SettingChanged += (sender, args) => LifeRingSceneProps.Reload();

            Log.LogInfo("LifeSaver loaded.");
        }
    }
}
