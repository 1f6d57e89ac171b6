/*
 * Serializable record that gives one item ID four colour strings, for red, yellow, blue and green.
 */
using System;

namespace Gravity.ShootArrow
{
    [Serializable]
    public class RoadColorItemData
    {
        public string ItemID;

        public string RedColor;
        public string YellowColor;
        public string BlueColor;
        public string GreenColor;
    }


}
