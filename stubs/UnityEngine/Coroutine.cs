// Unity engine stand-in: Coroutine: a running routine and what it waits for.
using System.Collections;

namespace UnityEngine;

public sealed class Coroutine
{
    private readonly MonoBehaviour owner;
    private readonly IEnumerator routine;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        this.routine = routine;
    }

    internal bool Finished { get; set; }
    internal bool WaitsForFixedUpdate { get; private set; }

    // A routine ends with its owner, as in Unity.
    internal void Resume()
    {
        Finished = Finished || !owner || !routine.MoveNext();
        WaitsForFixedUpdate = !Finished && routine.Current is WaitForFixedUpdate;
    }
}
