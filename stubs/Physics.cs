// Stands in for the engine's scripting API (namespace Borealis): ray tests against collider boxes
// and layer masks. A plain stand-in written from what the game's scripts call; not the engine.
using System;

namespace Borealis
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Collider collider;
        public float distance;
    }

    public struct LayerMask
    {
        /// <summary>Layer numbers by name; Player is 15 and the walls 16, as the enemies' nodes assume.</summary>
        static readonly string[] names =
        {
            "Default", "TransparentFX", "", "", "", "", "", "", "PickUp", "Footsteps", "DetectObjects",
            "Interactable", "Trampoline", "Place", "Objective", "Player", "Environment", "Key", "Break",
            "Hint", "Trash",
        };

        public int value;

        public LayerMask(int value)
        {
            this.value = value;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = Array.IndexOf(names, layerName);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }

        public static LayerMask operator ~(LayerMask mask) => new LayerMask(~mask.value);
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, ref RaycastHit hit, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, LayerMask layerMask)
        {
            return Cast(origin, direction, out hit, maxDistance, layerMask.value);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, LayerMask layerMask)
        {
            return Cast(ray.origin, ray.direction, out hit, maxDistance, layerMask.value);
        }

        /// <summary>The nearest box on a masked layer that the ray enters within maxDistance; a box holding the origin is not hit.</summary>
        static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default(RaycastHit);
            Vector3 dir = direction.normalized;
            bool found = false;
            foreach (Collider collider in Engine.Colliders())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                float distance = Entry(origin, dir, collider);
                if (distance < 0f || distance > maxDistance || (found && distance >= hit.distance)) continue;
                hit = new RaycastHit { transform = collider.transform, collider = collider, distance = distance };
                found = true;
            }
            return found;
        }

        static float Entry(Vector3 origin, Vector3 dir, Collider box)
        {
            Vector3 centre = box.transform.position, half = box.transform.scale * 0.5f;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
            float[] min = { centre.x - MathF.Abs(half.x), centre.y - MathF.Abs(half.y), centre.z - MathF.Abs(half.z) };
            float[] max = { centre.x + MathF.Abs(half.x), centre.y + MathF.Abs(half.y), centre.z + MathF.Abs(half.z) };
            for (int axis = 0; axis < 3; axis++)
            {
                if (MathF.Abs(d[axis]) < 1e-8f)
                {
                    if (o[axis] < min[axis] || o[axis] > max[axis]) return -1f;
                    continue;
                }
                float t1 = (min[axis] - o[axis]) / d[axis], t2 = (max[axis] - o[axis]) / d[axis];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            return near <= far && near >= 0f ? near : -1f;
        }

        /// <summary>Whether two boxes overlap.</summary>
        internal static bool Overlap(Collider a, Collider b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector3 ha = a.transform.scale * 0.5f, hb = b.transform.scale * 0.5f;
            return MathF.Abs(pa.x - pb.x) < MathF.Abs(ha.x) + MathF.Abs(hb.x)
                && MathF.Abs(pa.y - pb.y) < MathF.Abs(ha.y) + MathF.Abs(hb.y)
                && MathF.Abs(pa.z - pb.z) < MathF.Abs(ha.z) + MathF.Abs(hb.z);
        }
    }
}
