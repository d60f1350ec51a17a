/*
 * Defines the bit-flag enums and mode selectors that describe a schedule. Each day, day-of-month,
 * week-of-month and month value is a distinct power of two, so a set of choices packs into one
 * integer mask with bitwise OR. TypeScheduler and TypeMonthScheduler choose which kind of trigger
 * TaskService builds.
 */
namespace TaskSchedulerLib.EnumTypes
{
    /// <summary>
    /// Weekday bits 0 to 6, so Monday and Friday together give 2 | 32 = 34.
    /// </summary>
    public enum TypeDays : short
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
    }

    /// <summary>
    /// Day n of the month is bit n-1, so d1 is 1 and d31 is 2^30, the highest power of two that
    /// stays positive in an int.
    /// </summary>
    public enum TypeDaysNum : int
    {
        /// <summary>
        /// Last is zero, so OR-ing it into a mask adds nothing and AND-ing a mask with it never
        /// gives a non-zero result.
        /// </summary>
        Last = 0,

        d1 = 1,
        d2 = 2,     //  2^1
        d3 = 4,     //  2^2
        d4 = 8,     //  2^3
        d5 = 16,    //  2^4
        d6 = 32,    //  2^5
        d7 = 64,    //  2^6
        d8 = 128,       //  2^7
        d9 = 256,       //  2^8
        d10 = 512,      //  2^9
        d11 = 1024,     //  2^10
        d12 = 2048,     //  2^11
        d13 = 4096,     //  2^12
        d14 = 8192,     //  2^13
        d15 = 16384,    //  2^14
        d16 = 32768,    //  2^15
        d17 = 65536,    //  2^16
        d18 = 131072,   //  2^17
        d19 = 262144,   //  2^18
        d20 = 524288,   //  2^19
        d21 = 1048576,  //  2^20
        d22 = 2097152,  //  2^21
        d23 = 4194304,  //  2^22
        d24 = 8388608,  //  2^23
        d25 = 16777216,     //  2^24
        d26 = 33554432,     //  2^25
        d27 = 67108864,     //  2^26
        d28 = 134217728,    //  2^27
        d29 = 268435456,    //  2^28
        d30 = 536870912,    //  2^29
        d31 = 1073741824,   //  2^30
    }

    public enum TypeDaysOnWeek : short
    {
        Last = 0,
        First = 1,
        Second = 2,
        Third = 4,
        Fourth = 8,
    }

    /// <summary>
    /// January to December occupy bits 0 to 11, so a mask with every month is 4095.
    /// </summary>
    public enum TypeMonth : short
    {
        January = 1,
        February = 2,
        March = 4,
        April = 8,
        May = 16,
        June = 32,
        July = 64,
        August = 128,
        September = 256,
        October = 512,
        November = 1024,
        December = 2048,
    }

    public enum TypeMonthScheduler : int
    {
        Days = 0,
        On = 1,
    }


    public enum TypeScheduler: int
    {
        OneTime = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
    }
}
