/*
 * Binds one colour skin of a shop car, identified by the car's CarShopItem and the skin's index
 * into its prefabs. The lock state is read from the inventory in BagManager on each access, and
 * Refresh raises its change after the inventory is updated. Selecting an unlocked skin applies it,
 * while selecting a locked one goes through a purchase dialog and a rewarded ad.
 */
using Gravity.DataBinding;
using Gravity.ShootArrow;
using UnityEngine;

public class CarShopSkinModel : BindableObject
{
    public enum CarSkinState
    {
        Lock = 0,
        Unlock = 1
    }

    private CarShopItem nestData;
    private int index;
    public Color SkinColor
    {
        get
        {
            // index has to lie within prefabs; it is not checked here.
            return nestData.prefabs[index].GetColor();
        }
    }

    public CarSkinState CurCarSkinState
    {
        get
        {
            CarShopUnlockItem item;
            bool isHaveId = BagManager.Instance.InventoryMsg.CarShopUnlockItems.TryGetValue(nestData.id, out item);
            // The unlocked skins are a comma-separated list of indexes.
            if (isHaveId && System.Array.IndexOf(item.Skin.Split(','), index.ToString()) != -1)
            {
                // For a stored list "0,2", index 2 is unlocked and index 1 is locked; matching
                // compares whole strings, so an entry with spaces such as " 2" does not match.
                return CarSkinState.Unlock;
            }

            return CarSkinState.Lock;
        }
    }

    public ICommand SelectedCommand { get; private set; }

    public CarShopSkinModel(CarShopItem _nestData, int _index)
    {
        nestData = _nestData;
        index = _index;

        SelectedCommand = new RelayCommand(() =>
        {
            if (CurCarSkinState == CarSkinState.Unlock)
            {
                // An unlocked skin is applied unless both this car and this index are already
                // current.
                if (!nestData.id.Equals(PlayerCharacter.Instance.CarModelID) || index != PlayerCharacter.Instance.CarModelSkinIndex)
                {
                    LocalServerService.Instance.SelectedCarSkin(nestData.id, index);
                }
            }
            else
            {
                // The dialog opens with price 0; on Commit a rewarded ad plays, and only a
                // Finished result calls RangeUnlockSkin, while every other result shows the
                // failure toast.
                PurchaseViewModel.Instance.Open(PurchaseViewModel.PurchaseType.Skin, 0, (result) =>
                {
                    if (result == PurchaseViewModel.PurchaseResult.Commit)
                    {
                        Utils.OpenAd(AdCategory.UnlockSkinRV, (adResult) =>
                        {
                            if (adResult == AdsResult.Finished)
                            {
                                GaragePanelViewModel.Instance.RangeUnlockSkin();
                                return;
                            }

                            ToastViewModel.Instance.ShowText(GlobalStaticVariable.ADFail, false);
                        });
                    }
                });
            }
        });
    }
    public void Refresh()
    {
        NotifyPropertyChanged("CurCarSkinState");
    }
}
