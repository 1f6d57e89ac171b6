/*
 * Session entry rows: required level, win and lose experience, entry gold, a box link with a float
 * fetch chance, a usage fee, ad flags, a player-count Range and rule text. GoldIconItem pairs a
 * before image name with an after image name.
 */
using Gravity.ExcelSerializer;
using System;
using UnityEngine;
using DG.Tweening;

namespace Gravity.ShootArrow
{
    public class GoldIconItem {
        public string before;
        public string after;
    }


    public class SessionItem
    {
        [DisplayName("场次类型")]
        public SessionType type;
        
        [DisplayName("预制体")]
        public string prefab;
        
        [DisplayName("场次描述")]
        public string detail;

        [DisplayName("入场限制等级")]
        public int requireLevel;

        [DisplayName("胜经验奖励")]
        public int winEmpirical;

        [DisplayName("输经验奖励")]
        public int loseEmpirical;

        [DisplayName("场景图")]
        public string sceneIcon;

        /// <summary>
        /// This is a decimal, while the usage fee in spaceExpenses is a float.
        /// </summary>
        [DisplayName("入场金币")]
        public decimal gold;

        [DisplayName("宝箱关联ID")]
        public string gachaBoxID;

        [DisplayName("宝箱获取概率")]
        public float fetchGachaBoxProperity;

        [DisplayName("切换金币图片")]
        public GoldIconItem goldIconItem;

        [DisplayName("使用费")]
        public float spaceExpenses;

        [DisplayName("看视频免入场")]
        public bool freeBattle;

        [DisplayName("双倍奖励广告")]
        public bool doubleRewardAd;

        [DisplayName("默认玩家数量")]
        public Range playerNum;

        [DisplayName("规则描述")]
        public string ruleDetail;

    }
}
