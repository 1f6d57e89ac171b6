/*
 * Presents one avatar character for binding by pairing its fixed definition (CharacterItemData,
 * set at construction) with an item record (CharacterItem) whose ItemID marks ownership. The
 * record starts as a new placeholder and is replaced through SetAvaterItemMsg. Icon, asset, grade,
 * unlock type and price come from the definition, while ownership and the new flag come from the
 * record. Changes on the record and on the player message are forwarded as property notifications.
 * SelectedCommand either asks the server to select an owned character or buys a
 * collection-unlocked one whose mission can be claimed.
 */
using Gravity;
using Gravity.DataBinding;
using Gravity.Platform;
using Gravity.ShootArrow;

public class AvatarItemModel : BindableObject, IItemModel
{
    #region Data Binding
    private CharacterItemData nestCharacterData;
    private CharacterItem nestCharacterItem;
    public CharacterItem CharacterItem
    {
        get
        {
            return nestCharacterItem;
        }
    }

    public CharacterItemData CharacterData
    {
        get
        {
            return nestCharacterData;
        }
    }

    private AvatarMissionItemModel avatarMission;
    public AvatarMissionItemModel AvatarMission
    {
        get
        {
            // The mission model is looked up by the definition's MissionID on first read and then
            // cached; a null lookup result is not cached, so the lookup repeats on every read
            // until it returns a model.
            if (avatarMission == null)
            {
                GameStateManager gsm = GameStateManager.Instance;
                avatarMission = gsm.GetAvatarMissionItem(nestCharacterData.MissionID);
            }

            return avatarMission;
        }
    }

    public ItemType ItemType
    {
        get
        {
            return CharacterData.ItemType;
        }
    }

    public string ItemIcon
    {
        get
        {
            return IconName;
        }
    }

    public string IconName
    {
        get
        {
            return nestCharacterData.IconName;
        }
    }

    public string AssetName
    {
        get
        {
            return nestCharacterData.AssetName;
        }
    }

    public string GradeName
    {
        get
        {
            return nestCharacterData.Grade.ToString();
        }
    }

    public CharacterUnlockType UnlockType
    {
        get
        {
            return nestCharacterData.UnlockType;
        }
    }

    public bool IsOwn
    {
        get
        {
            // Owned means the record has a non-empty ItemID; a null or empty ID reads as not
            // owned.
            return !string.IsNullOrEmpty(nestCharacterItem.ItemID);
        }
    }

    public bool IsNewFlag
    {
        get
        {
            return nestCharacterItem.IsNewFlag;
        }
    }

    public Payment Paymeny
    {
        get
        {
            return nestCharacterData.Payment;
        }
    }

    public string PaymentFormat
    {
        get
        {
            // CNY prices come as a ready localized string from the service provider by ProductID;
            // any other currency fills localized format string 10 with the currency's icon name as
            // argument 0 and the price as argument 1.
            if (Paymeny.Currency == CurrencyType.CNY)
            {
                return ServiceProviderManager.Instance.GetLocalizedPriceString(nestCharacterData.ProductID);
            }

            string formatStr = Localization.Instance.Get(10);
            string currencyStr = PlayerCharacter.ConvertCurrenyTypeToIconName(Paymeny.Currency);

            return string.Format(formatStr, currencyStr, Paymeny.Price);
        }
    }

    private bool isNeesRefreshModel = false;
    public bool IsNeesRefreshModel
    {
        get
        {
            return isNeesRefreshModel;
        }
        set
        {
            SetProperty(ref isNeesRefreshModel, value, "IsNeesRefreshModel");
        }
    }

    private bool isEquiped = false;
    public bool IsEquiped
    {
        get
        {
            return isEquiped;
        }
        set
        {
            SetProperty(ref isEquiped, value, "IsEquiped");
        }
    }

    private bool isSelected = false;
    public bool IsSelected
    {
        get
        {
            return isSelected;
        }
        set
        {
            SetProperty(ref isSelected, value, "IsSelected");
        }
    }

    private int clickCount = 0;
    public int ClickCount
    {
        get
        {
            return clickCount;
        }
        set
        {
            SetProperty(ref clickCount, value, "ClickCount");
        }
    }

    private ICommand selectedCommand;
    public ICommand SelectedCommand
    {
        get { return this.selectedCommand; }
        set { this.SetProperty(ref this.selectedCommand, value, "SelectedCommand"); }
    }

    #endregion Data Binding

    public AvatarItemModel(CharacterItemData characterData)
    {
        nestCharacterData = characterData;
        // A placeholder record keeps the field non-null before SetAvaterItemMsg runs, since IsOwn
        // reads its ItemID and SetAvaterItemMsg unsubscribes from it.
        nestCharacterItem = new CharacterItem();
        selectedCommand = new RelayCommand(SelectedAvatarItem);

        // Player message changes are forwarded so bindings that depend on the Diamond value can
        // refresh.
        PlayerCharacter.Instance.PlayerMsg.PropertyChanged += OnPlayerMsgPropertyChanged;
    }

    public void SetAvaterItemMsg(CharacterItem msg)
    {
        if (msg == null)
        {
            return;
        }

        // The handler leaves the replaced item first, so only the latest item notifies, once.
        nestCharacterItem.PropertyChanged -= OnCharacterItemPropertyChanged;
        nestCharacterItem = msg;
        nestCharacterItem.PropertyChanged += OnCharacterItemPropertyChanged;
        // Every bound property is re-read, because ownership, the new flag and related values all
        // come from the new record.
        NotifyAllPropertiesChanged();
    }

    private void OnCharacterItemPropertyChanged(object sender, string propertyName)
    {
        if (propertyName == "IsNewFlag")
        {
            NotifyPropertyChanged("IsNewFlag");
        }
    }

    private void OnPlayerMsgPropertyChanged(object sender, string propertyName)
    {
        if (propertyName == "Diamond")
        {
            // A Diamond change only raises CanClaim on this model; no value is read here.
            NotifyPropertyChanged("CanClaim");
        }
    }

    private void SelectedAvatarItem()
    {
        // An equipped character ignores the click; otherwise an owned one bumps ClickCount,
        // raising its change, and asks the server to select it.
        if (IsEquiped)
        {
            return;
        }

        if (IsOwn)
        {
            ClickCount++;
            ClientService.Instance.ServerService.SelectCharacter(CharacterData.ItemType, CharacterData.ItemID);
        }
        else
        {
            // An unowned character is bought only when it unlocks by Collection and its mission
            // exists and is in the Completed state; any other unlock type does nothing here.
            if (UnlockType == CharacterUnlockType.Collection)
            {
                if (AvatarMission != null && AvatarMission.CanClaim)
                {
                    ClientService.Instance.ServerService.BuyItem(CharacterData.ItemType, CharacterData.ItemID, false);
                }
            }
        }
    }
}
