/*
 * Checks that a pooled CarObstacleItem drives a waypoint path at a fixed speed and faces along
 * each leg. At the end of the path it is deactivated, made kinematic and handed back to its pool.
 * Dispose restores whatever Drive changed for the test.
 */
using System;
using System.Collections.Generic;
using Gravity.DataBinding;
using LantaNix;
using UnityEngine;
using Xunit;

public class CarObstacleItemTests : IDisposable
{
    public void Dispose() { Drive.Restore(); }

    [Fact]
    public void DrivesItsPathAtConstantSpeedTurningAtEachWaypointThenGoesBackToItsPool()
    {
        Drive.Level(0);
        var pools = ViewPoolManager.Instance;
        var car = pools.GetViewItem("Taxi").GetComponent<CarObstacleItem>();
        // Behind the player's car: 15 units at 5 a second, 3 seconds, the turn at 2.
        car.Build(new List<Vector3> { new Vector3(0, 0, -20), new Vector3(10, 0, -20), new Vector3(10, 0, -15) }, 5);
        Assert.True(car.transform.forward == Vector3.right);
        Drive.Run(1);
        // After 1 s the car is 5 units along the first 10-unit leg.
        Assert.Equal(5, car.transform.position.x, 0.1f);
        Drive.Run(1.5f);
        // At 2.5 s the car has spent 2 s reaching the corner, then 0.5 s × 5 = 2.5 units up the
        // second leg, taking it from z −20 to −17.5.
        Assert.True((car.transform.position - new Vector3(10, 0, -17.5f)).magnitude < 0.01f);
        Assert.True(car.transform.forward == Vector3.forward);
        Assert.True(car.gameObject.activeSelf);

        Drive.Run(0.6f);
        Assert.False(car.gameObject.activeSelf);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Assert.Same(car.gameObject, pools.GetViewItem("Taxi"));
    }
}
