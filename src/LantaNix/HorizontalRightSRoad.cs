/*
 * Right S-bend piece that uses only the base chaining in Build.
 */
using Gravity.ShootArrow;


namespace LantaNix
{
    public class HorizontalRightSRoad : GroundItem
    {
        public override void Build(GroundItem pre)
        {
            base.Build(pre);
        }
    }
}
