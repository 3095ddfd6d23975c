// BepInEx stand-in: ConfigFile, its settings kept in memory with no .cfg file.
using System;

namespace BepInEx.Configuration;

public sealed class ConfigFile
{
    public event EventHandler SettingChanged;

    public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) => new ConfigEntry<T>(this, defaultValue);

    internal void OnSettingChanged() => SettingChanged?.Invoke(this, EventArgs.Empty);
}
