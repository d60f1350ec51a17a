/*
 * Wraps one week-of-month position (Last, or First to Fourth) with a selected flag and a localized
 * name. GetDaysOnWeekSelect unpacks a mask into one entry per enum value, and GetDaysOfWeek ORs
 * the selected entries back into a mask. The two index helpers map a date to a position index and
 * an index to an enum value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TaskSchedulerLib.EnumTypes;
using TaskSchedulerLib.Interfaces;

namespace TaskSchedulerLib.Model
{
    public class DaysOnWeekSelect: IDaysOnWeekSelect
    {
        public TypeDaysOnWeek TypeDaysOnWeek { get; set; }
        public bool IsSelect { get; set; }

        public string Name
        {
            get
            {
                switch (TypeDaysOnWeek)
                {
                    case TypeDaysOnWeek.Last:
                        return Properties.Resources.Last;
                    case TypeDaysOnWeek.First:
                        return Properties.Resources.First;
                    case TypeDaysOnWeek.Second:
                        return Properties.Resources.Second;
                    case TypeDaysOnWeek.Third:
                        return Properties.Resources.Third;
                    case TypeDaysOnWeek.Fourth:
                        return Properties.Resources.Fourth;
                    // Values outside the enum fall back to the Last string.
                    default:
                        return Properties.Resources.Last;
                }
            }
        }

        /// <summary>
        /// Marks each value selected when its bit is set, so mask 5 selects First and Third; Last
        /// is 0 and is never marked.
        /// </summary>
        public static List<IDaysOnWeekSelect> GetDaysOnWeekSelect(int DaysOfWeek = 0)
        {
            List<IDaysOnWeekSelect> daysOnWeekSelects = new List<IDaysOnWeekSelect>();
            foreach (TypeDaysOnWeek item in Enum.GetValues(typeof(TypeDaysOnWeek)))
            {
                daysOnWeekSelects.Add(new DaysOnWeekSelect { TypeDaysOnWeek = item, IsSelect = (DaysOfWeek & (short)item) > 0 });
            }
            return daysOnWeekSelects;
        }

        /// <summary>
        /// Inverse of GetDaysOnWeekSelect: First and Fourth give 1 | 8 = 9, and an empty sequence
        /// gives 0.
        /// </summary>
        public static short GetDaysOfWeek(IEnumerable<IDaysOnWeekSelect> daysOnWeekSelect)
        {
            short DaysOfWeek = 0;
            foreach (var item in daysOnWeekSelect)
            {
                if (item.IsSelect)
                {
                    DaysOfWeek = (short)(DaysOfWeek | (short)item.TypeDaysOnWeek);
                }
            }
            return DaysOfWeek;
        }


        /// <summary>
        /// Sorting by value gives Last, First, Second, Third, Fourth, so index 0 is Last and 4 is
        /// Fourth; an index outside 0 to 4 returns First.
        /// </summary>
        public static TypeDaysOnWeek GetTypeDaysOnWeekByIndex(int index)
        {
            TypeDaysOnWeek typeDaysOnWeek = TypeDaysOnWeek.First;
            List<TypeDaysOnWeek> list = new List<TypeDaysOnWeek>();
            foreach (TypeDaysOnWeek item in Enum.GetValues(typeof(TypeDaysOnWeek)))
            {
                list.Add(item);
            }
            if (index >= 0 && index < list.Count)
            {
                typeDaysOnWeek = list.OrderBy(t => (short)t).ElementAt(index);
            }
            return typeDaysOnWeek;
        }

        /// <summary>
        /// Counts 7-day steps until the day drops to zero: days 1 to 7 give 1, 22 to 28 give 4, and
        /// 29 to 31 give 5, which resets to 0 (Last in GetTypeDaysOnWeekByIndex).
        /// </summary>
        public static int GetDaysOnWeekIndexByDate(DateTime dt)
        {
            int index = 0;
            for (int day = dt.Day; day > 0; day = day - 7)
            {
                index++;
            }
            if (index > 4)
            { index = 0; }
            return index;
        }

        /// <summary>
        /// Null gives false; otherwise both the position and the selected flag must match.
        /// </summary>
        public bool Compare(IDaysOnWeekSelect daysOnWeekSelect)
        {
            bool result = true;
            if (daysOnWeekSelect == null) { result = false; }
            else if (this.TypeDaysOnWeek != daysOnWeekSelect.TypeDaysOnWeek) { result = false; }
            else if (this.IsSelect != daysOnWeekSelect.IsSelect) { result = false; }
            return result;
        }
    }
}
