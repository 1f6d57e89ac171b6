/*
 * Road piece that calls MyPlayerProvider.InRiver when an object tagged Player enters its trigger.
 */
using Gravity.ShootArrow;
using UnityEngine;

namespace LantaNix
{
    public class RiverRoad : GroundItem
    {
        public override void Build(GroundItem pre)
        {
            base.Build(pre);
        }

        protected override void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                MyPlayerProvider.Instance.InRiver();
            }
        }
    }
}
