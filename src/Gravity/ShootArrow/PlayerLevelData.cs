/*
 * Player level rows and player mission rows. A level row holds the score needed to level up, a
 * title, icon and bar art, a mission ID, a mission description and rewards. A mission row holds a
 * KPI type, a target value and an initial value. Both records carry a MissionID.
 */
using System.Collections.Generic;
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    public class PlayerLevelData
    {
        [DisplayName("等级")]
        public int Level;

        [DisplayName("升级所需分数")]
        public int Score;

        [DisplayName("称号")]
        public string Title;

        public string IconName;

        public string BarName;

        public string BarBgName;

        [DisplayName("任务ID")]
        public int MissionID;

        [DisplayName("任务描述")]
        public string MissionDesc;

        [DisplayName("奖励列表")]
        public List<Reward> Rewards;

    }

    public class PlayerMissionData
    {
        [DisplayName("任务ID")]
        public int MissionID;

        [DisplayName("任务描述")]
        public string Description;

        [DisplayName("KPI类型")]
        public KPIType Type;

        [DisplayName("目标数值")]
        public int TargetValue;

        [DisplayName("初始数值")]
        public int InitialValue;
    }
}
