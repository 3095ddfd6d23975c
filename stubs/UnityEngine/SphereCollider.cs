// Unity engine stand-in: SphereCollider.
namespace UnityEngine;

public sealed class SphereCollider : Collider
{
    public float radius { get; set; } = 0.5f;
}
