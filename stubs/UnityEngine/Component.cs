// Unity engine stand-in: Component, living and dying with its GameObject.
using System;

namespace UnityEngine;

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    // Unity throws when a destroyed object is used.
    public Transform transform => Alive ? gameObject.transform : throw new InvalidOperationException(GetType().Name + " destroyed");

    public override string name
    {
        get => gameObject.name;
        set => gameObject.name = value;
    }

    internal override bool Alive => gameObject.Alive;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    // Inactive objects aren't modelled here.
    public T GetComponentInParent<T>(bool includeInactive)
    {
        T found = GetComponent<T>();
        return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>(includeInactive);
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
}
