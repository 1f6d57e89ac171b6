/*
 * One day's daily reward, made up of the day number, title, description and the list of rewards
 * granted.
 */
using System;
using System.Collections.Generic;

namespace Gravity.ShootArrow
{
    [Serializable]
    public class DailyRewardData
    {
        public int Day;
        public string Title;
        [Gravity.ExcelSerializer.DisplayName("描述")]
        public string Description;
        [Gravity.ExcelSerializer.DisplayName("奖励列表")]
        public List<Reward> Rewards;
    }
}
