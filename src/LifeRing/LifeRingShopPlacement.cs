/*
 * Settles each shop's display ring by dropping a temporary rigidbody ring and carrying the shop
 * along with it. Fit records the shop's scene pose, its children's poses and its interact trigger,
 * then Start widens the trigger and runs the Settle coroutine on the plugin object. Settle finds
 * the floor with a raycast, builds the settler in CreateSettler, calls Follow on each fixed step
 * for a stretch of simulated time, and then either keeps the last pose or calls Restore. All of
 * this shares the Shops list, and RefitAll runs Stop, Restore and Start in that order for every
 * entry.
 */
using System.Collections;
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LifeSaver.LifeRing
{
    // A shop's display ring is dropped for real: a throwaway rigidbody ring falls onto
    // whatever is under the ball, the shop follows it every physics step, and if it
    // ends up too far away the shop is put back where the scene had it.
    internal static class LifeRingShopPlacement
    {
        internal const float DefaultSettleSeconds = 3f;
        internal const float DefaultLeanDegrees = 43.777f;
        
        /// <summary>
        /// Settle reads SettleSeconds again on every fixed step, but it reads LeanDegrees only
        /// once, when the drop begins.
        /// </summary>
        private static float SettleSeconds => Settings.Dev.SettleSeconds.Value;
        private static float LeanDegrees => Settings.Dev.LeanDegrees.Value;

        /// <summary>
        /// The number of rendered frames Settle waits before it reads any positions.
        /// </summary>
        private const int FramesBeforeFall = 3;

        /// <summary>
        /// Only horizontal distance from the ball counts. For example, a ball at (0,1,0) that comes
        /// to rest at (2,0.5,2) drifts about 2.83, which is under this limit.
        /// </summary>
        private const float MaxDrift = 3f;
        /// <summary>
        /// How far below the found floor height the ring may end before the shop is put back.
        /// </summary>
        private const float MaxDrop = 2f;

        // Just above the floor, so nothing is overlapping when the body is added.
        private const float StartGap = 0.02f;

        /// <summary>
        /// The ray starts 0.5 above the ball and is 3.5 long, so it reaches 3 below the ball.
        /// </summary>
        private const float FloorSearchHeight = 0.5f;
        private const float FloorSearchDepth = 3f;

        private sealed class Fitted
        {
            public ItemPurchasable Shop;
            public Transform Display;

            public Vector3 LocalPosition;
            public Quaternion LocalRotation;
            public List<(Transform child, Vector3 pos, Quaternion rot)> Children;

            public SphereCollider Trigger;
            /// <summary>
            /// The original radius is stored, so that each Start takes the larger of it and the
            /// ring size. Without it, the widening would build on itself on every refit.
            /// </summary>
            public float TriggerRadius;

            /// <summary>
            /// Running is null whenever no settle is in progress. Settler is the temporary ring,
            /// which Stop destroys.
            /// </summary>
            public Coroutine Running;
            public GameObject Settler;
        }

        private static readonly List<Fitted> Shops = new List<Fitted>();

        // Pairs, reused every frame; see Follow.
        private static readonly List<(Transform child, Vector3 pos, Quaternion rot)> FollowScratch = new List<(Transform, Vector3, Quaternion)>();

        // Fit, and leave it be if this shop has one.
        public static void Fit(ItemPurchasable shop, Transform display)
        {
            // Entries whose shop or display was destroyed along with their scene are only pruned
            // here and in RefitAll.
            Shops.RemoveAll(f => f.Shop == null || f.Display == null);

            // A later call for the same shop is ignored, so a shop with several Badball meshes
            // only tracks the first display it is given.
            if (Shops.Exists(f => f.Shop == shop))
                return;

            // The pose is captured before any move, so Restore always returns to the scene's
            // layout.
            Fitted fitted = new Fitted
            {
                Shop = shop,
                Display = display,
                LocalPosition = shop.transform.localPosition,
                LocalRotation = shop.transform.localRotation,

                Children = new List<(Transform, Vector3, Quaternion)>(),

                Trigger = Traverse.Create(shop).Field("_interactCol").GetValue() as SphereCollider,
            };

            // The shop's every child, so a putting-back can leave nothing behind.
            foreach (Transform child in shop.transform)
                fitted.Children.Add((child, child.localPosition, child.localRotation));

            if (fitted.Trigger != null)
                fitted.TriggerRadius = fitted.Trigger.radius;

            Shops.Add(fitted);
            Start(fitted);
        }

        // Stops every running fit, puts each shop back where the scene had it and
        // starts a fresh fit.
        public static int RefitAll()
        {
            Shops.RemoveAll(f => f.Shop == null || f.Display == null);

            foreach (Fitted fitted in Shops)
            {
                Stop(fitted);
                Restore(fitted);
                Start(fitted);
            }

            return Shops.Count;
        }

        private static void Start(Fitted fitted)
        {
            if (fitted.Trigger != null)
                fitted.Trigger.radius = Mathf.Max(fitted.TriggerRadius, LifeRingModel.PropRadius * fitted.Display.lossyScale.x);

            // The coroutine runs on the plugin object, not on the shop. That is why Settle checks
            // for destroyed shops itself.
            fitted.Running = Plugin.Instance.StartCoroutine(Settle(fitted));
        }

        private static void Stop(Fitted fitted)
        {
            // Both fields are cleared, so calling Stop twice, or on a finished fit, does nothing.
            if (fitted.Running != null)
                Plugin.Instance.StopCoroutine(fitted.Running);
            fitted.Running = null;

            if (fitted.Settler != null)
                UnityEngine.Object.Destroy(fitted.Settler);
            fitted.Settler = null;
        }

        private static void Restore(Fitted fitted)
        {
            Transform shop = fitted.Shop.transform;
            shop.localPosition = fitted.LocalPosition;
            shop.localRotation = fitted.LocalRotation;

            foreach ((Transform child, Vector3 pos, Quaternion rot) in fitted.Children)
            {
                if (child == null)
                    continue;

                child.localPosition = pos;
                child.localRotation = rot;
            }
        }

        private static IEnumerator Settle(Fitted fitted)
        {
            for (int i = 0; i < FramesBeforeFall; i++)
                yield return null;

            // The shop or the display may have been unloaded during the wait.
            if (fitted.Shop == null || fitted.Display == null)
                yield break;

            Transform shop = fitted.Shop.transform;
            Transform display = fitted.Display;
            float scale = display.lossyScale.x;

            Vector3 ball = fitted.Display.position;
            // The tiny forward term keeps the vector from being zero when the shop faces straight
            // up or down. In that case the projection is empty and the yaw comes out as 0.
            Vector3 facing = Vector3.ProjectOnPlane(shop.forward, Vector3.up) + Vector3.forward * 0.0001f;
            float yaw = Quaternion.LookRotation(facing).eulerAngles.y;

            // With no floor found, the floor is assumed to be one ring radius below the ball, so
            // the drop starts at the ball's own height plus StartGap.
            if (!TryFloor(ball, shop, out float floorY))
                floorY = ball.y - LifeRingModel.RingOuterRadius * scale;

            // For example, with floorY 1.0, RingOuterRadius 0.3 and scale 1, the ring's centre
            // starts at 1.32.
            Vector3 start = new Vector3(ball.x, floorY + LifeRingModel.RingOuterRadius * scale + StartGap, ball.z);
            // Follow applies a further -90° about X. The display therefore starts at the shop's
            // yaw, pitched by -LeanDegrees about its X axis.
            Quaternion rotation = Quaternion.Euler(0f, yaw, 0f) * Quaternion.Euler(90f - LeanDegrees, 0f, 0f);

            Rigidbody body = CreateSettler(fitted, start, rotation, scale);

            // The whole prop moves with the falling ring, its children along with it.
            Follow(fitted, body);

            // Stepped for a fixed stretch of simulated time rather than until the body sleeps.
            float simulated = 0f;
            // With the default 3 seconds and a 0.02 fixed step, this loop runs 150 steps.
            while (simulated < SettleSeconds)
            {
                yield return new WaitForFixedUpdate();

                if (fitted.Shop == null || fitted.Display == null || body == null)
                {
                    // Running is cleared first, so that Stop does not try to stop this coroutine
                    // from inside itself.
                    fitted.Running = null;
                    Stop(fitted);
                    yield break;
                }

                simulated += Time.fixedDeltaTime;
                Follow(fitted, body);
            }
            // The body's position is read before Stop destroys the settler.
            Vector3 end = body.position;

            fitted.Running = null;
            Stop(fitted);

            float drift = Vector3.ProjectOnPlane(end - ball, Vector3.up).magnitude;
            // If the ring passes both checks, the shop simply keeps the last pose Follow gave it.
            if (drift > MaxDrift || end.y < floorY - MaxDrop)
            {
                Restore(fitted);
                Plugin.Log?.LogWarning($"[LifeRing] '{shop.name}': display ring fell to {end} ({drift:0.00} m away); put back where the scene had the ball.");
                yield break;
            }

            Plugin.Log?.LogInfo($"[LifeRing] '{shop.name}': display ring came to rest at {end}, {drift:0.00} m from the ball, " +
                $"tilted {Vector3.Angle(display.forward, Vector3.up):0}° from flat.");
        }

        private static Rigidbody CreateSettler(Fitted fitted, Vector3 position, Quaternion rotation, float scale)
        {
            // The settler uses the layer of the held item's first solid collider, or layer 0 if
            // none is found, so it collides the way that item's collider would.
            GameObject go = new GameObject("LifeSaver_RingSettler") { layer = ItemLayer() };
            // The settler is moved into the shop's scene, so unloading that scene destroys it as
            // well.
            SceneManager.MoveGameObjectToScene(go, fitted.Shop.gameObject.scene);
            go.transform.SetPositionAndRotation(position, rotation);
            go.transform.localScale = Vector3.one * scale;
            fitted.Settler = go;

            MeshCollider collider = go.AddComponent<MeshCollider>();
            collider.sharedMesh = LifeRingModel.ProbeMesh;
            // Unity requires a convex MeshCollider on a non-kinematic rigidbody.
            collider.convex = true;

            Rigidbody body = go.AddComponent<Rigidbody>();
            body.mass = 1f;
            body.angularDamping = 0.5f;
            body.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;

            return body;
        }

        private static int ItemLayer()
        {
            Item prefab = LifeRingItem.BasePrefab;
            if (prefab != null)
            {
                foreach (Collider c in prefab.GetComponentsInChildren<Collider>(true))
                {
                    if (!c.isTrigger)
                        return c.gameObject.layer;
                }
            }

            return 0;
        }

        private static void Follow(Fitted fitted, Rigidbody body)
        {
            Transform shop = fitted.Shop.transform;
            Transform display = fitted.Display;

            Vector3 ringPosition = body.position;
            // The -90° about X undoes the orientation offset that CreateSettler built into the
            // settler.
            Quaternion ringRotation = body.rotation * Quaternion.Euler(-90f, 0f, 0f);

            // This offset is taken before the shop turns. The siblings are shifted by it and keep
            // their world rotation.
            Vector3 delta = ringPosition - display.position;

            // Every child but the display and its own parent, noted before the move and
            // put back after it, shifted by the same offset. Scratch list, because this
            // runs every frame for every shop.
            List<(Transform child, Vector3 pos, Quaternion rot)> children = FollowScratch;
            children.Clear();

            foreach (Transform child in shop)
            {
                // The display and any child that contains it have to move with the shop, so they
                // are left out.
                if (child == display || display.IsChildOf(child))
                    continue;

                children.Add((child, child.position, child.rotation));
            }

            // Turn the prop so its display child takes the ring's rotation.
            Quaternion carried = Quaternion.Inverse(shop.rotation) * display.rotation;
            shop.rotation = ringRotation * Quaternion.Inverse(carried);
            // Turning the shop moved the display, so this shift is measured after the turn. It
            // lands the display exactly on the ring's position.
            shop.position += ringPosition - display.position;

            foreach ((Transform child, Vector3 pos, Quaternion rot) in children)
                child.SetPositionAndRotation(pos + delta, rot);
        }

        // The collider surface under the ball, skipping the shop's own.
        private static bool TryFloor(Vector3 ball, Transform shop, out float y)
        {
            Vector3 start = ball + Vector3.up * FloorSearchHeight;
            float best = float.MaxValue;
            y = 0f;
            // RaycastAll returns hits in no fixed order, so the nearest hit is kept by distance.
            // The ray checks all layers and ignores triggers.
            foreach (RaycastHit hit in Physics.RaycastAll(start, Vector3.down, FloorSearchHeight + FloorSearchDepth, ~0, QueryTriggerInteraction.Ignore))
            {
                if (hit.collider.transform.IsChildOf(shop))
                    continue;

                if (hit.distance >= best)
                    continue;

                best = hit.distance;
                y = hit.point.y;
            }

            // When there is no hit, this returns false and y is left at 0.
            return best < float.MaxValue;
        }
    }
}
