// Unity engine stand-in: GameObject.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    /// <summary>
    /// Left as a default Scene until MoveGameObjectToScene; Unity places a new object in the active
    /// scene.
    /// </summary>
    internal Scene ownScene;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Simulation.Objects.Add(this);
    }

    public Transform transform { get; }
    public int layer { get; set; }
    public Scene scene => transform.parent == null ? ownScene : transform.parent.gameObject.scene;

    // Runs the component's Awake, as Unity does.
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        Simulation.Call(component, "Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
        return components.OfType<T>().Concat(transform.Cast<Transform>().SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
    }

    internal override void OnDestroyed()
    {
        base.OnDestroyed();
        Simulation.Objects.Remove(this);
        foreach (Transform child in transform)
            child.gameObject.OnDestroyed();
    }
}
