using HarmonyLib;
using LifeSaver.LifeRing;
using UnityEngine;

namespace LifeSaver.Floating
{
    // While the local player is already swimming with the ring in hand, lift them
    // towards the water level so the head stays above the surface.
    [HarmonyPatch(typeof(PlayerMovement), "FixedUpdate")]
    internal static class FloatPatch
    {
        private static readonly AccessTools.FieldRef<PlayerMovement, Player> PlayerRef =
            AccessTools.FieldRefAccess<PlayerMovement, Player>("_player");
        private static readonly AccessTools.FieldRef<PlayerMovement, Rigidbody> RigRef =
            AccessTools.FieldRefAccess<PlayerMovement, Rigidbody>("_rig");
        private static readonly AccessTools.FieldRef<PlayerMovement, bool> IsSwimmingRef =
            AccessTools.FieldRefAccess<PlayerMovement, bool>("_isSwimming");
        private static readonly AccessTools.FieldRef<PlayerMovement, int> SwimJumpCountRef =
            AccessTools.FieldRefAccess<PlayerMovement, int>("_swimJumpCount");
        private static readonly AccessTools.FieldRef<PlayerMovement, int> SwimJumpsAllowedRef =
            AccessTools.FieldRefAccess<PlayerMovement, int>("_swimJumpAmountAllowed");

        // The player's transform is kept this far under the water level.
        private const float StaySwimmingMargin = 0.05f;

        // The fastest downward speed Lift will set.
        private const float MaxSettleSpeed = 6f;

        private static void Postfix(PlayerMovement __instance)
        {
            Player player = PlayerRef(__instance);
            
            if (player == null || player != Player.LocalPlayer)
                return;

            // The allowed-jump count is written for the local player every step, even when
            // floating is off or no ring is held.
            SwimJumpsAllowedRef(__instance) = Settings.Dev.SwimJumpsAllowed.Value;

            if (!Settings.FloatEnabled.Value)
                return;

            // Only while the game already put the player in the water.
            if (!IsSwimmingRef(__instance) || __instance.OnBoat)
                return;

            if (Boat.IsDrivingLocally)
                return;

            if (!LifeRingItem.IsLifeRing(player.Holding.HeldItem))
                return;

            // Holding the ring keeps swim jumps refilled every physics step.
            SwimJumpCountRef(__instance) = 0;

            Lift(player, RigRef(__instance));
        }

        // Evaluated every physics step. Both ceilings can only move it further down.
        private static void Lift(Player player, Rigidbody rig)
        {
            if (rig == null || rig.isKinematic)
                return;

            Vector3 head = player.CamObject.position;
            // Positive when the head sits below the water surface plus HeadClearance, measured at
            // the head's own spot.
            float headReach = WaterManager.GetWaterHeight(head) + Settings.Dev.HeadClearance.Value - head.y;

            // Positive while the body is more than StaySwimmingMargin under the global water
            // level. Taking the minimum stops the lift before the player leaves swim state.
            float waterReach = WaterManager.WaterHeight - StaySwimmingMargin - player.Transform.position.y;

            // The upward target is capped by RiseSpeed and the downward by 6 m/s. With Stiffness 4
            // and the head 0.5 m low, this gives 2 m/s up, if RiseSpeed allows.
            float vy = Mathf.Clamp(Mathf.Min(headReach, waterReach) * Settings.Dev.Stiffness.Value, -MaxSettleSpeed, Settings.Dev.RiseSpeed.Value);

            Vector3 velocity = rig.linearVelocity;
            // Only raises vertical speed. A player already rising faster, for example from a jump,
            // is left alone.
            if (velocity.y >= vy)
                return;

            velocity.y = vy;
            rig.linearVelocity = velocity;
        }
    }
}
