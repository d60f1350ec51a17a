/*
 * Month keys counted from zero, so January is 0 and December 11.
 */
namespace BeldeRia.TPO.CAS.EnumTypes
{
    public enum CASMonthlyType : uint
    {
        January=0,February,March,
        April,May,June,
        July,August,September,
        October,November,December
    }
}
