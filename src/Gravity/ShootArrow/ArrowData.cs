/*
 * Serializable record of an arrow's id, prefab file name, skin name and two node names.
 */
using System;

namespace Gravity.ShootArrow
{
    [Serializable]
    public class ArrowData
    {
        public int id;
        public string ResourceName;//预制体文件名
        public string SkinName;//皮肤名
        public string HeadNodeName;//箭头节点名      
        public string CenterNodeName;//中心节点名
    }
}
