/*
 * Registers a Badball prefab and starts the Plugin once per run, then builds a Harbour scene in
 * code (floor, shop with trigger and display, loose prop, Badball item, swimming player) and puts
 * that player back for each trial. Program calls StartGame, builds a Host, then loads its Scene,
 * so the plug-in's hooks exist before the scene arrives.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LifeSaver.Example;

// The game's and the loader's part: the item registry, the plug-in, a scene built in code.
public sealed class Host
{
    /// <summary>
    /// A child's world size is its local size times this, so a 0.5-radius mesh under Display spans
    /// 0.3 m.
    /// </summary>
    public const float DisplayScale = 0.6f;
    public const float TriggerRadius = 0.2f;
    public const int ItemLayer = 8;
    /// <summary>
    /// Prefab and scene item share this ID, since LifeRingItem.IsLifeRing matches an item by ID
    /// against the registered prefab.
    /// </summary>
    private const byte BadballId = 7;
    /// <summary>
    /// y -2 lies below WaterManager.WaterHeight, 0 unless set, so the swimmer starts in the water
    /// with its head at -2 + 1.6 = -0.4.
    /// </summary>
    private static readonly Vector3 SwimmerStart = new Vector3(20f, -2f, 0f);
    private static bool started;

    /// <summary>
    /// Field initializers run before the constructor body, so Make can already move root objects
    /// into this scene.
    /// </summary>
    public readonly Scene Scene = SceneManager.CreateScene("Harbour");
    public readonly ItemPurchasable Shop;
    public readonly Transform Display;
    public readonly Transform PriceTag;
    public readonly MeshFilter LooseProp;
    public readonly Item Badball;
    public readonly Player Swimmer;

    // Once a run, as the game starts once.
    public static void StartGame()
    {
        if (started)
            return;
        started = true;

        GameObject prefab = new GameObject("Badball") { layer = ItemLayer };
        prefab.AddComponent<SphereCollider>();
        Item item = prefab.AddComponent<Item>();
        item.ID = BadballId;
        GameInfo.RegisterSpawnable("badball", item);

        // AddComponent runs Plugin.Awake at once, so Settings are bound before Program reads them.
        new GameObject("BepInEx_Manager").AddComponent<Plugin>();
    }

    public Host()
    {
        Mesh badball = new Mesh { name = "Badball" };

        // Its top is at y 0.
        Make("Floor", null, new Vector3(0f, -0.5f, 0f)).AddComponent<BoxCollider>().size = new Vector3(20f, 1f, 20f);

        GameObject shop = Make("RingShop", null, new Vector3(1f, 0f, 2f));
        shop.transform.localRotation = Quaternion.Euler(0f, 30f, 0f);
        SphereCollider trigger = shop.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = TriggerRadius;
        // Added after the SphereCollider, because ItemPurchasable's Awake runs inside AddComponent
        // and looks that collider up.
        Shop = shop.AddComponent<ItemPurchasable>();
        Display = Make("Display", shop.transform, new Vector3(0f, 1f, 0f)).transform;
        Display.localScale = Vector3.one * DisplayScale;
        Display.gameObject.AddComponent<MeshFilter>().sharedMesh = badball;
        PriceTag = Make("PriceTag", shop.transform, new Vector3(0.4f, 0.8f, 0f)).transform;

        LooseProp = Make("LooseProp", null, new Vector3(-3f, 0.3f, 0f)).AddComponent<MeshFilter>();
        LooseProp.sharedMesh = badball;
        GameObject ball = Make("BadballItem", null, new Vector3(3f, 0.25f, -2f));
        ball.AddComponent<MeshFilter>().sharedMesh = badball;
        Badball = ball.AddComponent<Item>();
        Badball.ID = BadballId;

        GameObject swimmer = Make("Player", null, SwimmerStart);
        Swimmer = swimmer.AddComponent<Player>();
        // Player and Rigidbody come before PlayerMovement, whose Awake caches both.
        swimmer.AddComponent<Rigidbody>();
        swimmer.AddComponent<PlayerMovement>();
        Swimmer.CamObject = Make("Head", swimmer.transform, new Vector3(0f, 1.6f, 0f)).transform;
        Player.LocalPlayer = Swimmer;
    }

    // Back at the start under water, at rest.
    public void Swim(bool holdingRing)
    {
        Swimmer.transform.position = SwimmerStart;
        Swimmer.GetComponent<Rigidbody>().linearVelocity = Vector3.zero;
        Swimmer.Holding.HeldItem = holdingRing ? Badball : null;
    }

    private GameObject Make(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        if (parent == null)
            SceneManager.MoveGameObjectToScene(go, Scene);
        else
            go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }
}
