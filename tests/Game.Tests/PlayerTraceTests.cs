/*
 * Builds a car with a PlayerTrace and two child TireTrace objects wired into its private leftTrace
 * and rightTrace fields. It checks that brake position, distance and line width reach both tyre
 * traces, mirrored in x where positions are concerned. Trail points are recorded only while the
 * trace is active.
 */
using UnityEngine;
using Xunit;

public class PlayerTraceTests
{
    [Fact]
    public void DrawsMirroredTyreTracesOnlyWhileActive()
    {
        Engine.Reset();
        PlayerTrace trace = null;
        TireTrace left = null, right = null;
        var car = TestScene.Build("car", go =>
        {
            trace = go.AddComponent<PlayerTrace>();
            left = new GameObject("left").AddComponent<TireTrace>();
            right = new GameObject("right").AddComponent<TireTrace>();
            left.transform.SetParent(go.transform);
            right.transform.SetParent(go.transform);
            TestScene.Set(trace, "leftTrace", left);
            TestScene.Set(trace, "rightTrace", right);
        });
        TrailRenderer leftTrail = left.GetComponent<TrailRenderer>(), rightTrail = right.GetComponent<TrailRenderer>();

        trace.UpdateBrakeTrace(new Vector3(0.8f, 0, -1.2f));
        Assert.Equal(new Vector3(0.8f, 0, -1.2f), left.transform.localPosition);
        // The right trace gets the same point with x negated.
        Assert.Equal(new Vector3(-0.8f, 0, -1.2f), right.transform.localPosition);
        trace.UpdateDistance(0.5f);
        // A distance of 0.5 puts the left trace at x −0.5 and the right at 0.5, the opposite signs
        // from the brake position above.
        Assert.Equal(-0.5f, left.transform.localPosition.x);
        Assert.Equal(0.5f, right.transform.localPosition.x);
        trace.UpdateLineWidth(0.3f);
        Assert.Equal(0.3f, leftTrail.startWidth);
        Assert.Equal(0.3f, rightTrail.endWidth);

        // Five frames, each moving the car one unit forward, leave five points on the trail.
        for (int i = 1; i <= 5; i++) { car.transform.position = new Vector3(0, 0, i); Engine.Step(0.05f); }
        Assert.Equal(5, leftTrail.positionCount);
        trace.Deactivate();
        Assert.False(rightTrail.enabled);
        car.transform.position = new Vector3(0, 0, 9);
        Engine.Step(0.05f);
        // After Deactivate, a move and a step add no point.
        Assert.Equal(5, leftTrail.positionCount);

        trace.Activate();
        Assert.True(leftTrail.enabled && rightTrail.enabled);
        // Activate turns both trails back on and starts them with no points.
        Assert.Equal(0, rightTrail.positionCount);
    }
}
