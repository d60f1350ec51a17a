/*
 * Converts between an integer bit mask of days of the month and a list of TypeDaysNum entries, one
 * per enum member, so a list can be ticked on screen and folded back into the mask.
 * GetDaysNumSelect expands the mask into the list, and GetDaysOfMonth folds the selected entries
 * back into a mask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaskSchedulerLib.Interfaces;
using TaskSchedulerLib.EnumTypes;

namespace TaskSchedulerLib.Model
{
    public class DayNumSelect : IDayNumSelect
    {
        public TypeDaysNum TypeDaysNum { get; set; }
        public Boolean IsSelect { get; set; }
        public string Name
        {
            get
            {
                if (this.TypeDaysNum == TypeDaysNum.Last)
                    return TaskSchedulerLib.Properties.Resources.Last;

                // Labels come from enum names with every letter d removed, so d1 becomes 1; Last
                // is the only member given a localized label.
                return this.TypeDaysNum.ToString().Replace("d", "");
            }
        }

        /// <summary>
        /// Retorna os dias do mês do é da lista(DaySelect) de um determinado valor
        /// </summary>
        /// <param name="DaysOfMonth"></param>
        /// <returns></returns>
        public static List<IDayNumSelect> GetDaysNumSelect(Int32 DaysOfMonth = 0)
        {
            List<IDayNumSelect> ret = new List<IDayNumSelect>();

            foreach (TypeDaysNum type in Enum.GetValues(typeof(TypeDaysNum)))
            {
                // A member is selected when it shares any set bit with the mask, so the default
                // mask of 0 yields the full list with nothing selected.
                ret.Add(new DayNumSelect() { TypeDaysNum = type, IsSelect = (DaysOfMonth & (Int32)type) > 0 });
            }

            return ret;
        }

        /// <summary>
        /// retorna o somatorio de todos os dias do mês em IDayNumSelect
        /// </summary>
        /// <param name="dayNumSelect"></param>
        /// <returns></returns>
        public static Int32 GetDaysOfMonth(IEnumerable<IDayNumSelect> dayNumSelect)
        {            
            Int32 ret = 0;            

            foreach (IDayNumSelect dayMonth in dayNumSelect)
            {
                // Selected entries are OR-ed together, which reverses GetDaysNumSelect; an empty
                // list, or one with nothing selected, gives 0.
                if (dayMonth.IsSelect)
                    ret = ret | (Int32)dayMonth.TypeDaysNum;
            }

            return ret;
        }

        /// <summary>
        /// Informa o dia do mês
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        public static TypeDaysNum GetTypeDaysNumByDay(Int32 day)
        {
            TypeDaysNum retType = TypeDaysNum.d1;
            List<TypeDaysNum> listTypeDaysNum = new List<TypeDaysNum>();

            foreach (TypeDaysNum type in Enum.GetValues(typeof(TypeDaysNum)))
            {
                listTypeDaysNum.Add(type);
            }

            // day is a zero-based index into the members sorted by numeric value, so 0 picks the
            // smallest one; negative or too-large values fall back to d1.
            if (day >= 0 && day < listTypeDaysNum.Count)
                retType = listTypeDaysNum.OrderBy(t => (Int32)t).ElementAt(day);

            return retType;
        }

        public Boolean Compare(IDayNumSelect dayNumSelect)
        {
            Boolean Ret = true;

            // Entries are equal only when the other one exists and matches both the member and its
            // selection state.
            if (dayNumSelect == null)
                Ret = false;

            else if (this.TypeDaysNum != dayNumSelect.TypeDaysNum)
                Ret = false;

            else if (this.IsSelect != dayNumSelect.IsSelect)
                Ret = false;

            return Ret;

        }

    }
}
