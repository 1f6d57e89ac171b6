/*
 * Checks the car on level 0 through the Drive helpers. Holding a finger accelerates along a speed
 * curve and releasing brakes to a stop. At the goal, a swipe parks on a side, and OnParkingEvent
 * tells whether the car is in the bay. When the countdown runs out, the car stops until an
 * OnResurgenceEvent. Dispose calls Drive.Restore after each test. AtParking is the shared start
 * for both swipe tests.
 */
using System;
using System.Linq;
using Gravity.GameEvent;
using UnityEngine;
using Xunit;

public class MyPlayerMoverTests : IDisposable
{
    public void Dispose() { Drive.Restore(); }

    /// <summary>
    /// All returns true for an empty set, so a car with no TrailRenderer also counts as traces on.
    /// The tests expect the trails off while accelerating and on while braking.
    /// </summary>
    static bool TracesOn(MyPlayerProvider car)
    {
        return car.playerTrace.GetComponentsInChildren<TrailRenderer>().All(t => t.enabled);
    }

    [Fact]
    public void AFingerAcceleratesAlongTheSpeedCurveAndLiftingItBrakes()
    {
        var car = Drive.Level(0);
        var mover = car.GetComponent<MyPlayerMover>();
        Drive.Start();
        Drive.Hold(1);
        // After 1 s of holding, speed is 0.5 of full and Au_Car_01 is playing.
        Assert.Equal(0.5f, mover.CurrentSpeed, 0.02f);
        Assert.True(Drive.Sound("Au_Car_01").isPlaying);
        Assert.False(TracesOn(car));
        float z = car.transform.position.z;
        Drive.Hold(0.5f);
        Assert.Equal(0.75f, mover.CurrentSpeed, 0.02f);
        // From 0.5 to 0.75 of full speed in half a second. Full speed is 20 units a second times
        // 175 / 165: the path's 175 units (10 from the mission point to the first waypoint) take
        // the time its waypoints' 165 would.
        Assert.Equal(z + 6.25f * 175 / 165, car.transform.position.z, 0.3f);

        Drive.Release(0.5f);
        // Half a second of release halves the speed from 0.75 to 0.375. Au_Car_02 replaces
        // Au_Car_01 and the trails turn on.
        Assert.Equal(0.375f, mover.CurrentSpeed, 0.02f);
        Assert.False(Drive.Sound("Au_Car_01").isPlaying);
        Assert.True(Drive.Sound("Au_Car_02").isPlaying);
        Assert.True(TracesOn(car));
        Drive.Release(0.6f);
        float stopped = car.transform.position.z;
        Drive.Run(1);
        // After 0.6 s more of release, a further second neither moves the car nor leaves any speed
        // above exactly 0.
        Assert.Equal(0, mover.CurrentSpeed);
        Assert.Equal(stopped, car.transform.position.z);
    }

    /// <summary>Drives level 0 past the goal to where a parking path ends in the bay.</summary>
    static MyPlayerProvider AtParking()
    {
        var car = Drive.Level(0);
        Drive.Start();
        // Three seconds of holding must bring the car into Goal mode.
        Drive.Hold(3);
        Assert.Equal(MyPlayerProvider.Mode.Goal, car.MyMode);
        Drive.Release(0);
        while (car.transform.position.z < 63) Drive.Run(Drive.Frame);
        return car;
    }

    [Fact]
    public void AtTheGoalASwipeParksOnItsSideAndTheParkingEventTellsIfTheCarIsInTheBay()
    {
        var car = AtParking();
        bool right = MainMenuViewModel.Instance.RightParking;
        // The swipe goes toward the side whose bay is shown. After 1.5 s the car is ParkOver at x
        // = 4 on the right or -4 on the left, and the single parking event reports success.
        Program.Run(new[] { "swipe", right ? "right" : "left" });
        Assert.Equal(MyPlayerProvider.Mode.Parking, car.MyMode);
        Drive.Run(1.5f);
        Assert.Equal(MyPlayerProvider.Mode.ParkOver, car.MyMode);
        Assert.True(Drive.Events.OfType<OnParkingEvent>().Single().success);
        Assert.Equal(right ? 4 : -4, car.transform.position.x, 0.01f);
        // The countdown running out after parking fails nothing.
        Drive.Run(36);
        Assert.Equal(0, MainMenuViewModel.Instance.CountDownTime);
        Assert.Equal(MainMenuViewModel.GameFinishState.None, MainMenuViewModel.Instance.CurGameFinishState);
    }

    [Fact]
    public void ASwipeToTheHiddenBayParksOutsideItAndAShortOrUpwardSwipeDoesNotPark()
    {
        var car = AtParking();
        // A 60-pixel move from x = 360 to 420 does not park. An upward swipe does not park either,
        // so the mode stays Goal.
        Input.SetTouch(new Vector2(360, 640));
        Drive.Run(Drive.Frame);
        Input.SetTouch(new Vector2(420, 640));
        Drive.Release(Drive.Frame);
        Program.Run(new[] { "swipe", "up" });
        Assert.Equal(MyPlayerProvider.Mode.Goal, car.MyMode);

        // A swipe to the side whose bay is hidden still parks after 1.5 s, but the event reports
        // failure.
        Program.Run(new[] { "swipe", MainMenuViewModel.Instance.RightParking ? "left" : "right" });
        Drive.Run(1.5f);
        Assert.Equal(MyPlayerProvider.Mode.ParkOver, car.MyMode);
        Assert.False(Drive.Events.OfType<OnParkingEvent>().Single().success);
    }

    [Fact]
    public void WhenTheCountdownRunsOutTheCarStopsTakesNoParkingAndRevivesWhereItStopped()
    {
        var car = Drive.Level(0);
        Drive.Start();
        // 36.4 s with no input, then 3 s of holding to the goal. By the time the car arrives, the
        // countdown reads 0.
        Drive.Run(36.4f);
        Drive.Hold(3);
        Assert.Equal(MyPlayerProvider.Mode.Goal, car.MyMode);
        Drive.Run(1.5f);
        // Arriving after the countdown ran out ends as GameFailNoParking. Swipes after that
        // neither park nor move the car.
        Assert.Equal(MainMenuViewModel.GameFinishState.GameFailNoParking, MainMenuViewModel.Instance.CurGameFinishState);
        Assert.Equal(0, MainMenuViewModel.Instance.CountDownTime);
        float z = car.transform.position.z;
        Program.Run(new[] { "swipe", "right" });
        Program.Run(new[] { "swipe", "left" });
        Assert.Equal(MyPlayerProvider.Mode.Goal, car.MyMode);
        Assert.Equal(z, car.transform.position.z);

        // OnResurgenceEvent puts the car back in Run mode from where it stopped, and 0.2 s later
        // it has moved forward.
        EventManager.Instance.TriggerEvent(new OnResurgenceEvent());
        Drive.Run(0.2f);
        Assert.Equal(MyPlayerProvider.Mode.Run, car.MyMode);
        Assert.True(car.transform.position.z > z);
    }
}
