// Stand-in for the game's Item.
using UnityEngine;

public class Item : MonoBehaviour
{
    public byte ID;
}
