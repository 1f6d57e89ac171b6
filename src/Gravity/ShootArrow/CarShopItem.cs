/*
 * Serializable shop entry for a car that holds display text, price, two capacity values, two
 * effect positions and a list of colour variants. Each CarTypeItem pairs a colour string with a
 * prefab name. GetColor turns that string into a Unity Color through Hex2ColorHelp.HexToColor, so
 * the string has to be in a form that helper accepts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Gravity.ShootArrow
{
    [System.Serializable]
    public class CarShopItem
    {
        [Gravity.ExcelSerializer.DisplayName("ID")]
        public string id; //汽车ID

        [Gravity.ExcelSerializer.DisplayName("名称")]
        public string name; //汽车名称

        [Gravity.ExcelSerializer.DisplayName("汽车图标")]
        public string icon; //汽车图标

        [Gravity.ExcelSerializer.DisplayName("描述")]
        public string detail; //汽车描述

        [Gravity.ExcelSerializer.DisplayName("预制体")]
        public List<CarTypeItem> prefabs; //预制文件集合

        [Gravity.ExcelSerializer.DisplayName("价格")]
        public int price; //汽车价格

        [Gravity.ExcelSerializer.DisplayName("货物运量")]
        public int goodsNum; //货物运量

        [Gravity.ExcelSerializer.DisplayName("人员运量")]
        public int peopleNum; //人员运量


        [Gravity.ExcelSerializer.DisplayName("烟雾特效位置")]
        public Vector3 smokePos; //烟雾特效的位置

        [Gravity.ExcelSerializer.DisplayName("轮子痕迹")]
        public Vector3 breakTrace; //轮子刹车的位置

    }
    [System.Serializable]
    public class CarTypeItem
    {
        public string color;//汽车颜色
        public string prefab;//汽车配置的预制文件
        /// <summary>
        /// The string is parsed again on every call and never cached, so the result always follows
        /// the current value of color.
        /// </summary>
        public Color GetColor()
        {
            return Hex2ColorHelp.HexToColor(color);
        }
    }
}
