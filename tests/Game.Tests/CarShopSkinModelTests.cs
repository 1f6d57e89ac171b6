/*
 * Checks unlocking a locked car skin with a rewarded ad. Selecting the skin and committing the
 * purchase panel plays the rv_unlock_skin ad. Only a watched ad unlocks the skin, while a skipped
 * one shows the ad-failure toast. Once unlocked, two selections pick the skin and raise
 * RelaySelectedCarSkinEvent just once. The owned skin list, the skin index and the event handler
 * are put back in finally.
 */
using Gravity.Platform.Android;
using Gravity.ShootArrow;
using UnityEngine;
using Xunit;

public class CarShopSkinModelTests
{
    [Fact]
    public void ALockedSkinIsUnlockedByAWatchedAdAndAFailedAdShowsTheToast()
    {
        Engine.Reset();
        UiScene.Boxes("LoadingViewModelPanel", "PurchaseViewModelPanel", "ToastViewModelPanel");
        var purchase = UiScene.Add<PurchaseViewModel>();
        var toast = UiScene.Add<ToastViewModel>();
        UiScene.Add<GaragePanelViewModel>();
        UiScene.Audio(1f);
        Engine.Step(0.02f);
        var car = PlayerCharacter.Instance.CarModelID;
        var owned = BagManager.Instance.InventoryMsg.CarShopUnlockItems[car];
        var skins = owned.Skin;
        // Skin 10 unlocked is not skin 1.
        owned.Skin = "0,10";
        var skin = new CarShopSkinModel(GameDataSet.Instance.GetCarShopItem(car), 1);
        int selected = 0;
        System.Action<ModifyResult> count = result => selected++;
        try
        {
            foreach (var end in new[] { AdEnd.Skipped, AdEnd.Watched })
            {
                // ReadyAd sets how the next ad ends. Skipped runs first, so the toast text checked
                // after the loop comes from it.
                WBServiceProvider.Instance.ReadyAd("rv_unlock_skin", end);
                skin.SelectedCommand.Execute();
                purchase.commitCommand.Execute();
                // 0.1 s of frames lets the ad finish and its result land.
                TestScene.Run(0.1f);
                Assert.Equal(end == AdEnd.Watched, skin.CurCarSkinState == CarShopSkinModel.CarSkinState.Unlock);
            }
            Assert.Equal(GlobalStaticVariable.ADFail, toast.Description);

            // Selecting the unlocked skin picks it; selecting it again changes nothing.
            ClientService.Instance.RelaySelectedCarSkinEvent += count;
            skin.SelectedCommand.Execute();
            skin.SelectedCommand.Execute();
            Assert.Equal((1, 1), (selected, PlayerCharacter.Instance.CarModelSkinIndex));
        }
        finally
        {
            owned.Skin = skins;
            PlayerCharacter.Instance.PlayerMsg.CarModelSkinIndex = 0;
            ClientService.Instance.RelaySelectedCarSkinEvent -= count;
        }
    }
}
