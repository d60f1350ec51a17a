/*
 * Holds one scheduled history-load task and renders it as a readable summary. The task is a
 * serializable settings object: which instruments to load, the run schedule (the period type plus
 * the weekday, month and day-of-month sets), the data range (a fixed interval or a count of days,
 * weeks or months back) and the erase options. ToString builds the summary piece by piece: the
 * instrument lines, then the data range, then the run period, then the erase mode. It fills these
 * into localized format strings from Resources. GetResolution and GetEraceType are private helpers
 * used only by ToString.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ASCIIExportSchedulerLib;
using HistoryLoaderSchedulerLib.Properties;
using HistoryLoaderLib;
using TsBaseEnums;

namespace HistoryLoaderShedulerLib
{
    /// <summary>
    /// Every persisted member carries DataMember, so adding a field that must survive save and load
    /// needs the attribute too.
    /// </summary>
    [Serializable]
    [DataContract]
    public class HlTaskSettings
    {
        [DataMember]
        public string TaskName = "";

        [DataMember]
        public List<InstrumentForLoad> Instruments = new List<InstrumentForLoad>();

        [DataMember]
        public Dictionary<string, HlDataFeedSettings> DataFeedsSettings = new Dictionary<string, HlDataFeedSettings>();

        [DataMember]
        public bool SynchronizeTimeZones;

        [DataMember]
        public TaskPeriodTypes PeriodType;

        /// <summary>
        /// Defaults to one hour after the moment the object is built, so a new task does not fire
        /// immediately.
        /// </summary>
        [DataMember]
        public DateTime FirstRun = DateTime.Now.AddHours(1);

        [DataMember]
        public DateTime LastTimeRun = DateTime.MinValue;

        /// <summary>
        /// Printed raw by ToString in the summary, so its display uses the current culture's
        /// default DateTime format.
        /// </summary>
        [DataMember]
        public DateTime NextRun { get; set; }

        [DataMember]
        public int RecurEvery = 1;

        /// <summary>
        /// Read only by the Weekly branch of ToString, which sorts it by enum value before listing.
        /// </summary>
        [DataMember]
        public HashSet<eDaysOfWeek> DaysOfWeek = new HashSet<eDaysOfWeek>();

        [DataMember]
        public HashSet<eMonths> Months = new HashSet<eMonths>();

        /// <summary>
        /// Plain integers with no range check here; the Monthly summary lists them in ascending
        /// order.
        /// </summary>
        [DataMember]
        public HashSet<int> DaysOfMonth = new HashSet<int>();

        /// <summary>
        /// Used together with DaysOfWeekForMonth only when MonthDaysOption is not DaysOfMonth.
        /// </summary>
        [DataMember]
        public HashSet<eCountByWeeks> WeeklyBasisDays = new HashSet<eCountByWeeks>();

        [DataMember]
        public HashSet<eDaysOfWeek> DaysOfWeekForMonth = new HashSet<eDaysOfWeek>();

        [DataMember]
        public eMonthlyDaysOption MonthDaysOption;

        [DataMember]
        public bool Active;

        [DataMember]
        public TimeZoneTypes TimeZone;

        [DataMember]
        public bool IsEnabled = true;
        
        [DataMember]
        public HlIntervalType IntervalType;

        [DataMember]
        public Interval Interval = new Interval(DateTime.Now, DateTime.Now);

        /// <summary>
        /// Nothing is 999, which no case of the ToString switch matches, so the unit word stays
        /// empty for a default task.
        /// </summary>
        [DataMember]
        public HlTimesBack TimesBack = HlTimesBack.Nothing;

        [DataMember]
        public int CountTimes = 1;

        [DataMember]
        public DateTime FromTime;

        [DataMember]
        public bool FixedFromTime;

        [DataMember]
        public bool FixedEndOfInterval;

        [DataMember]
        public bool EraseOldData;

        /// <summary>
        /// Consulted only when EraseOldData is true; on its own it changes nothing in the summary.
        /// </summary>
        [DataMember]
        public bool EraceOnlyRequest;

        /// <summary>
        /// Field initializers run before this body, so FromTime ends up as the same current time
        /// that FirstRun was offset from.
        /// </summary>
        public HlTaskSettings(string taskName)
        {
            TaskName = taskName;
            FromTime = DateTime.Now;
        }

        /// <summary>
        /// Treats res as a tagExportFields bit mask. For each flag whose bits are all set, it
        /// appends ", " plus a localized label, checking Ask, then Bid, then Trade.
        /// </summary>
        private string GetResolution(long res)
        {
            var resolution = ( tagExportFields )res;
            var resString = "";

            if ((resolution & tagExportFields.DataType_Ask_BarData) == tagExportFields.DataType_Ask_BarData)
                resString += ", " + Resources.RepString_Tick_Ask;

            if ((resolution & tagExportFields.DataType_Ask_LevelOne) == tagExportFields.DataType_Ask_LevelOne)
                resString += ", " + Resources.RepString_Minute_Ask;

            if ((resolution & tagExportFields.DataType_Ask_Quote) == tagExportFields.DataType_Ask_Quote)
                resString += ", " + Resources.RepString_Day_Ask;

            if ((resolution & tagExportFields.DataType_Bid_BarData) == tagExportFields.DataType_Bid_BarData)
                resString += ", " + Resources.RepString_Tick_Bid;

            if ((resolution & tagExportFields.DataType_Bid_LevelOne) == tagExportFields.DataType_Bid_LevelOne)
                resString += ", " + Resources.RepString_Minute_Bid;

            if ((resolution & tagExportFields.DataType_Bid_Quote) == tagExportFields.DataType_Bid_Quote)
                resString += ", " + Resources.RepString_Day_Bid;

            if ((resolution & tagExportFields.DataType_Trade_BarData) == tagExportFields.DataType_Trade_BarData)
                resString += ", " + Resources.RepString_Tick_Trade;

            if ((resolution & tagExportFields.DataType_Trade_LevelOne) == tagExportFields.DataType_Trade_LevelOne)
                resString += ", " + Resources.RepString_Minute_Trade;

            if ((resolution & tagExportFields.DataType_Trade_Quote) == tagExportFields.DataType_Trade_Quote)
                resString += ", " + Resources.RepString_Day_Trade;

            // Drops only the first comma, so a mask with two matching flags gives " X, Y" with a
            // leading space.
            return resString.Remove(0, 1);
        }

        public override string ToString()
        {
            var instrList = "";
            // Each instrument becomes one InstrumentLine entry, filled with five values: name,
            // feed, exchange, category and the resolution text. Each entry is prefixed with a
            // blank line.
            foreach (InstrumentForLoad inf in Instruments)
            {
                string item = string.Format(Resources.RepString_InstrumentLine,inf.Name,inf.DataFeedName,inf.ExchangeName,inf.Category.ToString(), GetResolution(inf.Fields));
                instrList = string.Format("{0}\r\n\r\n{1}", instrList, item);
            }            
            // Removes the leading "\r\n\r\n": for items A and B the loop yields
            // "\r\n\r\nA\r\n\r\nB", which becomes "A\r\n\r\nB"; with no instruments the string
            // stays empty.
            if (instrList.Length > 0) instrList = instrList.Remove(0, 4);

            string dataRange;
            // Only TimesBack uses FromTime, FixedFromTime, TimesBack and CountTimes; any other
            // interval type reads Interval and FixedEndOfInterval instead.
            if(IntervalType == HlIntervalType.TimesBack)
            {
                string fromTime;
                // When fixed, the anchor is shown as the localized "today" word rather than the
                // stored FromTime date.
                if (FixedFromTime)
                {
                    fromTime = Resources.RepString_Today;
                }
                else
                {
                    fromTime = FromTime.ToString("d");
                }


                string days = "";
                // Picks the singular or plural unit from CountTimes: CountTimes 1 with WeeksBack
                // gives the Week resource, and 3 gives Weeks.
                switch (TimesBack)
                {
                    case HlTimesBack.DaysBack:
                        days = (CountTimes == 1) ? Resources.RepString_Day : Resources.RepString_Days;
                        break;
                    case HlTimesBack.WeeksBack:
                        days = (CountTimes == 1) ? Resources.RepString_Week : Resources.RepString_Weeks;
                        break;
                    case HlTimesBack.MonthsBack:
                        days = (CountTimes == 1) ? Resources.RepString_Month : Resources.RepString_Months;
                        break;
                }
                dataRange = string.Format(Resources.RepString_DataRangeFromTo, CountTimes, days, fromTime);
            } else
            {
                // With a fixed end, only the start date is printed, and the finish is shown as
                // "today".
                if (FixedEndOfInterval)
                {
                    dataRange = string.Format(Resources.RepString_DataRange,Interval.StartDate.ToString("d"), Resources.RepString_Today);
                } else
                {
                    dataRange = string.Format(Resources.RepString_DataRange, Interval.StartDate.ToString("d"), Interval.FinishDate.ToString("d"));
                }
            }

            // Any period type not matched below overwrites this with the localized PeriodOnce
            // text.
            string runPeriod = "Once";
            switch (PeriodType)
            {
                case TaskPeriodTypes.Daily:
                    runPeriod = string.Format("Recur every {0} days", RecurEvery);
                    break;
                case TaskPeriodTypes.Weekly:
                    var dofw = "";
                    SortedSet<eDaysOfWeek> sorteddaysOfWeek;
                    // SortedSet orders the days by underlying enum value, so the listing does not
                    // depend on HashSet order.
                    sorteddaysOfWeek = new SortedSet<eDaysOfWeek>(DaysOfWeek);
                    foreach (eDaysOfWeek day in sorteddaysOfWeek)
                    {
                        dofw = string.Format("{0}, {1}", dofw, day);
                    }
                    // For days A and B the loop builds ", A, B"; removing the first character and
                    // trimming gives "A, B".
                    if (dofw.Length > 0) dofw = dofw.Remove(0, 1).Trim();
                    runPeriod = string.Format("Recur every {0} every {1} {2}", dofw, RecurEvery, (RecurEvery > 1) ? "weeks" : "week");
                    break;
                case TaskPeriodTypes.Monthly:
                    SortedSet<eMonths> sortedMonths;
                    sortedMonths = new SortedSet<eMonths>(Months);
                    var mUnths = "";
                    foreach (
                        eMonths month in sortedMonths)
                    {
                        mUnths = string.Format("{0}, {1}", mUnths, month);
                    }
                    if (mUnths.Length > 0) mUnths = mUnths.Remove(0, 1).Trim();
                    var days2 = "";
                    // DaysOfMonth mode lists day numbers; the other mode combines the week-ordinal
                    // set with the weekday set.
                    if (MonthDaysOption == eMonthlyDaysOption.DaysOfMonth)
                    {
                        SortedSet<int> sDofm = new SortedSet<int>(DaysOfMonth);
                        foreach (int doM in sDofm)
                        {
                            days2 = string.Format("{0}, {1}", days2, doM);
                        }
                        if (days2.Length > 0) days2 = days2.Remove(0, 1).Trim();
                        runPeriod = string.Format("Recure on day {0} of {1} ", days2, mUnths);
                    }
                    else
                    {
                        SortedSet<eCountByWeeks> sbwb = new SortedSet<eCountByWeeks>(WeeklyBasisDays);
                        SortedSet<eDaysOfWeek> sdwf = new SortedSet<eDaysOfWeek>(DaysOfWeekForMonth);
                        var wbd = "";
                        var dwf = "";
                        foreach (eCountByWeeks countByWeek in sbwb)
                        {
                            wbd = string.Format("{0}, {1}", wbd, countByWeek);
                        }
                        if (wbd.Length > 0) wbd = wbd.Remove(0, 1).Trim();
                        foreach (eDaysOfWeek dayOfWeek in sdwf)
                        {
                            dwf = string.Format("{0}, {1}", dwf, dayOfWeek);
                        }
                        if (dwf.Length > 0) dwf = dwf.Remove(0, 1).Trim();
                        runPeriod = string.Format("Runs on the {0}, {1}, each {2}", wbd, dwf, mUnths);
                    }

                    break;
                default:
                    runPeriod = Resources.RepString_PeriodOnce;
                    break;
            }

            var timeZoneStr = TimeZone.ToString();
            var retStr = Resources.RepString_TaskFormatString;
            // The task format string receives seven arguments: name, period, next run, data range,
            // time zone, erase mode and instrument list.
            return string.Format(retStr, TaskName, runPeriod, NextRun, dataRange, timeZoneStr, GetEraceType(), instrList);
        }

        /// <summary>
        /// Maps the two erase flags to a fixed English phrase; EraceOnlyRequest narrows the erase
        /// only when EraseOldData is set.
        /// </summary>
        private string GetEraceType()
        {
            if (EraseOldData)
            {
                if (EraceOnlyRequest)
                {
                    return @"Only the data of the selected type and time interval";
                }
                
                return @"All data for the instrument";
            }

            return @"Nothing";
        }
    }

    /// <summary>
    /// The other versions' names stand for the same values: itInterval and FIXED for Interval,
    /// itTimesBack and AUTO for TimesBack.
    /// </summary>
    public enum HlIntervalType
    {
        /// <summary>
        /// Interval is 0 and TimesBack is 1; each later member is an alias with one of those two
        /// values.
        /// </summary>
        Interval,
        TimesBack,
        itInterval = Interval,
        itTimesBack = TimesBack,
        FIXED = Interval,
        AUTO = TimesBack
    }

    public enum HlTimesBack
    {
        DaysBack,
        WeeksBack,
        MonthsBack,
        /// <summary>
        /// Placed at 999, away from the 0–2 range of the real units, so it never equals any of
        /// their aliases.
        /// </summary>
        Nothing = 999,
        tbDays = DaysBack,
        tbWeeks = WeeksBack,
        tbMonthes = MonthsBack,
        DAYS = DaysBack,
        WEEKS = WeeksBack,
        MONTHS = MonthsBack
    }
}
