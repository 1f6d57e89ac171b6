using Gravity.ShootArrow;

/// <summary>
/// Plain singleton holding the player's inventory message. A new player owns the first car of the
/// car table with its skin 0.
/// </summary>
public class BagManager
{
    private InventoryMessage inventoryMsg;

    public InventoryMessage InventoryMsg
    {
        get { return inventoryMsg; }
    }

    static class Nested
    {
        internal static readonly BagManager instance = new BagManager();
    }

    public static BagManager Instance
    {
        get { return Nested.instance; }
    }

    private BagManager()
    {
        inventoryMsg = new InventoryMessage();
        var firstCarId = GameDataSet.Instance.carShopItems[0].id;
        inventoryMsg.CarShopUnlockItems.Add(firstCarId, new CarShopUnlockItem { ItemID = firstCarId, Skin = "0" });
    }
}
