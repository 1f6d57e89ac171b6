/*
 * Slope-down piece whose trigger calls DoFlying(true) for the player.
 */
using Gravity.ShootArrow;
using UnityEngine;

namespace LantaNix
{
    public class SlopeDownRoad : GroundItem
    {
        public override void Build(GroundItem pre) 
        {
            base.Build(pre);
            // When the previous piece is also a slope down, this piece's own trigger is turned
            // off, so in a run of them only the first fires.
            if (pre.roadType==GroundRoadType.SlopeDownRoad)
            {
                functionCollider.enabled=false;
            }           
        }

        protected override void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                MyPlayerProvider.Instance.DoFlying(true);
            }
        }
    }
}
