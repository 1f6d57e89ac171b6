/*
 * Tests the car shop models against the real purchase and toast panels. Buying a car needs enough
 * gold, opens the purchase panel and unlocks the car only on commit. Selecting it sets the
 * player's car with skin 0. A skin's lock state comes from the owned car's comma-separated Skin
 * list. Player and inventory values are saved first and restored in finally, because both tests
 * change the shared singletons.
 */
using UnityEngine;
using Xunit;

public class CarShopItemModelTests
{
    [Fact]
    public void UnlocksACarAfterThePurchaseCommitsToastsShortGoldAndSelectsIt()
    {
        Engine.Reset();
        var boxes = UiScene.Boxes("PurchaseViewModelPanel", "ToastViewModelPanel");
        var purchase = UiScene.Add<PurchaseViewModel>();
        var toast = UiScene.Add<ToastViewModel>();
        Engine.Step(0.02f);
        var player = PlayerCharacter.Instance.PlayerMsg;
        var (gold, car, skin) = (player.Gold, player.CarModelID, player.CarModelSkinIndex);
        var van = GameDataSet.Instance.carShopItems[1];
        var model = new CarShopItemModel(van);
        try
        {
            // With one gold short, the toast reports it and the purchase panel never opens.
            player.Gold = van.price - 1;
            model.UnlockCommand.Execute();
            Assert.Equal("NO ENOUGH GOLD", toast.Description);
            Assert.False(boxes.IsOpen("PurchaseViewModelPanel"));

            player.Gold = van.price + 50;
            model.UnlockCommand.Execute();
            // Backing out of the purchase panel leaves the car locked and spends nothing.
            purchase.backCommand.Execute();
            Assert.Equal(CarShopItemModel.CarShopState.Lock, model.CurCarShopState);
            model.UnlockCommand.Execute();
            purchase.commitCommand.Execute();
            Assert.Equal(CarShopItemModel.CarShopState.Unlock, model.CurCarShopState);
            // price + 50, minus the price, leaves 50.
            Assert.Equal(50, player.Gold);
            model.SelectedCommand.Execute();
            Assert.Equal((van.id, 0), (PlayerCharacter.Instance.CarModelID, PlayerCharacter.Instance.CarModelSkinIndex));
        }
        finally
        {
            BagManager.Instance.InventoryMsg.CarShopUnlockItems.Remove(van.id);
            (player.Gold, player.CarModelID, player.CarModelSkinIndex) = (gold, car, skin);
        }
    }

    [Fact]
    public void ASkinShowsItsColourAndLockAndSelectsOnceUnlocked()
    {
        Engine.Reset();
        var player = PlayerCharacter.Instance.PlayerMsg;
        var taxi = GameDataSet.Instance.GetCarShopItem(player.CarModelID);
        var owned = BagManager.Instance.InventoryMsg.CarShopUnlockItems[taxi.id];
        var skins = owned.Skin;
        var blue = new CarShopSkinModel(taxi, 1);
        try
        {
            // With only skin 0 owned, skin 1 is locked; adding 1 to the list unlocks it.
            owned.Skin = "0";
            Assert.Equal(new Color(0x2F / 255f, 0x8F / 255f, 0xE0 / 255f, 1f), blue.SkinColor);
            Assert.Equal(CarShopSkinModel.CarSkinState.Lock, blue.CurCarSkinState);
            owned.Skin = "0,1";
            Assert.Equal(CarShopSkinModel.CarSkinState.Unlock, blue.CurCarSkinState);
            blue.SelectedCommand.Execute();
            Assert.Equal(1, PlayerCharacter.Instance.CarModelSkinIndex);
        }
        finally
        {
            owned.Skin = skins;
            player.CarModelSkinIndex = 0;
        }
    }
}
