using Gravity.ShootArrow;
using UnityEngine;

namespace LantaNix
{
    public class HorizontalGroundItem : GroundItem
    {
        public override void Build(GroundItem pre)
        {
            base.Build(pre);
            // Requires a previous piece. After a left arc or a left S, this piece is turned around
            // and its last waypoint's x is mirrored to match.
            var tempType = pre.roadType;
            if (tempType == GroundRoadType.V2HLeftArcRoad || tempType == GroundRoadType.HorizontalLeftSRoad)
            {
                transform.localEulerAngles = Vector3.up * 180;
                var tempv = dotweenPath.wps[dotweenPath.wps.Count - 1];
                tempv.x *= -1;
                dotweenPath.wps[dotweenPath.wps.Count - 1] = tempv;
            }
        }
    }
}
