// Unity engine stand-in: rays are cast straight down, as the plug-in casts them, and hit the
// tops of non-trigger BoxColliders (axis-aligned; rotation isn't modelled).
using System.Collections.Generic;

namespace UnityEngine;

public static class Physics
{
    public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
    {
        List<RaycastHit> hits = new List<RaycastHit>();
        foreach (GameObject go in Simulation.Objects)
        {
            BoxCollider box = go.GetComponent<BoxCollider>();
            if (box == null || box.isTrigger || (layerMask & (1 << go.layer)) == 0)
                continue;

            Vector3 center = box.transform.TransformPoint(box.center);
            Vector3 half = Transform.Scale(box.size, box.transform.lossyScale) / 2f;
            float distance = origin.y - center.y - half.y;
            if (distance >= 0f && distance <= maxDistance && System.Math.Abs(origin.x - center.x) <= half.x && System.Math.Abs(origin.z - center.z) <= half.z)
                hits.Add(new RaycastHit { collider = box, distance = distance, point = origin + Vector3.down * distance });
        }

        return hits.ToArray();
    }
}

public enum QueryTriggerInteraction
{
    Ignore,
}
