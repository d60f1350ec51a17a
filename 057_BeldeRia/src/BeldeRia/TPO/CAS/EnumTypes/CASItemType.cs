/*
 * Selects which of the four scheme granularities a setting belongs to.
 */
using System;

namespace BeldeRia.TPO.CAS.EnumTypes
{
    public enum CASItemType:Int32
    {
        Monthly=0,Weekly,Daily,HalfHourly
    }

}
