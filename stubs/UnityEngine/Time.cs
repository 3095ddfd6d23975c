// Unity engine stand-in: Time: Unity's default physics step.
namespace UnityEngine;

public static class Time
{
    public static float fixedDeltaTime = 0.02f;
}
