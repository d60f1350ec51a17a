/*
 * Fourteen week keys counted from zero: w1 through w14 are 0 to 13.
 */
namespace BeldeRia.TPO.CAS.EnumTypes
{
    public enum CASWeeklyType:uint
    {
        w1 = 0, w2, w3, w4, w5
        , w6, w7, w8, w9, w10
        , w11, w12, w13, w14
    }

}
