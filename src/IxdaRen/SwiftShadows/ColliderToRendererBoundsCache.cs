using System.Collections.Generic;
using IxdaRen.SwiftShadows.Internal;
using UnityEngine;

namespace IxdaRen.SwiftShadows {
    /// <summary>
    /// Remembers the renderer bounds found for each collider. A cached entry is not refreshed if
    /// the renderer later moves or resizes, so Clear must be called to pick up new bounds.
    /// </summary>
    public class ColliderToRendererBoundsCache {
        #region Instance fields and constructors
        private readonly ExposedDictionary<Collider, Bounds> _map =
            new ExposedDictionary<Collider, Bounds>(new ColliderEqualityComparer());

        public bool GetRendererBoundsFromCollider(Collider collider, out Bounds bounds) {
            // Only a successful renderer lookup is cached, so a collider without a Renderer is
            // looked up again on every call.
            if (!_map.TryGetValue(collider, out bounds)) {
                Renderer renderer = collider.GetComponent<Renderer>();
                if (renderer == null) {
                    return false;
                }

                bounds = renderer.bounds;
                // Add is reached only after TryGetValue missed, so the key is never a duplicate.
                _map.Add(collider, bounds);
            }

            return true;
        }

        public void Clear() {
            _map.Clear();
        }
        #endregion

        #region Nested type: ColliderEqualityComparer
        private sealed class ColliderEqualityComparer : IEqualityComparer<Collider> {
            #region IEqualityComparer implementation
            public bool Equals(Collider x, Collider y) {
                // Identity rests on the Unity instance id, not on reference equality or any
                // equality override.
                return x.GetInstanceID() == y.GetInstanceID();
            }

            public int GetHashCode(Collider obj) {
                // We need this to be the same for all instances, or we have to define GetHashCode()
                // in every collider type before Unity 5.3. Since instances are always compared in
                // equality comparer (and therefore are never iterated upon in any way), this is fine.
                return 0;
            }
            #endregion
        }
        #endregion
    }
}
