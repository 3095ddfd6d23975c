// Unity engine stand-in: Rigidbody, moved by its velocity alone (see Simulation).
namespace UnityEngine;

public sealed class Rigidbody : Component
{
    public Vector3 linearVelocity { get; set; }
    public bool isKinematic { get; set; }
    /// <summary>
    /// Stored only; nothing here reads mass, damping or detection mode.
    /// </summary>
    public float mass { get; set; } = 1f;
    public float angularDamping { get; set; }
    public CollisionDetectionMode collisionDetectionMode { get; set; }

    public Vector3 position
    {
        get => transform.position;
        set => transform.position = value;
    }

    public Quaternion rotation
    {
        get => transform.rotation;
        set => transform.rotation = value;
    }
}

public enum CollisionDetectionMode
{
    Discrete,
    ContinuousSpeculative,
}
