/*
 * Extension helpers on GameObject and Transform for measuring rendered bounds and clearing child
 * objects.
 */
using UnityEngine;

namespace PrileRel.Cybercity
{
    static class CCExtensions
    {
        public static Bounds GetBoundsFromChildren(this GameObject parent)
        {
            // The box starts at the parent's position with zero size, so the result always
            // contains that point. With no renderers, the result is a zero-size box at the
            // parent's position.
            Bounds bounds = new Bounds(parent.transform.position, Vector3.zero);
            foreach (Renderer r in parent.GetComponentsInChildren<Renderer>())
            {
                bounds.Encapsulate(r.bounds);
            }
            return bounds;
        }

        public static Transform DestroyAllChildren(this Transform transform)
        {
            foreach (Transform child in transform)
            {
                // Object.Destroy is deferred until the end of the frame, so the foreach over
                // children stays valid. The transform is returned for chaining.
                Object.Destroy(child.gameObject);
            }

            return transform;
        }
    }
}
