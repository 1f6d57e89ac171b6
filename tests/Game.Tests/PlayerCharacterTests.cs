using System;
using Gravity.ShootArrow;
using Xunit;

public class PlayerCharacterTests
{
    [Fact]
    public void NewPlayerOwnsAndDrivesTheFirstCarOnSkinZeroAtLevelZero()
    {
        // Fresh instances, as the singletons are made on first use (other tests may have changed
        // the shared profile).
        var player = (PlayerCharacter)Activator.CreateInstance(typeof(PlayerCharacter), true);
        var bag = (BagManager)Activator.CreateInstance(typeof(BagManager), true);
        var firstCar = GameDataSet.Instance.carShopItems[0];

        Assert.Equal(0, player.GameLevel);
        Assert.Equal(firstCar.id, player.CarModelID);
        Assert.Equal(0, player.CarModelSkinIndex);
        Assert.Equal("0", Assert.Single(bag.InventoryMsg.CarShopUnlockItems).Value.Skin);
        Assert.Equal(firstCar.id, bag.InventoryMsg.CarShopUnlockItems[firstCar.id].ItemID);
        Assert.Equal("Icon_Diamond", PlayerCharacter.ConvertCurrenyTypeToIconName(CurrencyType.Diamond));
    }
}
