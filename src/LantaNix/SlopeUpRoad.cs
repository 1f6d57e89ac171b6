/*
 * Slope-up piece whose trigger calls DoFlying(false) for the player.
 */
using UnityEngine;

namespace LantaNix
{
    public class SlopeUpRoad : GroundItem
    {
        public override void Build(GroundItem pre) 
        {
            base.Build(pre);
            // Here the previous piece's trigger is turned off, so in a run of slope-up pieces only
            // the last fires.
            if (pre.roadType==Gravity.ShootArrow.GroundRoadType.SlopeUpRoad)
            {
                pre.functionCollider.enabled=false;
            }
        }

        protected override void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("Player"))
            {
             MyPlayerProvider.Instance.DoFlying(false);
            }
        }
    }
}
