// Stand-in for the Unity engine's physics and camera: box colliders as world-space axis-aligned boxes,
// ray casts against them, and an orthographic camera with one world unit a pixel around the screen centre.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public struct RaycastHit
    {
        public float distance { get; internal set; }
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        /// <summary>Every hit along the ray, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
        {
            Vector3 dir = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject go in Scene.Objects.ToArray())
            {
                if (!go.activeInHierarchy || go.IsAsset || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                // Only box colliders are tested here, while Unity's ray casts also hit sphere,
                // capsule and mesh colliders.
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    float enter;
                    if (box.enabled && HitBox(box, origin, dir, distance, out enter))
                    {
                        hits.Add(new RaycastHit { distance = enter, point = origin + dir * enter, collider = box });
                    }
                }
            }
            // Hits are sorted nearest first here, whereas Unity documents the order of the results
            // of RaycastAll as undefined.
            return hits.OrderBy(h => h.distance).ToArray();
        }

        private static bool HitBox(BoxCollider box, Vector3 origin, Vector3 dir, float maxDistance, out float enter)
        {
            // The box is tested as the world-space axis-aligned box around its eight transformed
            // corners, so a rotated box also catches rays that pass just outside its real faces,
            // unlike Unity, which tests the rotated box itself.
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = box.center + Vector3.Scale(box.size * 0.5f, new Vector3(i % 2 == 0 ? -1f : 1f, i / 2 % 2 == 0 ? -1f : 1f, i / 4 == 0 ? -1f : 1f));
                Vector3 world = box.transform.TransformPoint(corner);
                min = new Vector3(Mathf.Min(min.x, world.x), Mathf.Min(min.y, world.y), Mathf.Min(min.z, world.z));
                max = new Vector3(Mathf.Max(max.x, world.x), Mathf.Max(max.y, world.y), Mathf.Max(max.z, world.z));
            }
            float tMin = float.NegativeInfinity;
            float tMax = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { dir.x, dir.y, dir.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            for (int axis = 0; axis < 3; axis++)
            {
                if (Mathf.Abs(d[axis]) < 1e-8f)
                {
                    if (o[axis] < lo[axis] || o[axis] > hi[axis])
                    {
                        enter = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[axis] - o[axis]) / d[axis];
                float t2 = (hi[axis] - o[axis]) / d[axis];
                tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
                tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
            }
            enter = tMin;
            return tMin >= 0f && tMin <= tMax && tMin <= maxDistance;
        }
    }

    public sealed class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.rotation * Vector3.forward);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 offset = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
            return transform.position + transform.rotation * offset;
        }
    }
}
