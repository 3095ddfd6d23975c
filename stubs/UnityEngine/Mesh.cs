// Unity engine stand-in: Mesh: the geometry only.
namespace UnityEngine;

public sealed class Mesh : Object
{
    public Vector3[] vertices { get; set; }
    public int[] triangles { get; set; }
}
