// Unity engine stand-in: RaycastHit.
namespace UnityEngine;

public struct RaycastHit
{
    public Collider collider { get; set; }
    public float distance { get; set; }
    public Vector3 point { get; set; }
}
