/*
 * Declares the contracts for schedule data. Four selectable-item interfaces each pair one flag
 * value with a display name and an IsSelect switch. ITaskScheduler bundles the trigger kind, start
 * time, recurrence count, those selection lists and the program to run, and TaskService reads it
 * from and writes it to registered tasks.
 */
using System;
using System.Collections.Generic;

using TaskSchedulerLib.EnumTypes;

namespace TaskSchedulerLib.Interfaces
{
    public interface IDayNumSelect
    {
        TypeDaysNum TypeDaysNum { get; set; }
        string Name { get; }
        bool IsSelect { get; set; }

        bool Compare(IDayNumSelect dayNumSelect);
    }

    public interface IDaySelect
    {
        TypeDays TypeDays { get; set; }
        string Name { get; }
        bool IsSelect { get; set; }

        bool Compare(IDaySelect daySelect);
    }

    public interface IDaysOnWeekSelect
    {
        TypeDaysOnWeek TypeDaysOnWeek { get; set; }
        string Name { get; }
        bool IsSelect { get; set; }

        bool Compare(IDaysOnWeekSelect daysOnWeekSelect);
    }

    public interface IMonthSelect
    {
        TypeMonth TypeMonth { get; set; }
        string Name { get; }
        bool IsSelect { get; set; }

        bool Compare(IMonthSelect daySelect);
    }

    /// <summary>
    /// The four selection lists are get-only here, so TaskService assigns them by casting to
    /// Model.Task when it loads a trigger.
    /// </summary>
    public interface ITaskScheduler : IEquatable<ITaskScheduler>
    {
        TypeScheduler TypeScheduler { get; set; }

        string Name { get; set; }

        bool IsSynchronizeTimeZone { get; set; }

        DateTime StartTime { get; set; }

        /// <summary>
        /// CountRecur holds the day or week interval; SaveTask caps it at 365 for daily and 52 for
        /// weekly triggers.
        /// </summary>
        short CountRecur { get; set; }

        /// <summary>
        /// When true, SaveTask writes a weekly interval of 1 whatever CountRecur holds.
        /// </summary>
        bool IsWeeklyNotCountRecur { get; set; }
        IEnumerable<IDaySelect> DaysSelect { get; }
        IEnumerable<IMonthSelect> MonthSelect { get; }
        IEnumerable<IDayNumSelect> DaysNumSelect { get; }
        IEnumerable<IDaysOnWeekSelect> DaysOnWeekSelect { get; }
        TypeMonthScheduler TypeMonthScheduler { get; set; }

        string ExecutionPath { get; set; }
        string ExecutionArguments { get; set; }

        bool IsEnabled { get; set; }
    }
}
