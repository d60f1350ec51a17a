/*
 * Holds a start and finish DateTime and reports the span between them as a whole number of
 * milliseconds, seconds, minutes, hours or days. Constructors either set both ends directly or
 * derive one end from the other by adding or subtracting a day count, and the parameterless one
 * sets both ends to DateTime.MinValue. Each total returns 0 unless the finish is strictly after
 * the start. Otherwise it rounds the matching TimeSpan value to an int through Convert.ToInt32.
 */
using System;

namespace HistoryLoaderLib
{
    /// <summary>
    /// Инкапсулирует начало и конец интервала. Упрощает его преобразование в (милли/секунды,часы,дни).
    /// </summary>
    [Serializable()]
    public class Interval
    {
        private DateTime m_StartDate;
        private DateTime m_FinishDate;
        /// <summary>
        /// Дата начала интервала
        /// </summary>
        public DateTime StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }
        /// <summary>
        /// Дата конца интервала
        /// </summary>
        public DateTime FinishDate
        {
            get { return m_FinishDate; }
            set { m_FinishDate = value; }
        }

        /// <summary>
        /// There is no ordering check, so a finish before the start is stored as given and every
        /// total then reads 0.
        /// </summary>
        public Interval(DateTime startDate, DateTime finishDate)
        {
            this.StartDate = startDate;
            this.FinishDate = finishDate;
        }
        /// <summary>
        /// A negative daysToEnd puts the finish before the start.
        /// </summary>
        public Interval(DateTime startDate, int daysToEnd)
        {
            DateTime finishDate = startDate.AddDays(daysToEnd);
            this.StartDate = startDate;
            this.FinishDate = finishDate;
        }
        /// <summary>
        /// Counts back from the finish: daysFromStart 7 with a finish on the 10th gives a start on
        /// the 3rd.
        /// </summary>
        public Interval(int daysFromStart, DateTime finishDate)
        {
            DateTime startDate = finishDate.AddDays(-daysFromStart);
            this.StartDate = startDate;
            this.FinishDate = finishDate;
        }
        public Interval()
        {
            this.StartDate = DateTime.MinValue;
            this.FinishDate = DateTime.MinValue;
        }
        public int TotalMilliseconds
        {
            get
            {
                // Convert.ToInt32 throws OverflowException past Int32.MaxValue milliseconds, about
                // 24.8 days, so longer spans fail here.
                if (this.FinishDate > this.StartDate)
                {
                    return Convert.ToInt32((FinishDate - StartDate).TotalMilliseconds);
                }
                else
                {
                    return 0;
                }
            }
        }
        public int TotalSeconds
        {
            get
            {
                if (this.FinishDate > this.StartDate)
                {
                    return Convert.ToInt32((FinishDate - StartDate).TotalSeconds);
                }
                else
                {
                    return 0;
                }
            }
        }
        public int ToTalMinutes
        {
            get
            {
                if (this.FinishDate > this.StartDate)
                {
                    // Rounding goes to the nearest value with ties to even: 90 seconds is 1.5
                    // minutes and yields 2, and 150 seconds, 2.5 minutes, also yields 2.
                    return Convert.ToInt32((FinishDate - StartDate).TotalMinutes);
                }
                else
                {
                    return 0;
                }
            }
        }
        public int TotalHours
        {
            get
            {
                if (this.FinishDate > this.StartDate)
                {
                    return Convert.ToInt32((FinishDate - StartDate).TotalHours);
                }
                else
                {
                    return 0;
                }
            }
        }
        public int TotalDays
        {
            get
            {
                if (this.FinishDate > this.StartDate)
                {
                    return Convert.ToInt32((FinishDate - StartDate).TotalDays);
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
