using UnityEngine;

namespace EscapeEngine
{
    public static class PhysicsExtentions
    {
        /// <summary>
        /// Physics.Raycast that ignores the collider of self: the nearest other hit (RaycastAll's hits come in no order).
        /// debugColor is the colour of the editor's debug ray.
        /// </summary>
        public static bool Raycast(Transform self, Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask, Color debugColor)
        {
            bool found = false;
            hitInfo = new RaycastHit();
            foreach (RaycastHit hit in Physics.RaycastAll(origin, direction, distance, layerMask))
            {
                // The found check lets the first other hit in, because the default hitInfo has
                // distance 0 and no hit would be nearer than that.
                if (hit.collider.transform != self && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }
    }
}
