/*
 * Builds a floor on layer 8, and a wall and a scaled sphere both on layer 9. It then checks
 * ObjectSearcher's overlap query GetObject, the ray test HasObject and the ray hit RaycastHit
 * against them, with different layer masks and forms.
 */
using System.Linq;
using LantaNix;
using UnityEngine;
using Xunit;

public class ObjectSearcherTests
{
    /// <summary>
    /// One bit per layer, for the layer numbers 8 and 9 that Box is given.
    /// </summary>
    const int Floor = 1 << 8, Wall = 1 << 9;

    static Collider Box(string name, int layer, Vector3 at, Vector3 size)
    {
        // The object initializer sets the layer before the collider is added.
        var go = new GameObject(name) { layer = layer };
        go.transform.position = at;
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    [Fact]
    public void QueriesFindCollidersByShapeAndLayerMask()
    {
        Engine.Reset();
        Box("floor", 8, new Vector3(0, -0.5f, 0), new Vector3(10, 1, 10));
        var wall = Box("wall", 9, new Vector3(0, 1, 5), new Vector3(4, 2, 1));
        // A sphere collider scaled by its transform: radius 0.5 * 2 = 1 about (3, 1, 0).
        var ball = new GameObject("ball") { layer = 9 };
        ball.transform.position = new Vector3(3, 1, 0);
        ball.transform.localScale = Vector3.one * 2;
        ball.AddComponent<SphereCollider>();

        var near = Vector3.one * 1.5f;
        // With only the Wall bit the floor is masked out, and the wall at z 5 lies beyond the 1.5
        // extent. Only the ball is found.
        Assert.Equal(new[] { "ball" }, ObjectSearcher.GetObject(ObjectSearcher.Form.Sphere, new Vector3(0.5f, 1, 0), near, Wall).Select(c => c.name));
        // The box form with both bits also returns the floor under the query point.
        Assert.Equal(new[] { "floor", "ball" }, ObjectSearcher.GetObject(ObjectSearcher.Form.Box, new Vector3(0.5f, 1, 0), near, Floor | Wall).Select(c => c.name));
        // The Point form returns null from GetObject even with every layer bit set in ~0.
        Assert.Null(ObjectSearcher.GetObject(ObjectSearcher.Form.Point, Vector3.zero, near, ~0));

        // The wall's box spans z 4.5 to 5.5. A length of 5 from z 0 reaches it, while 4 stops
        // short of 4.5.
        Assert.True(ObjectSearcher.HasObject(new Vector3(0, 1, 0), Vector3.forward, 5, Wall));
        Assert.False(ObjectSearcher.HasObject(new Vector3(0, 1, 0), Vector3.forward, 4, Wall));

        // Only the sphere form sweeps: at x 2.5 the box form's plain ray passes the wall's edge,
        // the sphere of radius 1 catches it.
        Assert.Null(ObjectSearcher.RaycastHit(ObjectSearcher.Form.Box, new Vector3(2.5f, 1, 2), Vector3.one, Vector3.forward, 10, Wall));
        Assert.Same(wall.transform, ObjectSearcher.RaycastHit(ObjectSearcher.Form.Sphere, new Vector3(2.5f, 1, 2), Vector3.one, Vector3.forward, 10, Wall));
        // At x 0 the straight ray of the Point form meets the wall, which spans x −2 to 2.
        Assert.Same(wall.transform, ObjectSearcher.RaycastHit(ObjectSearcher.Form.Point, new Vector3(0, 1, 2), Vector3.one, Vector3.forward, 10, Wall));
    }
}
