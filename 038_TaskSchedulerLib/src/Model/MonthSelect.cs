/*
 * Converts between an Int16 bit mask of months and a list of MonthSelect entries, one per
 * TypeMonth member, each with a localized name and a selected flag. GetMonthsSelect expands a mask
 * into that list, and GetMonthsOfYear ORs the selected entries back into a mask.
 * GetTypeMonthByMonth turns a one-based month number into its TypeMonth member, which can then be
 * tested against a stored mask.
 */
using System;
using System.Collections.Generic;
using TaskSchedulerLib.Interfaces;
using TaskSchedulerLib.EnumTypes;

namespace TaskSchedulerLib.Model
{
    public class MonthSelect : IMonthSelect
    {
        public TypeMonth TypeMonth { get; set; }
        public Boolean IsSelect { get; set; }
        public string Name
        {
            get
            {
                // A value that is not one of the twelve named months, for example two months
                // combined, falls to the default and shows as January.
                switch (this.TypeMonth)
	            {
                    case TypeMonth.January:
                        return TaskSchedulerLib.Properties.Resources.January;
                    case TypeMonth.February:
                        return TaskSchedulerLib.Properties.Resources.February;
                     case TypeMonth.March:
                        return TaskSchedulerLib.Properties.Resources.March;
                      case TypeMonth.April:
                        return TaskSchedulerLib.Properties.Resources.April;
                      case TypeMonth.May:
                        return TaskSchedulerLib.Properties.Resources.May;
                      case TypeMonth.June:
                        return TaskSchedulerLib.Properties.Resources.June;
                      case TypeMonth.July:
                        return TaskSchedulerLib.Properties.Resources.July;
                      case TypeMonth.August:
                        return TaskSchedulerLib.Properties.Resources.August;
                      case TypeMonth.September:
                        return TaskSchedulerLib.Properties.Resources.September;
                      case TypeMonth.October:
                        return TaskSchedulerLib.Properties.Resources.October;
                      case TypeMonth.November:
                        return TaskSchedulerLib.Properties.Resources.November;
                      case TypeMonth.December:
                        return TaskSchedulerLib.Properties.Resources.December;
		            default:
                        return TaskSchedulerLib.Properties.Resources.January;
	            }
                
            }
        }

        /// <summary>
        /// Devolve todos os meses do ano numa lista MonthSelect
        /// </summary>
        /// <param name="MonthsOfYear"></param>
        /// <returns></returns>
        public static List<IMonthSelect> GetMonthsSelect(Int16 MonthsOfYear = 0)
        {
            List<IMonthSelect> ret = new List<IMonthSelect>();

            foreach (TypeMonth type in Enum.GetValues(typeof(TypeMonth)))
            {
                // A member is selected when it shares any bit with MonthsOfYear, so with the
                // default 0 every month comes back unselected.
                ret.Add(new MonthSelect() { TypeMonth = type, IsSelect = (MonthsOfYear & (Int16)type) > 0 });
            }

            return ret;
        }

        /// <summary>
        /// Folds the list back into a mask by OR-ing the value of each selected entry; an empty
        /// list or one with nothing selected gives 0, and the Int16 cast is needed because | on
        /// shorts produces an int.
        /// </summary>
        public static Int16 GetMonthsOfYear(IEnumerable<IMonthSelect> monthsSelect)
        {

            Int16 ret = (Int16)0;

            foreach (IMonthSelect monthYear in monthsSelect)
            {
                if (monthYear.IsSelect)
                    ret = (Int16)(ret | (Int16)monthYear.TypeMonth);
            }

            return ret;
        }

        /// <summary>
        /// Retorna a representação do mês em TypeMonth
        /// </summary>
        /// <param name="month"></param>
        /// <returns></returns>
        public static TypeMonth GetTypeMonthByMonth(Int32 month)
        {
            // month is one-based, matching DateTime.Month: 1 gives January and 12 gives December,
            // while 0, 13 or any other value also falls back to January.
            switch (month)
            {
                case 1:
                    return TypeMonth.January;
                case 2:
                    return TypeMonth.February;
                case 3:
                    return TypeMonth.March;
                case 4:
                    return TypeMonth.April;
                case 5:
                    return TypeMonth.May;
                case 6:
                    return TypeMonth.June;
                case 7:
                    return TypeMonth.July;
                case 8:
                    return TypeMonth.August;
                case 9:
                    return TypeMonth.September;
                case 10:
                    return TypeMonth.October;
                case 11:
                    return TypeMonth.November;
                case 12:
                    return TypeMonth.December;
                default:
                    return TypeMonth.January;

            }
        }


        public Boolean Compare(IMonthSelect monthSelect)
        {
            Boolean Ret = true;

            // Entries match only when the other is non-null and has the same month and the same
            // selection state; Task.Equals uses this to find each entry of one task in the other's
            // list.
            if (monthSelect == null)
                Ret = false;

            else if (this.TypeMonth != monthSelect.TypeMonth)
                Ret = false;

            else if (this.IsSelect != monthSelect.IsSelect)
                Ret = false;

            return Ret;

        }
    }
}
