using LantaNix;
using UnityEngine;
using Xunit;

public class TargetTrackerTests
{
    /// <summary>
    /// The fields are set by name before the first step. Direction sync is off so that only
    /// position is checked.
    /// </summary>
    static TargetTracker Tracker(Vector3 start, Transform target, TargetTracker.TrackType type)
    {
        TargetTracker tracker = null;
        TestScene.Build("camera", go =>
        {
            go.transform.position = start;
            tracker = go.AddComponent<TargetTracker>();
            TestScene.Set(tracker, "target", target);
            TestScene.Set(tracker, "trackType", type);
            TestScene.Set(tracker, "playTracking", true);
            TestScene.Set(tracker, "isSyncDirection", false);
        });
        return tracker;
    }

    [Fact]
    public void FollowsItsTargetWithOrWithoutTheStartOffset()
    {
        Engine.Reset();
        var car = new GameObject("car").transform;
        car.position = new Vector3(0, 0, 10);
        var sync = Tracker(Vector3.zero, car, TargetTracker.TrackType.Sync);
        // Sync aims at the target itself. DiffSync aims at the target plus its start position: (0,
        // 0, 10) + (0, 4, -6) = (0, 4, 4).
        var diff = Tracker(new Vector3(0, 4, -6), car, TargetTracker.TrackType.DiffSync);

        // Speed 10 at 0.05 s a frame closes half the gap each frame.
        Engine.Step(0.05f);
        Assert.Equal(new Vector3(0, 0, 5), sync.transform.position);
        Assert.Equal(new Vector3(0, 4, -1), diff.transform.position);
        // This is the remaining gap to the target, 5 after one frame.
        Assert.Equal(5, sync.CurrentDistance(), 3);

        // A long frame lands on the goal rather than overshooting.
        Engine.Step(0.5f);
        Assert.Equal(new Vector3(0, 0, 10), sync.transform.position);
        Assert.Equal(new Vector3(0, 4, 4), diff.transform.position);

        // With tracking off the tracker stays put even when the target moves.
        sync.UpdateIsTrack(false);
        car.position = new Vector3(0, 0, 20);
        Engine.Step(0.05f);
        Assert.Equal(new Vector3(0, 0, 10), sync.transform.position);
    }

    [Fact]
    public void HeightLimitSpeedClampAndSnapAndDirection()
    {
        Engine.Reset();
        var car = new GameObject("car").transform;
        car.position = new Vector3(0, 10, 0);
        car.forward = Vector3.right;
        var tracker = Tracker(Vector3.zero, car, TargetTracker.TrackType.Sync);
        TestScene.Set(tracker, "hasLimitHeight", true);
        TestScene.Set(tracker, "heightRange", new Vector2(1, 3));
        // The goal height of 10 is clamped into 1 to 3. Speed 50 over 0.05 s covers the whole gap,
        // so the tracker lands exactly on (0, 3, 0).
        tracker.UpdateSpeed(50);
        Engine.Step(0.05f);
        Assert.Equal(new Vector3(0, 3, 0), tracker.transform.position);

        // The facing turns at 0.8 of the speed: 0.1 s at speed 20 turns it all the way.
        tracker.UpdateIsSyncDirection(true);
        Engine.Step(0.1f);
        Assert.True(Vector3.right == tracker.transform.forward);

        var other = new GameObject("other").transform;
        other.position = new Vector3(7, 7, 7);
        // This jumps straight onto the new target within the call, without a step.
        tracker.UpdateTargetInTheMoment(other);
        Assert.Equal(other.position, tracker.transform.position);
    }
}
