/*
 * Horizontal piece that turns 180 degrees after a V2HLeftArcRoad or HorizontalLeftSRoad and
 * mirrors its last waypoint.
 */
using Gravity.ShootArrow;
using UnityEngine;

namespace LantaNix
{
    public class HorizontalGroundItem : GroundItem
    {
        public override void Build(GroundItem pre)
        {
            base.Build(pre);
            var preType = pre.roadType;
            if (preType == GroundRoadType.V2HLeftArcRoad || preType == GroundRoadType.HorizontalLeftSRoad)
            {
                transform.localEulerAngles = Vector3.up * 180;
                var lastWaypoint = dotweenPath.wps[dotweenPath.wps.Count - 1];
                // Negating x flips that point sideways, so (5,0,10) becomes (-5,0,10).
                lastWaypoint.x *= -1;
                dotweenPath.wps[dotweenPath.wps.Count - 1] = lastWaypoint;
            }
        }
    }
}
