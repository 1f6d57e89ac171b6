/*
 * Holds a list of name strings, which is null until assigned.
 */
using System.Collections.Generic;


namespace Gravity.ShootArrow
{
    public class HeadIconContainer
    {
        public List<string> NameDataItems;
    }
}
