/*
 * Half-hour slots of a day, starting at 08:00, with 48 keys in all.
 */
namespace BeldeRia.TPO.CAS.EnumTypes
{
    public enum CASHalfHourlyType : uint
    {
        hh0800 = 0,hh0830,
        hh0900, hh0930,
        hh1000, hh1030,
        hh1100, hh1130,
        hh1200, hh1230,
        hh1300, hh1330,
        hh1400, hh1430,
        hh1500, hh1530,
        hh1600, hh1630,
        hh1700, hh1730,
        hh1800, hh1830,
        hh1900, hh1930,
        hh2000, hh2030,
        hh2100, hh2130,
        hh2200, hh2230,
        hh2300, hh2330,
        /// <summary>
        /// Values wrap past midnight here. hh0000 is 32 because the sixteen hours from 08:00 fill
        /// 32 slots, and the last key, hh0730, is 47.
        /// </summary>
        hh0000, hh0030,
        hh0100, hh0130,
        hh0200, hh0230,
        hh0300, hh0330,
        hh0400, hh0430,
        hh0500, hh0530,
        hh0600, hh0630,
        hh0700, hh0730
    }
}
