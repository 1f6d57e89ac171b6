/*
 * Plain data records for mission and KPI settings. They cover achievement missions with per-level
 * lists of targets and activity scores, daily missions with a single target, KPI rules, and avatar
 * missions. A KPI rule pairs a KPIType with an operation, a completion function, a category and a
 * related KPIType. The records hold no logic. Every one of them except the KPI rule carries a
 * MissionID, and all of them carry a KPIType field.
 */
using System.Collections.Generic;
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    public class AchievementMissionData
    {
        [DisplayName("任务ID")]
        public int MissionID;

        [DisplayName("任务名字")]
        public string AchievmentName;
       
        [DisplayName("任务描述")]
        public string Description;

        /// <summary>
        /// MaxLevel and GotoWayItemID carry no DisplayName label, unlike the other fields of this
        /// record.
        /// </summary>
        public int MaxLevel;

        [DisplayName("KPI类型")]
        public KPIType Type;

        [DisplayName("任务初始值")]
        public int InitialValue;

        /// <summary>
        /// Targets are stored as long, while activity scores are int, so one target can exceed the
        /// int range.
        /// </summary>
        [DisplayName("目标数值")]
        public ListDataColumn<long> TargetValues;

        [DisplayName("活跃度")]
        public ListDataColumn<int> ActivityScores;

        [DisplayName("奖励列表")]
        public List<Reward> RewardIDList;

        public string GotoWayItemID;
    }


    public class DailyMissionData
    {
        [DisplayName("任务ID")]
        public int MissionID;

        [DisplayName("每日任务类型")]
        public DailyMissionType MissionType;

        [DisplayName("任务描述")]
        public string Description;

        [DisplayName("KPI类型")]
        public KPIType Type;

        [DisplayName("目标数值")]
        public int TargetValue;

        [DisplayName("活跃度积分")]
        public int ActivityScore;

        [DisplayName("奖励列表")]
        public List<Reward> Rewards;

        public string GotoWayItemID;
    }

    public class KPIConfig
    {
        [DisplayName("KPI类型")]
        public KPIType Type;

        [DisplayName("计算方法")]
        public KPIValueOperation Operation;

        [DisplayName("判定函数")]
        public KPICompleteFunction Function;

        [DisplayName("类别")]
        public KPICategory Category;

        [DisplayName("关联KPI类型")]
        public KPIType RelatedType;

        [DisplayName("注释")]
        public string Description;
    }

    public class AvatarMissionData
    {
        [DisplayName("任务ID")]
        public int MissionID;

        [DisplayName("任务名字")]
        public string AchievmentName;

        [DisplayName("任务描述")]
        public string Description;

        [DisplayName("KPI类型")]
        public KPIType Type;

        [DisplayName("任务初始值")]
        public int InitialValue;

        [DisplayName("目标数值")]
        public int TargetValue;

        /// <summary>
        /// This is a separate field from TargetValue, so the displayed number can differ from
        /// TargetValue.
        /// </summary>
        [DisplayName("显示目标数值")]
        public int DisPlayTargetValue;
    }
}
