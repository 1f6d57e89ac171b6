using System;
using System.Linq;
using Gravity.ShootArrow;
using LantaNix;
using UnityEngine;
using Xunit;

public class MyGroundManagerTests : IDisposable
{
    public void Dispose() { Drive.Restore(); }

    static GroundItem[] Pieces()
    {
        return MySingletonManager.Instance.groundRoadParent.Cast<Transform>().Select(t => t.GetComponent<GroundItem>()).ToArray();
    }

    static GameObject Part(Component piece, string name)
    {
        return piece.transform.Cast<Transform>().First(t => t.name == name).gameObject;
    }

    [Fact]
    public void BuildsTheLevelsRoadFromItsConfig()
    {
        Drive.Level(1);
        var pieces = Pieces();
        var types = Enumerable.Repeat("VerticalStartRoad", 3).Append("VerticalRoad")
            .Concat(new[] { "VerticalRoad", "SlopeUpRoad", "SlopeUpRoad", "RiverRoad", "VerticalRoad", "VerticalRoad", "VerticalRoad", "SlopeDownRoad", "SlopeDownRoad", "VerticalRoad", "Goal" })
            .Concat(Enumerable.Repeat("VerticalRoad", 2)).Append("ParkingRoad").Concat(Enumerable.Repeat("VerticalRoad", 10));
        Assert.Equal(types, pieces.Select(p => p.roadType.ToString()));
        // The start pieces lie behind the origin; from the first piece on, each starts where the
        // one before it ends.
        Assert.Equal(new Vector3(0, 0, -20), pieces[2].transform.position);
        Assert.Equal(Vector3.zero, pieces[3].transform.position);
        for (int i = 4; i < pieces.Length; i++)
            Assert.Equal(pieces[i - 1].endPoint.transform.position, pieces[i].transform.position);
        // The last of the up slopes and the first of the down slopes keep their trigger.
        Assert.Equal(new[] { false, true, true, false },
            pieces.Where(p => p is SlopeUpRoad || p is SlopeDownRoad).Select(p => p.functionCollider.enabled));
        var parking = pieces.Single(p => p is ParkingRoadItem);
        bool right = MainMenuViewModel.Instance.RightParking;
        Assert.Equal(new[] { !right, right }, new[] { "LeftParking", "RightParking" }.Select(n => Part(parking, n).activeSelf));
        Assert.Equal("Jump the river: take the ramp fast.", MainMenuViewModel.Instance.LevelContent);
    }

    [Fact]
    public void TheLevelNumberWrapsAndAHorizontalPieceAfterALeftTurnIsMirrored()
    {
        Drive.Level(6);
        var pieces = Pieces();
        Assert.Equal(GroundRoadType.V2HLeftArcRoad, pieces[5].roadType);
        var horizontal = pieces[6];
        Assert.Equal(GroundRoadType.HorizontalRoad, horizontal.roadType);
        Assert.Equal(180, horizontal.transform.eulerAngles.y, 0.01f);
        // Turned to run along -x, its path (made world points by the player) ends at its end.
        Assert.Equal(horizontal.transform.position + Vector3.left * GameScene.PieceLength, horizontal.endPoint.transform.position);
        Assert.Equal(horizontal.endPoint.transform.position, horizontal.dotweenPath.wps.Last());
    }

    [Fact]
    public void ACarRoadBuildsItsTrafficWithThePiece()
    {
        Drive.Level(3);
        Drive.Run(3);
        var traffic = Engine.sceneObjects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<CarObstacleItem>()).Where(c => c != null).ToArray();
        // One lane drives along x, the other, not on the right, the other way.
        Assert.Contains(traffic, c => c.transform.position.z == 25 && c.transform.forward.x > 0.99f);
        Assert.Contains(traffic, c => c.transform.position.z == 45 && c.transform.forward.x < -0.99f);
    }
}
