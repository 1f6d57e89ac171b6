using DG.Tweening;
using Gravity.DataBinding;
using Gravity.ShootArrow;
using System.Collections.Generic;
using UnityEngine;

namespace LantaNix
{
    /// <summary>
    /// 车的跑道
    /// </summary>
    public class CarRoad : AObsatalRoadItem
    {
        Sequence seq;
        List<Vector3> points;//跑道所有的位置

        /// <summary>
        /// 创建障碍物
        /// </summary>
        public override void CreateObstacle()
        {
            // The first car comes after a random delay within one interval, so roads built
            // together do not spawn in step. seq holds it, so Deactive can stop it before it fires.
            seq = Utils.DelayCallBack(() =>
            {
                OnBuildObstacle();
            }, UnityEngine.Random.Range(0f, interval));
        }

        public override void Active()
        {
            // OnBuildObstacle reads points, so this must run before the first spawn fires.
            GetCarRunPoints();
        }

        public override void Deactive()
        {
            // Also called when it is destroyed, after a crash may have stopped it already.
            if (seq == null) return;
            seq.Pause();
            seq.Kill();
            seq = null;
        }

        /// <summary>
        /// 创建车
        /// </summary>
        private void OnBuildObstacle()
        {
            var carType = RangeCarType();
            var obstacle = ViewPoolManager.Instance.GetViewItem(carType.ToString()).GetComponent<AObsatalItem>();
            obstacle.obsatalRoadItem = this;
            obstacle.Build(points, speed);
            // Each spawn schedules the next one interval later. seq holds only the latest delay,
            // which Deactive kills to end the chain.
            seq = Utils.DelayCallBack(OnBuildObstacle, interval);
        }

        /// <summary>
        /// 得到车的路径
        /// </summary>
        private void GetCarRunPoints()
        {
            points = new List<Vector3>();
            if (dotweenPath != null)
            {
                points.AddRange(dotweenPath.wps);
            }
            else
            {
                // Each of the n-1 curve sections gives segments points at t = 1/segments … 1, so
                // the first control point is left out. For example, 3 control points with 4
                // segments give 8 points.
                var segments = MyPlayerProvider.Instance.segments;
                var step = 1.0f / segments;
                var tempPoints = new List<Vector3>();
                for (int i = 0; i < cpcPath.points.Count - 1; i++)
                {
                    for (int j = 0; j < segments; j++)
                    {
                        tempPoints.Add(cpcPath.GetBezierPosition(i, step * (j + 1)));
                    }
                }
                points.AddRange(tempPoints);
            }
            for (int i = 0, count = points.Count; i < count; i++)
            {
                // Adds only the road's position, with no rotation or scale.
                points[i] += transform.position;
            }
            // On the other lane, cars drive the same path in reverse.
            if (!right)
                points.Reverse();
        }

        /// <summary>
        /// 随机车的类型
        /// </summary>
        private CarType RangeCarType()
        {
            // Every CarType value is equally likely.
            var values = System.Enum.GetValues(typeof(CarType));
            var random = new System.Random();
            return (CarType)values.GetValue(random.Next(values.Length));
        }
    }
}
