// Unity engine stand-in: BoxCollider: the only shape Physics rays hit here.
namespace UnityEngine;

public sealed class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;
}
