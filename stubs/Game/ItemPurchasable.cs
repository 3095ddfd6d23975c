// Stand-in for the game's ItemPurchasable: a shop, whose interaction trigger is on its own object.
using UnityEngine;

public class ItemPurchasable : MonoBehaviour
{
    private SphereCollider _interactCol;

    private void Awake()
    {
        _interactCol = GetComponent<SphereCollider>();
    }
}
