/*
 * A level row with description, finish time, an auto-build flag and an ordered list of road
 * pieces. Each road piece pairs a ground type with a side type and a right-side flag.
 */
using System.Collections.Generic;
using Gravity.ExcelSerializer;

namespace Gravity.ShootArrow
{
    public class LevelConfigItem
    {
        [DisplayName("关卡")]
        public int level;

        [DisplayName("关卡描述")]
        public string detal;

        [DisplayName("过关时间")]
        public int finishTime;

        [DisplayName("自动生成")]
        public bool autoBuild;

        [DisplayName("关卡配置")]
        public List<LevelConfigRoadItem> config;
    }

    public class LevelConfigRoadItem
    {
        public GroundRoadType type;

        public SideRoadType SideRoadType;

        //判断是左右 之前的类型属于中立，后来可能不区分类型了
        public bool right;
    }
}
