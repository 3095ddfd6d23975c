// BepInEx stand-in: ManualLogSource, a console line a message as BepInEx's console shows it.
using System;

namespace BepInEx.Logging;

public sealed class ManualLogSource
{
    private readonly string source;

    public ManualLogSource(string sourceName)
    {
        source = sourceName;
    }

    public void LogInfo(object data) => Console.WriteLine($"[Info   :{source,10}] {data}");
    public void LogWarning(object data) => Console.WriteLine($"[Warning:{source,10}] {data}");
    public void LogError(object data) => Console.WriteLine($"[Error  :{source,10}] {data}");
}
