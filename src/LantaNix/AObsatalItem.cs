/*
 * Base component for obstacles that react to collisions. Touching an object tagged "Player" or
 * "Obstacle" deactivates this item and, if one is set, its owning road item. A player hit also
 * raises a crash event. Build, Active and DeActive are empty hooks for subclasses.
 */
using System.Collections.Generic;
using Gravity.GameEvent;
using UnityEngine;


namespace LantaNix
{
    public abstract class AObsatalItem : MonoBehaviour
    {
        public AObsatalRoadItem obsatalRoadItem;
        public virtual void Build(List<Vector3> wps, float speed)
        {
        }


        protected virtual void Active()
        {

        }
        protected virtual void DeActive()
        {

        }

        protected virtual void OnCollisionEnter(Collision other)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                DeActive();
                if (obsatalRoadItem != null)
                {
                    obsatalRoadItem.Deactive();
                }
                
                // A player already in Die mode raises no further crash event.
                if (MyPlayerProvider.Instance.MyMode != MyPlayerProvider.Mode.Die)
                {
                    EventManager.Instance.TriggerEvent(new OnCrashEvent());
                }
            }
            if (other.gameObject.CompareTag("Obstacle"))
            {
                DeActive();
                if (obsatalRoadItem != null)
                {
                    obsatalRoadItem.Deactive();
                }
            }
        }

        /// <summary>
        /// Destroying the object also runs the subclass's deactivation hook.
        /// </summary>
        void OnDestroy()
        {
            DeActive();
        }
    }
}
