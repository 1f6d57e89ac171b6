/*
 * Base component that places a road section of obstacles at a given point and lets subclasses
 * create them. Build stores the side flag, resets scale and rotation, and copies the point's world
 * position. It then calls Active before CreateObstacle, so obstacles are created after activation.
 */
using DG.Tweening;
using Gravity.ShootArrow;
using UnityEngine;

namespace LantaNix
{
    public abstract class AObsatalRoadItem : MonoBehaviour
    {
        /// <summary>
        /// The Inspector limits this to between 2 and 5.
        /// </summary>
        [Range(2,5)]
        public float interval = 3;
        [Range(2,100)]
        public float speed = 3;
        public GroundRoadType roadType;
        public DOTweenPath dotweenPath;
        public CPC_CameraPath cpcPath;
        public bool right = false;

        public virtual void Build(GameObject point,bool right)
        {
            this.right = right;
            transform.localScale = Vector3.one;
            transform.localEulerAngles = new Vector3(0, 0, 0);
            transform.position = point.transform.position;
            Active();
            CreateObstacle();
        }

        public virtual void CreateObstacle()
        {
        }

        public virtual void Active()
        {
        }
        public virtual void Deactive()
        {
        }
        
        void OnDestroy()
        {
            Deactive();
        }
    }
}
