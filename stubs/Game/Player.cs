// Stand-in for the game's Player (the game is the host, not rebuilt here).
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player LocalPlayer;

    public PlayerHolding Holding = new PlayerHolding();

    // The head's transform.
    public Transform CamObject;

    public Transform Transform => transform;
}
