// Unity engine stand-in: SceneManager; Simulation.Load raises sceneLoaded.
using System;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    private static int lastHandle;

    public static event Action<Scene, LoadSceneMode> sceneLoaded;

    public static Scene CreateScene(string sceneName) => new Scene { handle = ++lastHandle, name = sceneName };

    public static void MoveGameObjectToScene(GameObject go, Scene scene) => go.ownScene = scene;

    /// <summary>
    /// Says Single, yet no loaded scene closes, unlike Unity.
    /// </summary>
    internal static void RaiseLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
}

public enum LoadSceneMode
{
    Single,
}
