// Unity engine stand-in: Mathf.
using System;

namespace UnityEngine;

public static class Mathf
{
    /// <summary>
    /// Math.Clamp throws when min exceeds max; Unity's doesn't.
    /// </summary>
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float Min(float a, float b) => Math.Min(a, b);
    public static float Max(float a, float b) => Math.Max(a, b);
}
