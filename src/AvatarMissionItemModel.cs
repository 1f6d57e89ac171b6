/*
 * Binds one avatar mission for display by joining the live MissionMessage, which holds progress
 * and state, with AvatarMissionData looked up by the message's MissionID. Progress, done and
 * claimable values are computed on each read. Changes to the message's CurrentValue or State
 * become notifications for the properties that depend on them.
 */
using Gravity.DataBinding;
using Gravity.ShootArrow;
using UnityEngine;

public class AvatarMissionItemModel : BindableObject
{
    #region Data Binding
    private AvatarMissionData nestData;
    private MissionMessage nestMissionMsg;

    public int ItemID
    {
        get
        {
            return nestMissionMsg.MissionID;
        }
    }

    public string ItemDesc
    {
        get
        {
            return nestData.Description;
        }
    }

    public int ItemValue
    {
        get
        {
            return nestData.TargetValue;
        }
    }

    public string CurrentProgressFormatDesc
    {
        get
        {
            if (IsDone)
            {
                // When done, both sides show DisPlayTargetValue; otherwise the current value is
                // clamped to TargetValue and shown over DisPlayTargetValue, so current 12 against
                // target 10 gives 10 as the numerator.
                return string.Format("{0}/{1}", nestData.DisPlayTargetValue, nestData.DisPlayTargetValue);
            }

            return string.Format("{0}/{1}", Mathf.Min(ItemCurrentValue, ItemValue), nestData.DisPlayTargetValue);
        }
    }

    public float Progress
    {
        get
        {
            // A zero current value returns a small positive number instead of 0; otherwise the
            // result is current over TargetValue, so 3 of 10 gives 0.3, and values past the target
            // give more than 1.
            if (nestMissionMsg.CurrentValue == 0)
            {
                return 0.0001f;
            }

            return nestMissionMsg.CurrentValue * 1.0f / ItemValue;
        }
    }

    public int ItemCurrentValue
    {
        get
        {
            return nestMissionMsg.CurrentValue;
        }
    }

    public bool IsDone
    {
        get
        {
            return nestMissionMsg.State != MissionState.NotCompleted;
        }
    }

    public bool CanClaim
    {
        get
        {
            return nestMissionMsg.State == MissionState.Completed;
        }
    }
    #endregion Data Binding

    public AvatarMissionItemModel(MissionMessage msg)
    {
        if (msg == null)
        {
            // A null message returns before anything is set or subscribed.
            return;
        }

        nestMissionMsg = msg;
        nestData = GameDataSet.Instance.GetAvatarMissionData(nestMissionMsg.MissionID);
        nestMissionMsg.PropertyChanged += OnMissionMsgPropertyChanged;
    }

    private void OnMissionMsgPropertyChanged(object sender, string propertyName)
    {
        if (propertyName == "CurrentValue")
        {
            NotifyPropertyChanged("Progress");
            NotifyPropertyChanged("CurrentProgressFormatDesc");
        }
        else if (propertyName == "State")
        {
            NotifyPropertyChanged("IsDone");
            NotifyPropertyChanged("CanClaim");
        }
    }
}
