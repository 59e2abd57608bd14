/*
 * Caches the bounds of the Renderer on each collider's GameObject, keyed by collider instance ID.
 * The first lookup stores the bounds, later lookups return that stored value, and Clear empties
 * every entry.
 */
using System.Collections.Generic;
using UnityEngine;
using IxdaRen.SwiftShadows.Internal;

namespace IxdaRen.SwiftShadows {
    public class ColliderToRendererBoundsCache {
        private readonly ExposedDictionary<Collider, Bounds> _map =
            new ExposedDictionary<Collider, Bounds>(new ColliderEqualityComparer());

        public bool GetRendererBoundsFromCollider(Collider collider, out Bounds bounds) {
            // On a miss the Renderer is queried once; a collider without one returns false and
            // stores nothing, so it is queried again on the next call.
            if (!_map.TryGetValue(collider, out bounds)) {
                Renderer renderer = collider.GetComponent<Renderer>();
                if (renderer == null)
                    return false;

                bounds = renderer.bounds;
                _map.Add(collider, bounds);
            }

            return true;
        }

        public void Clear() {
            _map.Clear();
        }

        private sealed class ColliderEqualityComparer : IEqualityComparer<Collider> {
            public bool Equals(Collider x, Collider y) {
                return x.GetInstanceID() == y.GetInstanceID();
            }

            public int GetHashCode(Collider obj) {
                return 0;
            }
        }
    }
}
