using Gravity.DataBinding;

namespace Gravity.ShootArrow
{
    /// <summary>
    /// A mission's progress message, whichever table the mission comes from.
    /// </summary>
    public interface IMissionMessage : INotifyPropertyChanged
    {
        int MissionID { get; set; }

        int CurrentValue { get; set; }

        MissionState State { get; set; }
    }
}
