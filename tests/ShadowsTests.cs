/*
 * Checks that ColliderToRendererBoundsCache keeps the renderer bounds first read for a collider:
 * after the object moves the cached centre (1, 2, 3) is returned, a collider with no renderer
 * gives false, and Clear makes the next read see the new position.
 */
using IxdaRen.SwiftShadows;
using UnityEngine;
using Xunit;

public class ShadowsTests : GameTest
{
    [Fact]
    public void BoundsCacheKeepsRendererBoundsPerCollider()
    {
        GameObject box = new GameObject("Box");
        box.transform.position = new Vector3(1, 2, 3);
        Collider collider = box.AddComponent<SphereCollider>();
        box.AddComponent<Renderer>();
        ColliderToRendererBoundsCache cache = new ColliderToRendererBoundsCache();
        Assert.True(cache.GetRendererBoundsFromCollider(collider, out Bounds bounds));
        box.transform.position = Vector3.zero;
        Assert.True(cache.GetRendererBoundsFromCollider(collider, out bounds));
        Assert.Equal(new Vector3(1, 2, 3), bounds.center);
        Assert.False(cache.GetRendererBoundsFromCollider(new GameObject("Bare").AddComponent<SphereCollider>(), out _));
        cache.Clear();
        cache.GetRendererBoundsFromCollider(collider, out bounds);
        Assert.Equal(Vector3.zero, bounds.center);
    }
}
