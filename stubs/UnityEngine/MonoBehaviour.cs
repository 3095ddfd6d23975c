// Unity engine stand-in: MonoBehaviour: coroutines run on the Simulation's steps.
using System.Collections;

namespace UnityEngine;

public class MonoBehaviour : Component
{
    // Runs to the first yield at once, as Unity does.
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine coroutine = new Coroutine(this, routine);
        coroutine.Resume();
        if (!coroutine.Finished)
            Simulation.Coroutines.Add(coroutine);
        return coroutine;
    }

    public void StopCoroutine(Coroutine coroutine) => coroutine.Finished = true;
}
