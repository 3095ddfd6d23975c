using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LifeSaver.LifeRing
{
    // Staged "Badball" meshes that are not part of an Item get the life ring mesh;
    // those under a shop are also handed to LifeRingShopPlacement to settle.
    internal static class LifeRingSceneProps
    {
        private const string BadballMeshName = "Badball";

        // Every staged Badball we have swapped to a life ring, so a reload can swap
        // them again. Unity destroys them with their scene, hence the null sweep.
        private static readonly List<MeshFilter> Props = new List<MeshFilter>();

        public static void Hook()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // Nothing is swapped or fitted while the reskin is off; props swapped in earlier
            // scenes keep their mesh.
            if (!LifeRingSpawnPatch.ReskinOn)
                return;

            try
            {
                // Destroyed scenes leave null entries here, so they are dropped before more are
                // added.
                Props.RemoveAll(f => f == null);

                int swapped = 0;
                int shops = 0;
                foreach (GameObject root in scene.GetRootGameObjects())
                {
                    // Inactive children are included, so props that are hidden at load time are
                    // also swapped.
                    foreach (MeshFilter filter in root.GetComponentsInChildren<MeshFilter>(true))
                    {
                        Mesh mesh = filter.sharedMesh;
                        if (mesh == null || mesh.name != BadballMeshName)
                            continue;

                        // Only the staged props; a Badball that belongs to an Item is left alone.
                        if (filter.GetComponentInParent<Item>(true) != null)
                            continue;

                        filter.sharedMesh = LifeRingModel.PropMesh;
                        Props.Add(filter);
                        swapped++;

                        // A prop is only settled when a shop sits above it; props without a shop
                        // just get the mesh.
                        ItemPurchasable shop = filter.GetComponentInParent<ItemPurchasable>(true);
                        if (shop != null)
                        {
                            LifeRingShopPlacement.Fit(shop, filter.transform);
                            shops++;
                        }
                    }
                }

                // Scenes without Badballs are skipped silently, so the log only shows scenes that
                // changed.
                if (swapped > 0)
                    Plugin.Log?.LogInfo($"[LifeRing] Scene '{scene.name}': {swapped} Badball prop(s) shown as life rings, {shops} shop display(s) settling.");
            }
            catch (System.Exception e)
            {
                Plugin.Log?.LogError($"[LifeRing] Couldn't reskin the Badball props in scene '{scene.name}': {e}");
            }
        }

        public static void Reload()
        {
            try
            {
                // Only props from scenes still loaded are re-meshed; props in scenes loaded later
                // are found by OnSceneLoaded.
                Props.RemoveAll(f => f == null);
                foreach (MeshFilter f in Props)
                    f.sharedMesh = LifeRingModel.PropMesh;

                // The count returned is the number of shops fitted again, not the number of props.
                int shops = LifeRingShopPlacement.RefitAll();

                Plugin.Log?.LogInfo($"[LifeRing] Reloaded {Props.Count} Badball prop(s); {shops} shop display(s) settling again.");
            }
            catch (System.Exception e)
            {
                Plugin.Log?.LogError($"[LifeRing] Couldn't reload the Badball props: {e}");
            }
        }
    }
}
