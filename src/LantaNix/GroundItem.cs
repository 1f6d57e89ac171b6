/*
 * Base for road pieces laid end to end. Build resets a piece's scale and rotation, then puts its
 * origin on the previous piece's endPoint, or at the world origin for the first piece. Subclasses
 * call base.Build first, then adjust rotation, paths or colliders, and may replace the trigger
 * reaction.
 */
using Gravity.GameEvent;
using Gravity.ShootArrow;
using UnityEngine;
using DG.Tweening;

namespace LantaNix
{


    public abstract class GroundItem : MonoBehaviour
    {
        public GroundRoadType roadType;

        /// <summary>
        /// 开始的点
        /// </summary>
        public GameObject startPoint;

        /// <summary>
        /// 终点
        /// </summary>
        public GameObject endPoint;

        /// <summary>
        /// 触发功能的区域
        /// </summary>
        public Collider functionCollider;

        /// <summary>
        /// 装饰人的父对象
        /// </summary>
        public Transform decorateParent;

        /// <summary>
        /// dotween的路径
        /// </summary>
        public DOTweenPath dotweenPath;

        /// <summary>
        /// C#的路径
        /// </summary>
        public CPC_CameraPath cpcPath;

        /// <summary>
        /// 道路配置数据
        /// </summary>
        public Gravity.ShootArrow.LevelConfigRoadItem roadConfigData;

        protected virtual void OnTriggerEnter(Collider other)
        {
            // Only a Goal piece reacts, and only to objects tagged Player; other types ignore the
            // trigger unless a subclass overrides it.
            if (roadType == GroundRoadType.Goal&&other.gameObject.CompareTag("Player"))
            {
                //到达终点
                EventManager.Instance.TriggerEvent(new OnGoalEvent());
            }
        }

        public virtual void Build(GroundItem pre)
        {
            transform.localScale = Vector3.one;
            transform.localEulerAngles = new Vector3(0, 0, 0);
            if (pre == null)
            {
                transform.position = Vector3.zero;
                return;
            }
            transform.position = pre.endPoint.transform.position;

        }
    }
}
