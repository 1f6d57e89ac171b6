using Gravity.DataBinding;
using Gravity.ShootArrow;

/// <summary>
/// One reward of a mission: its icon and count, a command that shows what it is, and the fly
/// effect a UIFlyItemBinder plays from TriggerEvent.
/// </summary>
public class RewardItemModel : BindableObject
{
    private string iconName;
    private string rewardName;
    private int count;

    public string IconName
    {
        get { return iconName; }
    }

    public int Count
    {
        get { return count; }
    }

    public BooleanEvent TriggerEvent { get; private set; }

    public ICommand ShowRewardDetailCommand { get; private set; }

    public RewardItemModel()
    {
        TriggerEvent = new BooleanEvent();
        ShowRewardDetailCommand = new RelayCommand(ShowRewardDetail);
    }

    /// <summary>
    /// A currency takes its name and icon from the currency table; any other item shows its ID.
    /// </summary>
    public void SetRewardItemInfo(ItemType itemType, string itemID, int amount)
    {
        var currency = itemType == ItemType.Currency ? GameDataSet.Instance.GetCurrencyItemData(itemID) : null;
        iconName = currency != null ? currency.IconName : itemID;
        rewardName = currency != null ? currency.Name : itemID;
        count = amount;
        NotifyAllPropertiesChanged();
    }

    public void FlyEvent(bool fly)
    {
        TriggerEvent.Invoke(fly);
    }

    private void ShowRewardDetail()
    {
        ToastViewModel.Instance.ShowText(string.Format("{0} x{1}", rewardName, count), false);
    }
}
