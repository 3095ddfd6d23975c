// Stand-in for the game's PlayerMovement: only the swimming that the float works against.
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private const float Gravity = 9.81f;
    private const float SinkSpeed = 1f;

    public bool OnBoat;

    // Read and written by the plug-in's FloatPatch, through reflection.
#pragma warning disable CS0169, CS0414
    private Player _player;
    private Rigidbody _rig;
    private bool _isSwimming;
    private int _swimJumpCount;
    private int _swimJumpAmountAllowed = 5;
#pragma warning restore CS0169, CS0414

    private void Awake()
    {
        _player = GetComponent<Player>();
        _rig = GetComponent<Rigidbody>();
    }

    // Swimming at or under the water, where gravity's pull is capped at a slow sink.
    private void FixedUpdate()
    {
        _isSwimming = transform.position.y <= WaterManager.WaterHeight;
        Vector3 velocity = _rig.linearVelocity;
        velocity.y -= Gravity * Time.fixedDeltaTime;
        if (_isSwimming)
            velocity.y = Mathf.Max(velocity.y, -SinkSpeed);
        _rig.linearVelocity = velocity;
    }
}
