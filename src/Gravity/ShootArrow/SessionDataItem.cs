/*
 * Match session settings: weight, scene, distance and speed, and Range lists for wind, landing
 * points and AI aim time. It also holds three float weights for letting the player win, letting
 * the player lose or not cheating, each with its own score Range. Extra games get their own score
 * Range and AI aim time Range.
 */
using System.Collections.Generic;
using Gravity.ExcelSerializer;
using System;
using UnityEngine;
using DG.Tweening;

namespace Gravity.ShootArrow
{
    public class SessionDataItem
    {
        [DisplayName("场次类型")]
        public SessionType type;

        [DisplayName("权重")]
        public int weight;

        [DisplayName("预制体")]
        public string prefab;

        [DisplayName("场次描述")]
        public string detail;

        [DisplayName("场景名")]
        public string scene;

        [DisplayName("距离")]
        public float distance;

        [DisplayName("移动速度")]
        public float moveSpeed;

        /// <summary>
        /// Wind, scoreRanges and AISightTime are lists, so one session can hold several ranges. The
        /// extra-game values are single Ranges.
        /// </summary>
        [DisplayName("风力")]
        public List<Range> wind;

        [DisplayName("让玩家赢的权重")]
        public float winProbability;

        [DisplayName("让玩家输的权重")]
        public float loseProbability;

        [DisplayName("不作弊权重")]
        public float noCheatProbability;

        [DisplayName("让玩家赢的分数范围")]
        public Range winScoreRange;

        [DisplayName("让玩家输的分数范围")]
        public Range loseScoreRange;

        [DisplayName("不作弊的分数范围")]
        public Range noCheatScoreRange;

        [DisplayName("加时赛的分数范围")]
        public Range extraGameScoreRange;

        [DisplayName("落点随机范围")]
        public List<Range> scoreRanges;

        [DisplayName("AI瞄准时间")]
        public List<Range> AISightTime;

        [DisplayName("AI加时赛瞄准时间")]
        public Range AIExtraGameTime;
    }
}
