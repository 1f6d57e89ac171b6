/*
 * Binds one car entry of the car shop, reading its icon, price, goods and people numbers from a
 * CarShopItem and its lock state from the inventory in BagManager. Lock state is recomputed on
 * each read, so Refresh has to be called after the inventory changes for bindings to see it.
 * UnlockCommand runs a gold check and a purchase dialog before unlocking, and SelectedCommand
 * switches the current car.
 */
using Gravity.DataBinding;
using Gravity.ShootArrow;

public class CarShopItemModel : BindableObject
{
    public enum CarShopState
    {
        Lock = 0,
        Unlock = 1
    }

    private CarShopItem nestData;

    public CarShopState CurCarShopState
    {
        get
        {
            // Unlocked means CarShopUnlockItems holds an entry keyed by this car's id; the entry's
            // contents are not read here.
            if (BagManager.Instance.InventoryMsg.CarShopUnlockItems.ContainsKey(nestData.id))
            {
                return CarShopState.Unlock;
            }

            return CarShopState.Lock;
        }
    }

    public string Icon
    {
        get
        {
            return nestData.icon;
        }
    }

    public int Price
    {
        get
        {
            return nestData.price;
        }
    }

    public int Goods
    {
        get
        {
            return nestData.goodsNum;
        }
    }

    public int People
    {
        get
        {
            return nestData.peopleNum;
        }
    }

    public ICommand UnlockCommand { get; private set; }
    public ICommand SelectedCommand { get; private set; }

    public CarShopItemModel(CarShopItem _nestData)
    {
        this.nestData = _nestData;
        UnlockCommand = new RelayCommand(() =>
        {
            // Gold is checked before the purchase dialog opens; the unlock itself only runs when
            // the dialog reports Commit.
            if (PlayerCharacter.Instance.Gold >= nestData.price)
            {
                PurchaseViewModel.Instance.Open(PurchaseViewModel.PurchaseType.Model, Price, (result) =>
                {
                    if (result == PurchaseViewModel.PurchaseResult.Commit)
                    {
                        LocalServerService.Instance.UnlockCarModel(nestData.id, false);
                    }
                });
            }
            else
            {
                ToastViewModel.Instance.ShowText("NO ENOUGH GOLD", false);
            }
        });
        SelectedCommand = new RelayCommand(() =>
        {
            // Choosing the car already in use does nothing; otherwise it is selected with skin
            // index 0, whatever skin was in use before.
            if (!nestData.id.Equals(PlayerCharacter.Instance.CarModelID))
            {
                LocalServerService.Instance.SelectedCarSkin(nestData.id, 0);
            }
        });
    }
    public void Refresh()
    {
        NotifyPropertyChanged("CurCarShopState");
    }
}
