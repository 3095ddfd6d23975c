// BepInEx stand-in (no registry here serves BepInEx): the BepInPlugin attribute.
using System;

namespace BepInEx;

[AttributeUsage(AttributeTargets.Class)]
public sealed class BepInPlugin : Attribute
{
    public BepInPlugin(string GUID, string Name, string Version)
    {
        this.Name = Name;
    }

    public string Name { get; }
}
