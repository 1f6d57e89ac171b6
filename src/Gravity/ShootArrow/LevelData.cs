/*
 * Level, task, endless-mode and chapter rows, plus the Range helper that several of them use.
 * Range holds a float minimum and maximum. It offers an inclusive span count and two random picks
 * drawn through UnityEngine.Random. LevelData uses Range for wind, and LevelChapterData uses it
 * for the span of its levels.
 */
using System.Collections.Generic;
using Gravity.ExcelSerializer;
using System;
using UnityEngine;
using DG.Tweening;

namespace Gravity.ShootArrow
{
    public class LevelData
    {
        [DisplayName("关卡ID")]
        public int LevelID;

        [DisplayName("关卡等级")]
        public int LevelIndex;

        [DisplayName("关卡描述")]
        public string detail;

        [DisplayName("场景名称")]
        public string SceneName;

        [DisplayName("距离")]
        public float distance;

        [DisplayName("风力范围")]
        public Range wind;

        [DisplayName("靶子预制体")]
        public string targetPrefab;

        [DisplayName("移动速度")]
        public float moveSpeed;

        [DisplayName("关卡种类")]
        public LevelType levelType;

        [DisplayName("关卡难度")]
        public LevelGrade levelGrade;

        [DisplayName("限制参数")]
        public int limitValue;

        [DisplayName("关卡星数要求")]
        public List<int> starRequire;

        [DisplayName("关卡星数奖励")]
        public List<int> starReward;

        [DisplayName("关卡重复星数奖励")]
        public List<int> repeatStarReward;

    }

    public class LevelTaskData
    {
        [DisplayName("关卡ID")]
        public int TaskID;

        [DisplayName("KPI任务类型")]
        public KPIType TaskType;

        [DisplayName("任务目标值")]
        public int TaskTargetValue;

        [DisplayName("KPI任务Icon")]
        public string TaskTypeIconName;

        [DisplayName("KPI任务描述")]
        public string TaskTypeDescription;
    }

    public class EndlessLevelData
    {
        public string ItemID;

        [DisplayName("初始速度")]
        public float InitSpeed;

        [DisplayName("角色初始位置(0-1)")]
        public float LevelInitPosition;

        public List<string> levelConfigs;
    }

    public class Range
    {
        public float MinValue;
        public float MaxValue;

        public float Amount()
        {
            // The span is counted inclusively and does not depend on order. Min 3 with Max 7 gives
            // 5, so does Min 7 with Max 3, and equal ends give 1.
            return (Mathf.Abs(MaxValue - MinValue)) + 1;
        }

        public float RangeValue()
        {
            // This uses the float overload of Random.Range, so both ends can be returned.
            return UnityEngine.Random.Range(MinValue, MaxValue);
        }

        public int RangeValue2Int()
        {
            // Mathf.RoundToInt rounds halves to even. For Min 1 and Max 3, picks from 1 to 1.5
            // give 1, and picks from 2.5 to 3 give 3. Each end value therefore comes up about half
            // as often as 2.
            return (Mathf.RoundToInt(UnityEngine.Random.Range(MinValue, MaxValue)));
        }
    }

    public class LevelChapterData
    {
        public int ChapterID;

        public string ChapterName;

        public string ChapterBg;

        public LevelChapter LevelCategory;

        public Range LevelRange;

        [DisplayName("解锁需要的星级数")]
        public int UnlockStarNumber;

        public List<string> InGameBGAssets;

    }
}
