/*
 * While playTracking is on, moves this object each frame toward a target, or toward the target
 * plus a stored offset. SyncPos eases the position with Lerp or Slerp at a rate set by speed. It
 * can also clamp the height and ease the facing toward the target's. The Update methods switch the
 * target, mode, speed and tracking at run time.
 */
using UnityEngine;

namespace LantaNix
{
    /// <summary>
    /// 目标追踪
    /// </summary>
    public class TargetTracker : MonoBehaviour
    {
        [SerializeField]
        protected bool playTracking;
        [SerializeField]
        private bool isSyncDirection = true;

         [SerializeField]
        private Transform target;

        [SerializeField]
        private TrackType trackType;
        [SerializeField]
        private TrackMethod trackMethod;

        [SerializeField,Range(1,20)]
        private int speed=10;

        /// <summary>
        /// This offset is added to the target's position in DiffSync mode; Awake starts it as this
        /// object's own position.
        /// </summary>
        protected Vector3 basePos;

        [SerializeField]
        private bool hasLimitHeight;
        [SerializeField]
        private Vector2 heightRange;

        protected Transform Target { get => target; set => target = value; }
        protected TrackType MyTrackType => trackType;

        protected virtual void Awake()
        {
            basePos = transform.position;
        }

        protected virtual void Update()
        {
            if (playTracking)
            {
                SyncPos();
            }
        }

        public void UpdateBasePos(Vector3 pos)
        {
            basePos = pos;
        }

        protected void SyncPos()
        {
            var pos = target.transform.position;
            if (trackType == TrackType.DiffSync)
            {
                pos += basePos;
            }
            var curpos = Vector3.zero;
            if (trackMethod == TrackMethod.Lerp)
            {
                // The blend factor is deltaTime * speed: at 60 fps and speed 10 it is about 0.17,
                // so each frame covers about a sixth of the remaining gap.
                curpos = Vector3.Lerp(transform.position, pos, Time.deltaTime * speed);
            }
            if (trackMethod == TrackMethod.Slerp)
            {
                // Slerp blends the two positions as vectors from the world origin, so the path
                // bends around the origin instead of running straight.
                curpos = Vector3.Slerp(transform.position, pos, Time.deltaTime * speed);
            }
            if (hasLimitHeight)
            {
                // heightRange.x is the lower limit for y and heightRange.y the upper.
                curpos.y = Mathf.Clamp(curpos.y, heightRange.x, heightRange.y);
            }       

            transform.position = curpos;
            // Facing eases at 0.8 times the position rate.
            if (isSyncDirection)
                transform.forward = Vector3.Lerp(transform.forward, target.forward, Time.deltaTime * speed * 0.8f);
        }

        public float CurrentDistance()
        {
            return (transform.position - target.transform.position).magnitude;
        }

        public void UpdateIsTrack(bool isTrack)
        {
            playTracking = isTrack;
        }

        public void UpdateTargetInTheMoment(Transform newTarget)
        {
            target = newTarget;
            // Unlike UpdateTarget, this also snaps straight onto the new target's position.
            transform.position = target.position;
        }

        public void UpdateIsSyncDirection(bool isSync)
        {
            isSyncDirection = isSync;
        }

        public void UpdateTarget(Transform newTarget)
        {
            target = newTarget;
        }

        public void UpdateTrackType(TrackType newType)
        {
            trackType = newType;
        }

        public void UpdateSpeed(int newSpeed)
        {
            // The clamp keeps speed within 1 to 20, the same range the inspector allows.
            speed = Mathf.Clamp(newSpeed, 1, 20);
        }

        public enum TrackType
        {
            Sync,
            DiffSync
        }
        public enum TrackMethod
        {
            Lerp,
            Slerp
        }
    }
}
