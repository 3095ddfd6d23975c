// BepInEx stand-in: ConfigEntry; a new value raises its file's SettingChanged.
using System.Collections.Generic;

namespace BepInEx.Configuration;

public sealed class ConfigEntry<T>
{
    private readonly ConfigFile file;
    private T value;

    internal ConfigEntry(ConfigFile file, T value)
    {
        this.file = file;
        this.value = value;
    }

    public T Value
    {
        get => value;
        set
        {
            // BepInEx first clamps to acceptable values; this stub doesn't.
            if (!EqualityComparer<T>.Default.Equals(this.value, value))
            {
                this.value = value;
                file.OnSettingChanged();
            }
        }
    }
}
