using System;

namespace ASCIIExportSchedulerLib
{
    /// <summary>
    /// How often a scheduled task runs. ONLY_ONE is the name another version gives to Once.
    /// </summary>
    public enum TaskPeriodTypes
    {
        Once = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
        ONLY_ONE = Once
    }

    /// <summary>
    /// A monthly task runs on days of the month (Day) or on weekdays of chosen weeks (DayOfWeek);
    /// DaysOfMonth is the name the task report gives to Day.
    /// </summary>
    public enum eMonthlyDaysOption
    {
        Day = 0,
        DayOfWeek = 1,
        DaysOfMonth = Day
    }

    /// <summary>
    /// Day-of-week bits, ORed into the scheduler's DaysOfWeek mask (Sunday 1 ... Saturday 64).
    /// </summary>
    public enum eDaysOfWeek : short
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64
    }

    /// <summary>
    /// Month bits, ORed into the scheduler's MonthsOfYear mask (January 1 ... December 2048).
    /// </summary>
    public enum eMonths : short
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
        December = 2048
    }

    /// <summary>
    /// Week-of-month bits, ORed into the scheduler's WeeksOfMonth mask.
    /// </summary>
    public enum eCountByWeeks : short
    {
        First = 1,
        Second = 2,
        Third = 4,
        Fourth = 8
    }

    /// <summary>
    /// Data kinds of an instrument, the same bits as HistoryLoaderLib.TagHistoryFields
    /// (BarData = tick, LevelOne = minute, Quote = day).
    /// </summary>
    [Flags]
    public enum tagExportFields : long
    {
        DataType_Ask_BarData = 0x0001,
        DataType_Ask_LevelOne = 0x0002,
        DataType_Ask_Quote = 0x0004,
        DataType_Bid_BarData = 0x0010,
        DataType_Bid_LevelOne = 0x0020,
        DataType_Bid_Quote = 0x0040,
        DataType_Trade_BarData = 0x0100,
        DataType_Trade_LevelOne = 0x0200,
        DataType_Trade_Quote = 0x0400
    }

    /// <summary>
    /// An extra column of an ASCII export; its members are not known from this code base.
    /// </summary>
    public enum DataFields
    {
    }

    /// <summary>
    /// A task whose schedule can't be registered (an empty day, week or month selection).
    /// </summary>
    public class TaskAddException : Exception
    {
        public TaskAddException(string message) : base(message)
        {
        }
    }

    public static class Utils
    {
        public static string ToViewSource(DataFields field)
        {
            return field.ToString();
        }
    }
}
