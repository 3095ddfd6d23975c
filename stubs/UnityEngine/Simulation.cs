// The engine stand-in's own driver, not Unity's API: it loads and unloads scenes and steps time.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Simulation
{
    internal static readonly List<GameObject> Objects = new List<GameObject>();
    internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();

    public static void Load(Scene scene) => SceneManager.RaiseLoaded(scene);

    public static void Unload(Scene scene)
    {
        foreach (GameObject root in scene.GetRootGameObjects())
            Object.Destroy(root);
    }

    // A frame a physics step: FixedUpdate, bodies moved, coroutines resumed as Unity does.
    public static void Step(float seconds)
    {
        for (float t = Time.fixedDeltaTime / 2f; t < seconds; t += Time.fixedDeltaTime)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour && c)
                        Call(c, "FixedUpdate");
                }
            }

            foreach (GameObject go in Objects)
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && !body.isKinematic)
                    body.position += body.linearVelocity * Time.fixedDeltaTime;
            }

            Resume(true);
            Resume(false);
        }
    }

    private static void Resume(bool fixedStep)
    {
        foreach (Coroutine coroutine in Coroutines.ToArray())
        {
            if (!coroutine.Finished && coroutine.WaitsForFixedUpdate == fixedStep)
                coroutine.Resume();
        }

        Coroutines.RemoveAll(c => c.Finished);
    }

    // Unity calls its messages by name, private ones included.
    internal static void Call(Component component, string message)
    {
        component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
    }
}
