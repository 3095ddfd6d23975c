using System;
using System.Collections.Generic;
using UnityEngine;

namespace LifeSaver.LifeRing
{
    // The ring's meshes, built in code so the plug-in ships no art.
    internal static class LifeRingModel
    {
        // The Badball's unit-sphere radius, so the ring fills the ball's place in the display's units.
        public const float RingOuterRadius = 0.5f;
        public const float PropRadius = RingOuterRadius;
        private const float TubeRadius = 0.12f;

        // In its local XY plane, so its axis is the display's forward and LeanDegrees 90 lays it flat.
        public static readonly Mesh PropMesh = Torus("LifeSaver_LifeRing", 32, 12, false);

        // Coarse, in its local XZ plane: the settler is tilted 90° against the display (see Follow).
        public static readonly Mesh ProbeMesh = Torus("LifeSaver_RingProbe", 12, 6, true);

        private static Mesh Torus(string name, int segments, int sides, bool flat)
        {
            List<Vector3> vertices = new List<Vector3>();
            List<int> triangles = new List<int>();
            for (int i = 0; i < segments; i++)
            {
                float around = 2f * MathF.PI * i / segments;
                for (int j = 0; j < sides; j++)
                {
                    float tube = 2f * MathF.PI * j / sides;
                    float reach = RingOuterRadius - TubeRadius + TubeRadius * MathF.Cos(tube);
                    float across = TubeRadius * MathF.Sin(tube);
                    float x = reach * MathF.Cos(around);
                    float y = reach * MathF.Sin(around);
                    vertices.Add(flat ? new Vector3(x, across, y) : new Vector3(x, y, across));

                    // Two triangles to the next segment and side, wrapping round.
                    int next = (i + 1) % segments * sides;
                    int side = (j + 1) % sides;
                    triangles.AddRange(new[] { i * sides + j, next + j, next + side, i * sides + j, next + side, i * sides + side });
                }
            }

            return new Mesh { name = name, vertices = vertices.ToArray(), triangles = triangles.ToArray() };
        }
    }
}
