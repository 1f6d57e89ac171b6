/*
 * Binds one level row, pairing fixed LevelData given at construction with a LevelState that holds
 * its unlock state. The constructor installs a new LevelState, and SetStateMsg swaps in the real
 * one and moves the change subscription. UnlockState changes on the current state are then raised
 * as ItemUnlockState and LevelItemState.
 */
using Gravity;
using Gravity.DataBinding;
using Gravity.ShootArrow;

public class LevelItemModel : BindableObject
{
    #region Data Binding
    private LevelState nestLevelStateMsg;
    private LevelData nestLevelData;
    private int clickCount;
    private ICommand selectCommand;

    public LevelData NestLevelData
    {
        get { return this.nestLevelData; }
    }

    public int LevelID
    {
        get
        {
            return nestLevelData.LevelID;
        }
    }

    public int LevelIndex
    {
        get
        {
            return nestLevelData.LevelIndex;
        }
    }

    public string Detail
    {
        get
        {
            return nestLevelData.detail;            
        }
    }   

    public LevelUnlockState ItemUnlockState
    {
        get
        {
            return nestLevelStateMsg.UnlockState;
        }
    }

    public int LevelItemState
    {
        get
        {
            // The same unlock state as an int, for bindings that need a number.
            return (int)nestLevelStateMsg.UnlockState;
        }
    }

    public bool IsWhiteBg
    {
        get
        {
            // True for odd IDs: 3 gives 1 and true, and 4 gives 0 and false; a negative odd ID
            // gives -1 and false.
            return LevelID % 2 > 0;
        }
    }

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

    public ICommand SelectCommand
    {
        get { return this.selectCommand; }
        set { this.SetProperty(ref this.selectCommand, value, "SelectCommand"); }
    }
    #endregion Data Binding

    public LevelItemModel(LevelData levelData)
    {
        // A new state keeps the field non-null, so the unlock-state properties can be read and
        // SetStateMsg can unsubscribe before a real state arrives.
        nestLevelStateMsg = new LevelState();
        nestLevelData = levelData;
    }

    public void SetStateMsg(LevelState state)
    {
        // A null state is ignored and the current one stays.
        if (state == null)
        {
            return;
        }

        // The handler leaves the replaced state first, so only the latest state notifies, once.
        nestLevelStateMsg.PropertyChanged -= nestLevelStateMsg_PropertyChanged;
        nestLevelStateMsg = state;
        nestLevelStateMsg.PropertyChanged += nestLevelStateMsg_PropertyChanged;
    }

    void nestLevelStateMsg_PropertyChanged(object sender, string propertyName)
    {
        if (propertyName == "UnlockState")
        {
            NotifyPropertyChanged("ItemUnlockState");
            NotifyPropertyChanged("LevelItemState");
        }
    }
}
