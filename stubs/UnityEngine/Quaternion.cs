// Unity engine stand-in: Quaternion, with System.Numerics doing the math.
using System;
using N = System.Numerics;

namespace UnityEngine;

public struct Quaternion
{
    private const float Rad = MathF.PI / 180f;

    private N.Quaternion value;

    private Quaternion(N.Quaternion value)
    {
        this.value = value;
    }

    public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

    // Unity's order: about z, then x, then y.
    public static Quaternion Euler(float x, float y, float z)
    {
        return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
    }

    // With Vector3.up as up.
    public static Quaternion LookRotation(Vector3 forward)
    {
        // A zero forward gives NaN here, where Unity logs an error and returns identity.
        float pitch = -MathF.Asin(forward.y / forward.magnitude);
        return Euler(pitch / Rad, MathF.Atan2(forward.x, forward.z) / Rad, 0f);
    }

    public static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation.value));

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.value * b.value);

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        N.Vector3 v = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.value);
        return new Vector3(v.X, v.Y, v.Z);
    }

    // Each in [0, 360), taken apart in Euler's order.
    public Vector3 eulerAngles
    {
        get
        {
            N.Quaternion q = value;
            float x = MathF.Asin(Math.Clamp(2f * (q.W * q.X - q.Y * q.Z), -1f, 1f));
            float y = MathF.Atan2(2f * (q.W * q.Y + q.X * q.Z), 1f - 2f * (q.X * q.X + q.Y * q.Y));
            float z = MathF.Atan2(2f * (q.W * q.Z + q.X * q.Y), 1f - 2f * (q.X * q.X + q.Z * q.Z));
            return new Vector3(Wrap(x / Rad), Wrap(y / Rad), Wrap(z / Rad));
        }
    }

    private static float Wrap(float degrees) => (degrees % 360f + 360f) % 360f;
}
