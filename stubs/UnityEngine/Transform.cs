// Unity engine stand-in: Transform, a local pose under the parent.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class Transform : Component, IEnumerable
{
    private readonly List<Transform> children = new List<Transform>();

    public Transform parent { get; private set; }
    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.TransformPoint(localPosition);
        set => localPosition = parent == null ? value : Scale(Quaternion.Inverse(parent.rotation) * (value - parent.position), Invert(parent.lossyScale));
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale);
    public Vector3 forward => rotation * Vector3.forward;

    public void SetParent(Transform newParent, bool worldPositionStays)
    {
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
        if (worldPositionStays)
            SetPositionAndRotation(worldPosition, worldRotation);
    }

    public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
    {
        this.position = position;
        this.rotation = rotation;
    }

    // True for itself too, as in Unity.
    public bool IsChildOf(Transform ancestor) => this == ancestor || (parent != null && parent.IsChildOf(ancestor));

    // A copy, so a loop may change the children.
    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    /// <summary>
    /// Scales per axis, then rotates, so a rotated child under a non-uniformly scaled parent lands
    /// elsewhere than under Unity's full matrix.
    /// </summary>
    internal Vector3 TransformPoint(Vector3 point) => position + rotation * Scale(lossyScale, point);

    internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

    private static Vector3 Invert(Vector3 v) => new Vector3(1f / v.x, 1f / v.y, 1f / v.z);
}
