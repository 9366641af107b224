using UnityEngine;

namespace EscapeEngine
{
    public static class PhysicsExtentions
    {
        /// <summary>
        /// Physics.Raycast that ignores the collider of self: the nearest other hit (RaycastAll gives the nearest first).
        /// debugColor is the colour of the editor's debug ray.
        /// </summary>
        public static bool Raycast(Transform self, Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask, Color debugColor)
        {
            foreach (RaycastHit hit in Physics.RaycastAll(origin, direction, distance, layerMask))
            {
                if (hit.collider.transform != self)
                {
                    hitInfo = hit;
                    return true;
                }
            }
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
