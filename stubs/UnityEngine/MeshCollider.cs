// Unity engine stand-in: MeshCollider.
namespace UnityEngine;

public sealed class MeshCollider : Collider
{
    public Mesh sharedMesh { get; set; }
    public bool convex { get; set; }
}
