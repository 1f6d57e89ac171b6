/*
 * Lays out a level's road as a chain of pooled pieces and records, for each piece, the points the
 * player follows. CreateGround picks the level config. It then places three start pieces, a first
 * straight, one piece per config entry, a goal, two straights, a parking piece and ten more
 * straights. Each piece is built from lastGroundItem, so it joins the one before. Every piece
 * except the start pieces and the first straight has its path points stored in GroundPoints, keyed
 * by its GameObject.
 */
using Gravity.DataBinding;
using Gravity.ShootArrow;
using System.Collections.Generic;
using UnityEngine;

namespace LantaNix
{
    public class MyGroundManager
    {
        Dictionary<GameObject, List<Vector3>> groundPoints;
        public Dictionary<GameObject, List<Vector3>> GroundPoints { get => groundPoints; }
        GameDataSet gameDataSet;
        ViewPoolManager viewPoolManager;
        public LevelConfigItem levelConfigitem { get; set; }

        GroundItem lastGroundItem;

        /// <summary>
        /// The one instance lives in a static readonly field of Nested, so every read of Instance
        /// returns the same object.
        /// </summary>
        public static MyGroundManager Instance
        {
            get
            {
                return Nested.instance;
            }

        }

        public void CreateGround()
        {
            gameDataSet = GameDataSet.Instance;
            viewPoolManager = ViewPoolManager.Instance;
            groundPoints = new Dictionary<GameObject, List<Vector3>>();
            // The level number wraps around the config count: level 7 with 5 configs uses index 2.
            // An empty dictionary makes the modulo throw.
            var index = PlayerCharacter.Instance.GameLevel % gameDataSet.roadLevelConfigDictionary.Count;
            levelConfigitem = gameDataSet.GetLevelRoadConfigItem(index);
            MainMenuViewModel.Instance.LevelContent = levelConfigitem.detal;
            CreateStartRoad(3);
            // Clearing lastGroundItem makes CreateFirstRoad place its piece at the world origin
            // again, where the first start piece was put; the configured chain grows from there.
            lastGroundItem = null;
            CreateFirstRoad();
            for (int i = 0, count = levelConfigitem.config.Count; i < count; i++)
            {
                // Each config entry becomes one piece in list order, so the list order is the
                // order along the road.
                CreateAndJoint(levelConfigitem.config[i], i);
            }
            CreateGoalRoad();
            CreateEndRoad(2);
            CreateParkingRoad();
            CreateEndRoad(10);
        }

        /// <summary>
        /// 停车场
        /// </summary>
        private void CreateParkingRoad()
        {
            var item = viewPoolManager.GetViewItem(GroundRoadType.ParkingRoad.ToString());
            item.transform.SetParent(MySingletonManager.Instance.groundRoadParent);
            var cur = item.GetComponent<GroundItem>();
            cur.Build(lastGroundItem);
            AddPlayerRoadPoints(cur);
            lastGroundItem = cur;
        }
        private void CreateGoalRoad()
        {
            var item = viewPoolManager.GetViewItem(GroundRoadType.Goal.ToString());
            item.transform.SetParent(MySingletonManager.Instance.groundRoadParent);
            var cur = item.GetComponent<GroundItem>();
            cur.Build(lastGroundItem);           
            AddPlayerRoadPoints(cur);
            lastGroundItem = cur;
        }
        /// <summary>
        /// 创建一段直路
        /// </summary>
        /// <param name="count"></param>
        private void CreateEndRoad(int count)
        {
            for (int i = 0; i < count; i++)
            {

                var item = viewPoolManager.GetViewItem(GroundRoadType.VerticalRoad.ToString());
                item.transform.SetParent(MySingletonManager.Instance.groundRoadParent);
                var cur = item.GetComponent<GroundItem>();
                cur.Build(lastGroundItem);
                AddPlayerRoadPoints(cur);
                lastGroundItem = cur;
            }
        }

        private void CreateStartRoad(int count)
        {
            for (int i = 0; i < count; i++)
            {
                var item = viewPoolManager.GetViewItem(GroundRoadType.VerticalStartRoad.ToString());
                item.transform.SetParent(MySingletonManager.Instance.groundRoadParent);
                var cur = item.GetComponent<GroundItem>();
                cur.Build(lastGroundItem);
                // Start pieces add no player points, so the recorded path does not cover them.
                lastGroundItem = cur;
            }
        }

        /// <summary>
        /// 创建第一段
        /// </summary>
        private void CreateFirstRoad()
        {
            var item = viewPoolManager.GetViewItem(GroundRoadType.VerticalRoad.ToString());
            item.transform.SetParent(MySingletonManager.Instance.groundRoadParent);
            var cur = item.GetComponent<GroundItem>();
            cur.Build(lastGroundItem);
            lastGroundItem = cur;
        }

        /// <summary>
        /// 创建接头道路
        /// </summary>
        /// <param name="cur"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private GroundItem CreateAndJoint(LevelConfigRoadItem cur, int index)
        {
            var item = viewPoolManager.GetViewItem(cur.type.ToString());
            item.transform.SetParent(MySingletonManager.Instance.groundRoadParent);
            var groundItem = item.GetComponent<GroundItem>();
            groundItem.roadConfigData = cur;
            // Build runs before AddPlayerRoadPoints, so waypoint changes a piece makes in Build,
            // such as the mirroring in HorizontalGroundItem, end up in the recorded points.
            groundItem.Build(lastGroundItem);
            // A piece carrying an obstacle road (the car road) builds it with the piece.
            var obstacleRoad = item.GetComponent<AObsatalRoadItem>();
            // The obstacle road receives the piece's GameObject and the config's right flag.
            if (obstacleRoad != null) obstacleRoad.Build(item, cur.right);
            AddPlayerRoadPoints(groundItem);
            lastGroundItem = groundItem;
            return groundItem;
        }

        /// <summary>
        /// 添加玩家在每一条道路的位置
        /// </summary>
        /// <param name="item"></param>
        private void AddPlayerRoadPoints(GroundItem item)
        {
            if (item.dotweenPath != null)
            {
                // The DOTween waypoint list itself is stored, not a copy, so later edits to that
                // list show in GroundPoints.
                groundPoints.Add(item.gameObject, item.dotweenPath.wps);
            }
            else
            {
                var segments = MyPlayerProvider.Instance.segments;
                var step = 1.0f / segments;
                var tempPoints = new List<Vector3>();
                for (int i = 0; i < item.cpcPath.points.Count - 1; i++)
                {
                    for (int j = 0; j < segments; j++)
                    {
                        // t starts at 1/segments, not 0, so t = 0 is never sampled: 3 control
                        // points and 4 segments give 8 points, at t = 0.25, 0.5, 0.75 and 1 on
                        // each of the 2 curves.
                        tempPoints.Add(item.cpcPath.GetBezierPosition(i, step * (j + 1)));
                    }
                }
                groundPoints.Add(item.gameObject, tempPoints);
            }
        }

        private class Nested
        {
            internal static readonly MyGroundManager instance = new MyGroundManager();
        }
    }
}
