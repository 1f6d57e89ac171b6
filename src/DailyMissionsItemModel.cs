/*
 * Binds one daily mission row. It keeps the live MissionMessage, looks up DailyMissionData by
 * MissionID and KPIConfig by that data's Type, and builds one RewardItemModel per configured
 * reward. The first reward supplies the icon, count, detail command and fly effect for the row.
 * Changes to the message's State and CurrentValue are forwarded as notifications for the dependent
 * properties, and CompareTo orders rows by claim and completion state.
 */
using Gravity.DataBinding;
using Gravity.ShootArrow;
using System;
using System.Linq;
using UnityEngine;

public class DailyMissionsItemModel : BindableObject, IMissionItemModel, IComparable
{

    #region Data Binding

    private KPIConfig nestKPIConfig;
    private DailyMissionData nestDailyMissionData;
    private MissionMessage nestMissionMsg;
    /// <summary>
    /// First entry of awardList, or null when the mission has no rewards.
    /// </summary>
    private RewardItemModel rewardItemModel;
    private ObservableList<RewardItemModel> awardList;
    private ICommand goToTaskMenu;
    private ICommand getAwardCommand;
    private ICommand showRewardDetailCommand;

    public KPIConfig NestKPIConfig
    {
        get
        {
            return nestKPIConfig;
        }
    }

    public DailyMissionData NestDailyMissionData
    {
        get
        {
            return nestDailyMissionData;
        }
    }

    public MissionMessage NestMissionMsg
    {
        get
        {
            return nestMissionMsg;
        }
    }

    public string ItemDesc
    {
        get
        {
            return nestDailyMissionData.Description;
        }
    }

    public long ItemValue
    {
        get
        {
            return nestDailyMissionData.TargetValue;
        }
    }

    public int ActivityScore
    {
        get
        {
            return nestDailyMissionData.ActivityScore;
        }
    }

    public string CurrentProgressFormatDesc
    {
        get
        {
            // The current value is capped at the target for display, so 7 of 5 shows 5/5.
            return string.Format("{0}/{1}", Mathf.Min((float)ItemCurrentValue, ItemValue), ItemValue);
        }
    }

    public float Progress
    {
        get
        {
            // Zero or negative progress returns a small positive number; otherwise the result is
            // current over target, so 3 of 10 gives 0.3, and above the target the ratio exceeds 1.
            if (ItemCurrentValue <= 0)
            {
                return 0.001f;
            }
            return ItemCurrentValue * 1f / ItemValue;
        }
    }

    public long ItemCurrentValue
    {
        get
        {
            return nestMissionMsg.CurrentValue;
        }
    }

    public string RewardIconName
    {
        get
        {
            return rewardItemModel.IconName;
        }
    }

    public int RewardCount
    {
        get
        {
            return rewardItemModel.Count;
        }
    }

    public bool IsDone
    {
        get
        {
            return nestMissionMsg.State != MissionState.NotCompleted;
        }
    }

    public bool IsGetAward
    {
        get
        {
            return nestMissionMsg.State == MissionState.Claimed;
        }
    }

    public string GotoMenuName
    {
        get
        {
            return "";
        }
    }

    public ObservableList<RewardItemModel> AwardList
    {
        get { return this.awardList; }
        set { this.SetProperty(ref this.awardList, value, "AwardList"); }
    }

    public ICommand GoToTaskMenu
    {
        get { return this.goToTaskMenu; }
        set { this.SetProperty(ref this.goToTaskMenu, value, "GoToTaskMenu"); }
    }

    public ICommand GetAwardCommand
    {
        get { return this.getAwardCommand; }
        set { this.SetProperty(ref this.getAwardCommand, value, "GetAwardCommand"); }
    }

    public ICommand ShowRewardDetailCommand
    {
        get { return this.showRewardDetailCommand; }
        set { this.SetProperty(ref this.showRewardDetailCommand, value, "ShowRewardDetailCommand"); }
    }
    #endregion Data Binding

    public DailyMissionsItemModel(MissionMessage msg)
    {
        // A null message returns before anything is looked up, subscribed or built.
        if (msg == null)
        {
            return;
        }

        nestMissionMsg = msg;
        nestDailyMissionData = GameDataSet.Instance.GetDailyMissionData(nestMissionMsg.MissionID);
        // The KPI lookup needs the mission data first, since it is keyed by that data's Type.
        nestKPIConfig = GameDataSet.Instance.GetKPIConfig(nestDailyMissionData.Type);
        nestMissionMsg.PropertyChanged += nestMissionMsg_PropertyChanged;
        InitAwardListData();
        ShowRewardDetailCommand = new RelayCommand(ClickIconAction);
    }

    void nestMissionMsg_PropertyChanged(object sender, string propertyName)
    {
        if (propertyName == "State")
        {
            NotifyPropertyChanged("IsDone");
            NotifyPropertyChanged("IsGetAward");
        }
        else if (propertyName == "CurrentValue")
        {
            NotifyPropertyChanged("ItemCurrentValue");
            NotifyPropertyChanged("CurrentProgressFormatDesc");
            NotifyPropertyChanged("Progress");
        }
    }

    private void InitAwardListData()
    {
        // The list is assigned to the field directly, so no AwardList change is raised during
        // construction.
        awardList = new Gravity.DataBinding.ObservableList<RewardItemModel>();
        RewardItemModel item = null;
        foreach (Reward reward in nestDailyMissionData.Rewards)
        {
            item = new RewardItemModel();
            item.SetRewardItemInfo(reward.ItemType, reward.ItemID, reward.Amount);
            awardList.Add(item);
        }

        // FirstOrDefault gives null for an empty reward list; ClaimRewardFlyItem checks for that
        // before use.
        rewardItemModel = awardList.FirstOrDefault();
    }

    private void ClickIconAction()
    {
        // The row's reward detail is the first reward's own detail command.
        rewardItemModel.ShowRewardDetailCommand.Execute();
    }

    public void ClaimRewardFlyItem()
    {
        if (rewardItemModel == null)
        {
            return;
        }

        rewardItemModel.FlyEvent(true);
    }

    public int CompareTo(object obj)
    {
        try
        {
            // A non-matching or null argument makes other null and the comparison throws, rethrown
            // as a plain Exception that keeps only the message.
            DailyMissionsItemModel other = obj as DailyMissionsItemModel;
            // Claimed rows sort after unclaimed ones, and among rows equal on that, done rows sort
            // first. With the shown states this orders Completed, then NotCompleted, then Claimed:
            // Completed against NotCompleted returns -1 at the IsDone check, and NotCompleted
            // against Claimed returns -1 at the second check.
            if (IsGetAward && !other.IsGetAward)
            {
                return 1;
            }
            if (!IsGetAward && other.IsGetAward)
            {
                return -1;
            }
            if (IsDone && !other.IsDone)
            {
                return -1;
            }
            if (!IsDone && other.IsDone)
            {
                return 1;
            }
            // Rows in the same state compare equal, so their relative order depends on the sort
            // that uses this.
            return 0;
        }
        catch (Exception e)
        {
            throw new Exception(e.Message);
        }
    }
}
