// BepInEx stand-in: BaseUnityPlugin, whose log is named from its BepInPlugin.
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx;

public abstract class BaseUnityPlugin : MonoBehaviour
{
    public ConfigFile Config { get; } = new ConfigFile();
    protected ManualLogSource Logger { get; }

    protected BaseUnityPlugin()
    {
        Logger = new ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);
    }
}
