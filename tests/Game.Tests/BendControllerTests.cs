/*
 * Checks the bend: once the depth from the pivot point passes the bias, x and y move by bendSize
 * times the squared excess.
 */
using UnityEngine;
using Xunit;

public class BendControllerTests
{
    [Fact]
    public void TransformPointBendsBySquaredDepthPastTheBias()
    {
        Engine.Reset();
        var pivot = new GameObject("pivot").transform;
        var bend = new GameObject("bend").AddComponent<BendController>();
        bend.bendSize = new Vector2(0.001f, 0.002f);
        bend.bendBias = new Vector2(10, 20);

        // Without a pivot point the pivot is the origin.
        Assert.Equal(new Vector3(1, 2, 5), bend.TransformPoint(new Vector3(1, 2, 5)));
        // At depth 30, x gets 0.001 × (30 − 10)² = 0.4 and y gets 0.002 × (30 − 20)² = 0.2.
        Assert.Equal(new Vector3(1.4f, 2.2f, 30), bend.TransformPoint(new Vector3(1, 2, 30)));

        bend.pivotPoint = pivot;
        pivot.position = new Vector3(0, 0, 10);
        // A pivot at z 10 makes the depth 20, so x gets 0.001 × 10² = 0.1, while y sits exactly at
        // its bias and stays put.
        Assert.Equal(new Vector3(0.1f, 0, 30), bend.TransformPoint(new Vector3(0, 0, 30)));
    }
}
