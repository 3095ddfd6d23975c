// Unity engine stand-in: Scene: a handle and a name.
using System.Linq;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    internal int handle;

    public string name { get; internal set; }

    public GameObject[] GetRootGameObjects()
    {
        int own = handle;
        return Simulation.Objects.Where(go => go.transform.parent == null && go.ownScene.handle == own).ToArray();
    }
}
