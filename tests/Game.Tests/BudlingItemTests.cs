/*
 * Checks what a BudlingItem does within one frame step. A house over a collider on layer 18 or 12
 * destroys itself, even one just past the collider's edge. Street lamps, fixed street lamps and
 * houses over clear ground drop to y 0 instead.
 */
using UnityEngine;
using Xunit;

public class BudlingItemTests
{
    static GameObject Item(string name, BudlingItem.BuildingType type, Vector3 at)
    {
        return TestScene.Build(name, go =>
        {
            go.transform.position = at;
            go.AddComponent<BudlingItem>().type = type;
        });
    }

    [Fact]
    public void RemovesItselfOverBlockedGroundElseSnapsToGround()
    {
        Engine.Reset();
        // Blocked ground spans x -1..1 on layer 18, and x 9..11 on layer 12.
        foreach (var (x, layer) in new[] { (0f, 18), (10f, 12) })
        {
            var block = new GameObject("block" + layer) { layer = layer };
            block.AddComponent<BoxCollider>().size = new Vector3(2, 1, 2);
            block.transform.position = new Vector3(x, 0, 0);
        }
        var onRiver = Item("house", BudlingItem.BuildingType.House, new Vector3(0, 3, 0));
        var onRoad = Item("house", BudlingItem.BuildingType.House, new Vector3(10, 3, 0));
        // x 1.3 lies 0.3 past the first block's edge, yet the house is still removed, so its check
        // reaches beyond its own centre point.
        var nearEdge = Item("house", BudlingItem.BuildingType.House, new Vector3(1.3f, 3, 0));
        var lamp = Item("lamp", BudlingItem.BuildingType.StreetLamp, new Vector3(1.3f, 3, 0));
        // A fixed street lamp right over the block is kept and grounded, unlike a house in the
        // same place.
        var fixedLamp = Item("fixed", BudlingItem.BuildingType.FixStreetLamp, new Vector3(0, 3, 0));
        var free = Item("house", BudlingItem.BuildingType.House, new Vector3(5, 3, 0));
        Engine.Step(0.05f);

        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(onRiver == null);
        Assert.True(onRoad == null);
        Assert.True(nearEdge == null);
        Assert.Equal(new Vector3(1.3f, 0, 0), lamp.transform.position);
        Assert.Equal(new Vector3(0, 0, 0), fixedLamp.transform.position);
        Assert.Equal(new Vector3(5, 0, 0), free.transform.position);
    }
}
